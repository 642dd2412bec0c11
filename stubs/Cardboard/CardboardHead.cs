// Stand-in for the Cardboard head tracker (a device's SDK, not rebuilt): CardboardHead sits on the
// camera rig's Head and turns it with the phone, and its gaze pointer gives the pointer events to
// what the head looks at. There is no phone to follow and nothing is ray-cast: the host turns the
// head onto an object with Gaze and presses the headset's trigger with Trigger.
using UnityEngine;
using UnityEngine.EventSystems;

public class CardboardHead : MonoBehaviour
{
    /// <summary>Whether the head turns with the phone.</summary>
    public bool trackRotation = true;

    static GameObject s_gazed;

    /// <summary>
    /// The host's hook: turns the head so that the gaze rests on target and puts the reticle where
    /// it hits, at target's position; the object gazed before gets a pointer exit, target a pointer enter.
    /// </summary>
    public static void Gaze(GameObject target, Transform reticle)
    {
        CardboardHead head = FindObjectOfType<CardboardHead>();
        if (head != null) head.transform.LookAt(target.transform.position);
        reticle.position = target.transform.position;
        if (s_gazed == target) return;
        ExecuteEvents.Execute(s_gazed, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
        s_gazed = target;
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
    }

    /// <summary>The host's hook for the headset's trigger: a pointer click on the gazed object.</summary>
    public static void Trigger()
    {
        ExecuteEvents.Execute(s_gazed, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}
