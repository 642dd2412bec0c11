// Stand-in for Unity's selectable controls (UnityEngine.UI): Navigation, Selectable with
// interactable and key navigation (explicit targets, or the nearest selectable in that direction),
// and Slider. Nothing is drawn: the look of a state is the
// scripts' business.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct Navigation
    {
        [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : UIBehaviour, IMoveHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        /// <summary>The enabled selectables, which automatic navigation chooses from.</summary>
        static readonly List<Selectable> s_List = new List<Selectable>();

        Navigation m_Navigation = new Navigation { mode = Navigation.Mode.Automatic };
        bool m_Interactable = true;

        public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }

        /// <summary>Turning it off while selected clears the selection.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                EventSystem es = EventSystem.current;
                if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
            }
        }

        /// <summary>Its own flag, and no enclosing CanvasGroup that is not interactable.</summary>
        public bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }

        protected override void OnEnable() { base.OnEnable(); s_List.Add(this); }
        protected override void OnDisable() { s_List.Remove(this); base.OnDisable(); }

        public virtual Selectable FindSelectableOnLeft() { return Find(Navigation.Mode.Horizontal, m_Navigation.selectOnLeft, -Vector3.right); }
        public virtual Selectable FindSelectableOnRight() { return Find(Navigation.Mode.Horizontal, m_Navigation.selectOnRight, Vector3.right); }
        public virtual Selectable FindSelectableOnUp() { return Find(Navigation.Mode.Vertical, m_Navigation.selectOnUp, Vector3.up); }
        public virtual Selectable FindSelectableOnDown() { return Find(Navigation.Mode.Vertical, m_Navigation.selectOnDown, -Vector3.up); }

        Selectable Find(Navigation.Mode axis, Selectable explicitTarget, Vector3 localDir)
        {
            if (m_Navigation.mode == Navigation.Mode.Explicit) return explicitTarget;
            if ((m_Navigation.mode & axis) == 0) return null;
            return FindSelectable(transform.rotation * localDir);
        }

        /// <summary>
        /// The active, interactable selectable ahead in that world direction that is nearest and
        /// best in line (the largest distance ahead over squared distance).
        /// </summary>
        Selectable FindSelectable(Vector3 dir)
        {
            s_List.RemoveAll(s => s == null); // destroyed by Engine.Reset without OnDisable
            Vector3 from = transform.position;
            Selectable best = null;
            float bestScore = 0f;
            foreach (Selectable s in s_List)
            {
                if (s == this || !s.IsInteractable() || s.m_Navigation.mode == Navigation.Mode.None) continue;
                Vector3 to = s.transform.position - from;
                float ahead = Vector3.Dot(dir, to);
                if (ahead <= 0f) continue;
                float score = ahead / to.sqrMagnitude;
                if (score > bestScore) { bestScore = score; best = s; }
            }
            return best;
        }

        /// <summary>Makes this the EventSystem's selection.</summary>
        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es != null && !es.m_Selecting) es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnMove(AxisEventData eventData)
        {
            switch (eventData.moveDir)
            {
                case MoveDirection.Left: Navigate(FindSelectableOnLeft()); break;
                case MoveDirection.Right: Navigate(FindSelectableOnRight()); break;
                case MoveDirection.Up: Navigate(FindSelectableOnUp()); break;
                case MoveDirection.Down: Navigate(FindSelectableOnDown()); break;
            }
        }

        static void Navigate(Selectable target)
        {
            if (target != null && target.isActiveAndEnabled) target.Select();
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    /// <summary>
    /// A left-to-right slider from 0 to maxValue. With automatic navigation, left and right step the
    /// value by a tenth of the range instead of moving the selection.
    /// </summary>
    public class Slider : Selectable
    {
        float m_Value;
        float m_MaxValue = 1f;

        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, 0f, m_MaxValue); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }

        public override Selectable FindSelectableOnLeft() { return navigation.mode == Navigation.Mode.Automatic ? null : base.FindSelectableOnLeft(); }
        public override Selectable FindSelectableOnRight() { return navigation.mode == Navigation.Mode.Automatic ? null : base.FindSelectableOnRight(); }

        public override void OnMove(AxisEventData eventData)
        {
            bool left = eventData.moveDir == MoveDirection.Left, right = eventData.moveDir == MoveDirection.Right;
            if (isActiveAndEnabled && IsInteractable() && (left && FindSelectableOnLeft() == null || right && FindSelectableOnRight() == null))
                value += (right ? 0.1f : -0.1f) * m_MaxValue;
            else
                base.OnMove(eventData);
        }
    }
}
