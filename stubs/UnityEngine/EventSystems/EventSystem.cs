// Stand-in for Unity's event system (UnityEngine.EventSystems): UIBehaviour, the EventSystem that
// keeps the current selection, and the standalone input module's keyboard part (the arrow keys/axes
// move the selection, Submit clicks it). Nothing is drawn or ray-cast.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: a MonoBehaviour whose messages the subclasses override.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        /// <summary>Nothing is laid out, so the engine never sends this.</summary>
        protected virtual void OnRectTransformDimensionsChange() { }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        [NonSerialized] GameObject m_CurrentSelected;
        [NonSerialized] internal bool m_Selecting;

        /// <summary>The first enabled EventSystem (those that Engine.Reset destroyed are dropped).</summary>
        public static EventSystem current
        {
            get
            {
                s_Systems.RemoveAll(s => s == null);
                return s_Systems.Count > 0 ? s_Systems[0] : null;
            }
        }
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        protected override void OnEnable() { base.OnEnable(); s_Systems.Add(this); }
        protected override void OnDisable() { s_Systems.Remove(this); base.OnDisable(); }

        /// <summary>Deselects the old selection (IDeselectHandler), then selects the new one (ISelectHandler).</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (m_Selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            if (selected == m_CurrentSelected) return;
            m_Selecting = true;
            var data = new BaseEventData(this);
            ExecuteEvents.Execute(m_CurrentSelected, data, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
            m_Selecting = false;
        }

        void Update()
        {
            if (current != this) return;
            StandaloneInputModule module = GetComponent<StandaloneInputModule>();
            if (module != null && module.isActiveAndEnabled) module.Process(this);
        }
    }

    /// <summary>
    /// The keyboard and joystick part of Unity's input module, on the EventSystem's object. Each
    /// frame: update-selected to the selection, a move when an arrow key or the joystick's axes
    /// point somewhere (a held axis repeats after 0.5 s, then 10 times a second), a click when
    /// Return or the joystick's Submit goes down.
    /// </summary>
    public class StandaloneInputModule : UIBehaviour
    {
        const float k_RepeatDelay = 0.5f, k_ActionsPerSecond = 10f, k_DeadZone = 0.6f;
        [NonSerialized] float m_PrevActionTime;
        [NonSerialized] Vector2 m_LastMoveVector;
        [NonSerialized] int m_ConsecutiveMoveCount;

        internal void Process(EventSystem es)
        {
            if (es.currentSelectedGameObject != null)
                ExecuteEvents.Execute(es.currentSelectedGameObject, new BaseEventData(es), ExecuteEvents.updateSelectedHandler);
            SendMove(es);
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Submit"))
                ExecuteEvents.Execute(es.currentSelectedGameObject, new PointerEventData(es), ExecuteEvents.pointerClickHandler);
        }

        void SendMove(EventSystem es)
        {
            var keys = new Vector2((Input.GetKeyDown(KeyCode.RightArrow) ? 1 : 0) - (Input.GetKeyDown(KeyCode.LeftArrow) ? 1 : 0),
                (Input.GetKeyDown(KeyCode.UpArrow) ? 1 : 0) - (Input.GetKeyDown(KeyCode.DownArrow) ? 1 : 0));
            var move = keys != Vector2.zero ? keys : new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            MoveDirection dir = DirectionOf(move);
            if (dir == MoveDirection.None) { m_ConsecutiveMoveCount = 0; return; }
            float now = Time.unscaledTime;
            bool sameDir = move.x * m_LastMoveVector.x + move.y * m_LastMoveVector.y > 0f;
            if (keys == Vector2.zero && m_ConsecutiveMoveCount > 0)
            {
                float wait = sameDir && m_ConsecutiveMoveCount == 1 ? k_RepeatDelay : 1f / k_ActionsPerSecond;
                if (now <= m_PrevActionTime + wait) return;
            }
            var data = new AxisEventData(es) { moveVector = move, moveDir = dir };
            ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.moveHandler);
            if (!sameDir) m_ConsecutiveMoveCount = 0;
            m_ConsecutiveMoveCount++;
            m_PrevActionTime = now;
            m_LastMoveVector = move;
        }

        /// <summary>The larger axis wins; a tie goes to the vertical one.</summary>
        static MoveDirection DirectionOf(Vector2 v)
        {
            if (v.x * v.x + v.y * v.y < k_DeadZone * k_DeadZone) return MoveDirection.None;
            if (Mathf.Abs(v.x) > Mathf.Abs(v.y)) return v.x > 0 ? MoveDirection.Right : MoveDirection.Left;
            return v.y > 0 ? MoveDirection.Up : MoveDirection.Down;
        }
    }
}
