/*
 * Forwards EventSystem pointer and selection events to optional delegates, each called with the
 * GameObject this component sits on. Get reuses an existing listener or adds one, so all callers
 * share a single instance per object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击、进入、离开、选中、提交事件的监听，挂在被点击的物体上
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler,
    ISelectHandler, IDeselectHandler, ISubmitHandler
{
    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// Assigning with = replaces any earlier handler, while += chains them. A delegate left
    /// unassigned is null and is skipped.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onSelect;
    public VoidDelegate onDeselect;
    public VoidDelegate onSubmit;

    public static EventTriggerListener Get(GameObject go)
    {
        // Reusing the existing component keeps several listeners from stacking on one object,
        // where each would fire the same event.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
            listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if (onDeselect != null) onDeselect(gameObject);
    }

    public void OnSubmit(BaseEventData eventData)
    {
        if (onSubmit != null) onSubmit(gameObject);
    }
}
