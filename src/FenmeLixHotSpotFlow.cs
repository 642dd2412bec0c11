/*
 * Drives the hover and focus effects for a hotspot's circle and rectangle flow images. Pointer
 * enter rebinds both animators, starts their playback mode, and shows their Image_select markers.
 * It also forwards the enter to the HotSpot3dEffectItem under the item's right hotspot, and exit
 * reverses each of these steps. Joystick select and deselect reuse the pointer handlers.
 * Deselecting the item that is the open audio bubble only clears the markers and calls the icon's
 * OnDeselect, so the open bubble keeps its animations.
 */
using HotSpot;
using UnityEngine;
using UnityEngine.EventSystems;

public class FenmeLixHotSpotFlow : MonoBehaviour, ISelectHandler, IPointerExitHandler, IDeselectHandler, IPointerEnterHandler{

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("OnPointerEnter");
        GameObject circle = FenmeLixUtility.FindGameChildObject(gameObject, "Image_Flow_Circle");
        GameObject cir_Sel = FenmeLixUtility.FindGameChildObject(circle, "Image_select");
        if (circle)
        {
            // Rebind resets the animator to its default state before playback mode starts, so each
            // enter begins from the same pose.
            circle.GetComponent<Animator>().Rebind();
            circle.GetComponent<Animator>().StartPlayback();
        }
        if (cir_Sel)
        {
            cir_Sel.SetActive(true);
        }


        GameObject rectangle = FenmeLixUtility.FindGameChildObject(gameObject, "Image_Flow_Rectangle");
        GameObject rec_Sel = FenmeLixUtility.FindGameChildObject(rectangle, "Image_select");
        if (rec_Sel)
        {
            rec_Sel.SetActive(true);
        }
        if (rectangle)
        {
            rectangle.GetComponent<Animator>().Rebind();
            rectangle.GetComponent<Animator>().StartPlayback();
        }

        // The effect icon is reached through the item's right hotspot, so an object without an
        // item or right hotspot gets only the 2D effects.
        FenmeLixHotSpotItemBase item = GetComponent<FenmeLixHotSpotItemBase>();
        if (item != null && item.m_RightHotSpot != null)
        {
            var icon = item.m_RightHotSpot.GetComponentInChildren<HotSpot3dEffectItem>();
            icon.OnPointerEnter();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("OnPointerExit");
        GameObject circle = FenmeLixUtility.FindGameChildObject(gameObject, "Image_Flow_Circle");
        if (circle)
        {
            // Exit takes the animators out of playback mode and hides both markers.
            circle.GetComponent<Animator>().StopPlayback();
        }
        GameObject cir_Sel = FenmeLixUtility.FindGameChildObject(circle, "Image_select");
        if (cir_Sel)
        {
            cir_Sel.SetActive(false);
        }

        GameObject rectangle = FenmeLixUtility.FindGameChildObject(gameObject, "Image_Flow_Rectangle");
        if (rectangle)
        {
            rectangle.GetComponent<Animator>().StopPlayback();
        }
        GameObject rec_Sel = FenmeLixUtility.FindGameChildObject(rectangle, "Image_select");
        if (rec_Sel)
        {
            rec_Sel.SetActive(false);
        }

        FenmeLixHotSpotItemBase item = GetComponent<FenmeLixHotSpotItemBase>();
        if (item != null && item.m_RightHotSpot != null)
        {
            var icon = item.m_RightHotSpot.GetComponentInChildren<HotSpot3dEffectItem>();
            icon.OnPointerExit();
        }
    }

    /// <summary>
    /// Called when the controller enters.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnSelect(BaseEventData eventData)
    {
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            // OnPointerEnter does not read its argument, so it does not matter if the cast yields
            // null for non-pointer event data.
            OnPointerEnter(eventData as PointerEventData);
            FenmeLixHotSpotItemBase item = GetComponent<FenmeLixHotSpotItemBase>();
            if (item != null && item.m_RightHotSpot != null)
            {
                var icon = item.m_RightHotSpot.GetComponentInChildren<HotSpot3dEffectItem>();
                icon.OnPointerEnter();
            }
        }
    }

    /// <summary>
    /// Called when the controller is not selected.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDeselect(BaseEventData eventData)
    {
        // The check is whether the audio manager's open bubble is this object's item.
        var preItem = FenmeLixHotSpotAudioManager.GetPreMsgBubble();
        FenmeLixHotSpotItemBase item = GetComponent<FenmeLixHotSpotItemBase>();
        //如果当前这个按钮的音频气泡是打开的，则不进入OnDeselect动画
        if (preItem == item)
        {
            // For the open bubble only the select markers are cleared; the animators are not
            // stopped.
            GameObject circle = FenmeLixUtility.FindGameChildObject(gameObject, "Image_Flow_Circle");
            GameObject cir_Sel = FenmeLixUtility.FindGameChildObject(circle, "Image_select");
            if (cir_Sel)
            {
                cir_Sel.SetActive(false);
            }

            GameObject rectangle = FenmeLixUtility.FindGameChildObject(gameObject, "Image_Flow_Rectangle");
            GameObject rec_Sel = FenmeLixUtility.FindGameChildObject(rectangle, "Image_select");
            if (rec_Sel)
            {
                rec_Sel.SetActive(false);
            }

            if (item != null && item.m_RightHotSpot != null)
            {
                var icon = item.m_RightHotSpot.GetComponentInChildren<HotSpot3dEffectItem>();
                icon.OnDeselect();
            }
        }
        else
        {
            // Only joystick deselects run the full exit; pointer exits arrive through
            // OnPointerExit directly.
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                OnPointerExit(eventData as PointerEventData);
                if (item != null && item.m_RightHotSpot != null)
                {
                    var icon = item.m_RightHotSpot.GetComponentInChildren<HotSpot3dEffectItem>();
                    icon.OnPointerExit();
                }
            }
        }
    }
}
