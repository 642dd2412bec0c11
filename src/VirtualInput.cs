/*
 * Base component for virtual input sources that turns direction and submit calls into UI events
 * sent to the EventSystem's selected object. Subclasses override Start and Update to poll their
 * own input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class VirtualInput : MonoBehaviour
{
    /// <summary>
    /// 初始化虚拟输入。可以添加 GameObject/组件到场景中来实现虚拟轴，
    /// 按钮子件或触摸子件。
    /// </summary>
    public virtual void Start()
    {
       
    }

    /// <summary>
    /// 更新虚拟输入的状态。
    /// </summary>
    public virtual void Update()
    {
    }
    /// <summary>
    ///  方向向上
    /// </summary>
    public virtual void MoveUp()
    {
        // The same path serves all four directions: unit vectors have squared magnitude 1, above
        // the 0.36 dead-zone square, so they always produce a direction.
        ExecuteMoveHandler(0f, 1f);
    }
    /// <summary>
    ///  方向向下
    /// </summary>
    public virtual void MoveDown()
    {
        ExecuteMoveHandler(0f, -1f);
    }
    /// <summary>
    ///  方向向右
    /// </summary>
    public virtual void MoveRight()
    {
        ExecuteMoveHandler(1f, 0);
    }
    /// <summary>
    ///  方向向左
    /// </summary>
    public virtual void MoveLeft()
    {
        ExecuteMoveHandler(-1f, 0);
    }
    /// <summary>
    ///  菜单按键按下
    /// </summary>
    public virtual void MenuButtonDown()
    {
    }

    /// <summary>
    ///  GO按键按下
    /// </summary>
    public virtual void SumbitButtonDown()
    {
        ExecutePointerClickHandler();
    }

    public void ExecuteMoveHandler(float x, float y)
    {
        AxisEventData eventData = GetAxisEventData(x, y, 0.6f);
        // Move is sent before updateSelected, both on the same selected object.
        ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, eventData, ExecuteEvents.moveHandler);
        ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, eventData, ExecuteEvents.updateSelectedHandler);
    }

    public void ExecutePointerClickHandler()
    {
        ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
    {
        AxisEventData eventData = new AxisEventData(EventSystem.current)
        {
            moveVector = new Vector2(x, y),
            moveDir = DetermineMoveDirection(x, y, moveDeadZone)
        };

        return eventData;
    }

    private MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
    {
        // Comparing squares avoids a square root. For example, (0.5, 0.3) gives 0.34, which is
        // under 0.36, so the result is None.
        var dead = deadZone * deadZone;
        var value = new Vector2(x, y);
        if (value.sqrMagnitude < dead) return MoveDirection.None;

        // Ties go to the vertical branch: (1, -1) returns Down.
        if (Mathf.Abs(x) > Mathf.Abs(y))
        {
            if (x > 0)
                return MoveDirection.Right;
            else
                return MoveDirection.Left;
        }
        else if (y > 0)
            return MoveDirection.Up;
        else
            return MoveDirection.Down;
    }
}
