/*
 * Drives a text hotspot whose description bubble (m_TargetObj) appears on hover or auto-show and
 * can be pinned open by a press. OnPointerDown registers the item as the one open bubble in
 * FenmeLixHotSpotAudioManager and shows the close button. While that button is active, pointer
 * exit no longer hides the bubble. Closing resets the audio manager, hides the bubble through
 * DisableTarget, and resumes the video and the FenmeLixHotSpotTimeManager timers. Pointer, select
 * and close events are also forwarded to m_RightHotSpot when one is set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FenmeLixHotSpotTextItem : FenmeLixHotSpotItemBase, ISelectHandler, IDeselectHandler
{

    /// <summary>
    /// Bubble content: shown on hover, by auto-show or while the item is open, and hidden by
    /// DisableTarget.
    /// </summary>
    [SerializeField] private GameObject m_TargetObj;

    [SerializeField] private Text m_TextDescription;

    [SerializeField] private FenmeLixTextBubble m_TextBubble;

    /// <summary>
    /// Its active state marks the bubble as opened by a press: OnPointerDown shows it, while
    /// DisableTarget and EnableTarget hide it.
    /// </summary>
    [SerializeField] private CrossNode m_ClosedButton;

    public override void AddListener()
    {
        base.AddListener();

        // Sets the description text before events are wired, so the layout coroutine and
        // m_RightHotSpot get the text from m_HotSpotInfo.
        CalculateLayoutForText();

        EventTriggerListener.Get(gameObject).onEnter = OnPointerEnter;
        EventTriggerListener.Get(gameObject).onExit = OnPointerExit;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onClick = OnCloseButtonClicked;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onEnter = OnPointerEnterClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onExit = OnPointerExitClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onSelect = OnPointerEnterClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onDeselect = OnPointerExitClosedButton;
    }

    private void OnCloseButtonClicked(GameObject go)
    {
        // m_MediaIsPaused may have been copied from the previous open bubble in OnPointerDown;
        // when it is set, the video stays paused here.
        if (!m_MediaIsPaused )
        {
            FenmeLixHotSpotManager.Instance.UnPausedVideo();
        }
        else
        {
            FenmeLixUtility.LogInfomation("HotSpot Action is Paused, can not unpaused video.");
        }

        FenmeLixHotSpotAudioManager.Reset();
        FenmeLixUtility.SetButtonInteractable(gameObject, true);

        // go is the close button, so this clears the close button's own highlight; DisableTarget
        // below clears the item's.
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(false);
        }


        DisableTarget();

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnCloseButtonClicked();
        }

        // With a joystick, focus returns to the item once the close button is hidden, so
        // navigation still has a selected object.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        // UnPauseTimer restores whatever running state PauseTimer saved, so the main timer resumes
        // only if it was running.
        FenmeLixHotSpotTimeManager.Instance.UnPauseSkipItem();
        FenmeLixHotSpotTimeManager.Instance.UnPauseHideItem();
        FenmeLixHotSpotTimeManager.Instance.UnPauseTimer();
    }

    private void OnPointerExit(GameObject go)
    {
        // The bubble is hidden on exit only when it isn't opened; with the close button active, it
        // stays visible until closed.
        if (m_ClosedButton == null || !m_ClosedButton.gameObject.activeSelf)
        {
            if (m_TargetObj.activeSelf)
            {
                m_TargetObj.SetActive(false);
            }

        }

        GameObject selectImage = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(false);
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnPointerExit();
        }
    }

    private void OnPointerEnter(GameObject go)
    {
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(true);
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnPointerEnter();
        }

        if (!m_TargetObj.activeSelf)
        {
            m_TargetObj.SetActive(true);
        }
    }

    /// <summary>
    /// m_RightHotSpot is told only when the close button has an Image_select child, and the exit
    /// handler below follows the same rule.
    /// </summary>
    private void OnPointerEnterClosedButton(GameObject go)
    {
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(true);
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerEnterClosedButton();
            }
        }
    }

    private void OnPointerExitClosedButton(GameObject go)
    {
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(false);
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerExitClosedButton();
            }
        }
    }

    /// <summary>
    /// Opens the bubble: only one bubble is tracked as open at a time through
    /// FenmeLixHotSpotAudioManager, and the previous one is stopped first.
    /// </summary>
    public override void OnPointerDown(GameObject go)
    {
        base.OnPointerDown(go);

        // The item stays non-interactable while open; OnCloseButtonClicked and StopBubble turn it
        // back on.
        FenmeLixUtility.SetButtonInteractable(gameObject, false);

        FenmeLixHotSpotItemBase preMsgBubble = FenmeLixHotSpotAudioManager.GetPreMsgBubble();
        // Pressing the bubble that is already open skips stopping and re-registering, so its own
        // press doesn't close it.
        if (preMsgBubble != this)
        {
            FenmeLixHotSpotAudioManager.StopPreMsgBubble();
            if (preMsgBubble)
            {
                // Takes over the previous bubble's paused flag, so closing this one later makes
                // the same unpause choice.
                m_MediaIsPaused = preMsgBubble.m_MediaIsPaused;
            }
            FenmeLixHotSpotAudioManager.SetPreMsgBubble(this);
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(true);

            if (PlayerData.CurInputType == InputType.Joystick)
            {
                EventSystem.current.SetSelectedGameObject(m_ClosedButton.gameObject);
            }
        }

        GameObject selectImage = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(true);
        }

    }

    /// <summary>
    /// Closes the bubble as the close button does, but leaves the video, the selection and the time
    /// manager timers untouched.
    /// </summary>
    public override void StopBubble()
    {
        FenmeLixHotSpotAudioManager.Reset();
        FenmeLixUtility.SetButtonInteractable(gameObject, true);

        DisableTarget();

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnCloseButtonClicked();
        }
    }

    private void EnableTarget()
    {

        if (m_TargetObj == null)
        {
            return;
        }

        // Returns before touching the close button when the bubble is already shown, so an opened
        // bubble keeps its close button.
        if (m_TargetObj.activeSelf)
        {
            return;
        }

        m_TargetObj.SetActive(true);

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(false);
        }

    }

    private void DisableTarget()
    {
        if (m_TargetObj != null)
        {
            if (m_TargetObj.activeSelf)
            {
                m_TargetObj.SetActive(false);
            }
        }

        GameObject selectImage = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(false);
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(false);
        }

        // Assumes a FenmeLixHotSpotFlow component on the same object; without one GetComponent returns
        // null and this call throws.
        gameObject.GetComponent<FenmeLixHotSpotFlow>().OnPointerExit(null);
    }

    public override void JudgeAutoShow()
    {
        // Only show and hide are handled; any other auto-show value throws
        // ArgumentOutOfRangeException.
        switch (m_HotSpotInfo.m_IsAutoShow)
        {
            case FenmeLixHotSpotAutoShowType.show:
                EnableTarget();

                if (m_RightHotSpot != null)
                    m_RightHotSpot.OnBubbleIsShow(true);
                break;
            case FenmeLixHotSpotAutoShowType.hide:
                DisableTarget();
                if (m_RightHotSpot != null)
                    m_RightHotSpot.OnBubbleIsShow(false);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void RemoveListener()
    {
        CrossNode okNode = GetComponent<CrossNode>();
        if (okNode != null)
        {
            okNode.OnClick = null;
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.OnClick = null;
        }
    }

    public override void ResetData()
    {
        base.ResetData();

        if (m_TextDescription != null)
        {
            m_TextDescription.text = string.Empty;
        }
    }

    /// <summary>
    /// Writes m_TargetDescription into the label, then sizes the bubble in a coroutine; a missing
    /// FenmeLixTextBubble is only logged.
    /// </summary>
    private void CalculateLayoutForText()
    {
        if (m_TextDescription != null)
        {
            m_TextDescription.text = m_HotSpotInfo.m_TargetDescription;
            if (m_TextBubble != null)
            {
                StartCoroutine(m_TextBubble.CalculateLayout());
            }
            else
            {
                Debug.LogError("Not Find FenmeLixTextBubble Script!");
            }
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnTextBubble(m_HotSpotInfo.m_TargetDescription);
        }
    }

    /// <summary>
    /// Joystick focus acts as hover, so the bubble appears when the item is selected.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        if (PlayerData.CurInputType == InputType.Joystick)
            OnPointerEnter(gameObject);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        FenmeLixHotSpotItemBase preMsgBubble = FenmeLixHotSpotAudioManager.GetPreMsgBubble();

        // For the open bubble, losing focus (as when OnPointerDown selects its close button) only
        // plays m_RightHotSpot's exit animation and keeps the bubble shown.
        if (preMsgBubble == this)
        {
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerExitAnimation();
            }
        }
        else
        {
            // Other items hide their bubble on joystick deselect through the normal exit path.
            if (PlayerData.CurInputType == InputType.Joystick)
                OnPointerExit(gameObject);
        }
    }
}
