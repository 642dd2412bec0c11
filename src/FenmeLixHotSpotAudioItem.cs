/*
 * Runs an audio hotspot bubble. AddListener downloads an MPEG clip from the hotspot's URL and
 * shows its length, and a pointer-down plays the clip and reveals a close button. Each frame,
 * Update copies the playback time and progress fraction to the text, the slider and the linked
 * right-hand hotspot. It also stops the clip whenever the sphere video player reports PLAYING.
 * FenmeLixHotSpotAudioManager tracks the bubble that is currently open, so pressing a different
 * bubble stops the previous one. Closing through the button or StopBubble resets the display, and
 * ResetData destroys the downloaded clip.
 */
using System;
using DG.Tweening;
using HotSpot;
using FenmeLixDownload;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FenmeLixHotSpotAudioItem : FenmeLixHotSpotItemBase, ISelectHandler, IDeselectHandler
{
    [SerializeField]
    GameObject m_TargetObj;
    [SerializeField]
    AudioSource m_AudioSource;
    [SerializeField]
    Text m_TextAudioLength;
    [SerializeField]
    Slider m_SliderAudioProgress;
    [SerializeField]
    CrossNode m_ClosedButton;
    /// <summary>
    /// Holds the clip delivered by the download callback so that ResetData can detach and destroy
    /// it; only OnAudioClipLoaded assigns it.
    /// </summary>
    AudioClip m_CacheAudioClip;

    public override void Update()
    {
        base.Update();
        // Progress is pushed only while the source is playing; after a stop, the slider and text
        // keep whatever the stopping path wrote.
        if (m_SliderAudioProgress != null && m_AudioSource != null && m_TextAudioLength != null && m_AudioSource.isPlaying)
        {
            // While playing, the text shows elapsed seconds in place of the total length shown
            // when idle.
            m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(m_AudioSource.time);
            // The slider takes the 0..1 fraction from GetAudioSeekPosition, for example 0.25 at 30
            // s into a 120 s clip.
            m_SliderAudioProgress.value = GetAudioSeekPosition();
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnAudioTotalTime(m_TextAudioLength.text);
                m_RightHotSpot.OnAudioSliderChange(m_SliderAudioProgress.value);
            }
        }

        // Audio and the sphere video do not play together: if the video reports PLAYING while the
        // clip is still playing, the clip is stopped on that frame and the display returns to
        // idle.
        if (FenmeLixHotSpotManager.Instance.m_pSphere_play.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING && m_AudioSource != null)
        {
            if (m_AudioSource.isPlaying)
            {
                m_AudioSource.Stop();
                FenmeLixHotSpotAudioManager.Reset();
                if (m_SliderAudioProgress != null)
                {
                    m_SliderAudioProgress.value = 0;
                }
                if (m_TextAudioLength != null)
                {
                    // Once stopped, the text goes back to the clip's full length, which is what an
                    // idle bubble shows.
                    m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(m_AudioSource.clip.length);
                }
                if (m_RightHotSpot != null)
                {
                    m_RightHotSpot.OnAudioTotalTime(FenmeLixUtility.FormatFromMinutes(m_AudioSource.clip.length));
                    m_RightHotSpot.OnAudioSliderChange(0);
                }
            }
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        if (m_TextAudioLength != null)
        {
            // Zero is shown until the download callback supplies the real length.
            m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(0);
        }
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnAudioTotalTime(FenmeLixUtility.FormatFromMinutes(0));
        }
        // The request completes later through OnAudioClipLoaded. A press before then finds no
        // clip, so OnPointerDown plays nothing.
        HttpRequestAudioClip(m_HotSpotInfo.m_Url);
        // Handlers are assigned rather than added, so calling AddListener again replaces them
        // instead of stacking them.
        EventTriggerListener.Get(gameObject).onEnter = OnPointerEnter;
        EventTriggerListener.Get(gameObject).onExit = OnPointerExit;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onClick = OnCloseButtonClicked;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onExit = OnPointerExitClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onEnter = OnPointerEnterClosedButton;
        // Select and deselect on the close button reuse the hover handlers, so joystick focus
        // highlights the button the same way a pointer does.
        EventTriggerListener.Get(m_ClosedButton.gameObject).onSelect = OnPointerEnterClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onDeselect = OnPointerExitClosedButton;
    }

    public override void JudgeAutoShow()
    {
        // The show case opens the target and tells the right hotspot the bubble is visible. The
        // hide case closes it. Any other value throws ArgumentOutOfRangeException.
        switch (m_HotSpotInfo.m_IsAutoShow)
        {
            case FenmeLixHotSpotAutoShowType.show:
                EnableTarget();
                if (m_RightHotSpot != null)
                {
                    m_RightHotSpot.OnBubbleIsShow(true);
                }
                break;
            case FenmeLixHotSpotAutoShowType.hide:
                DisableTarget();
                if (m_RightHotSpot != null)
                {
                    m_RightHotSpot.OnBubbleIsShow(false);
                }
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void RemoveListener()
    {
        // Only the CrossNode OnClick callbacks are cleared here; the EventTriggerListener handlers
        // set in AddListener stay assigned.
        var crossNode = GetComponent<CrossNode>();
        if (crossNode != null)
        {
            crossNode.OnClick = null;
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.OnClick = null;
        }
    }

    public override void ResetData()
    {
        base.ResetData();
        // The clip is detached from the source before it is destroyed, so the AudioSource is not
        // left holding a destroyed clip.
        if (m_AudioSource != null && m_CacheAudioClip != null)
        {
            m_AudioSource.clip = null;
            DestroyImmediate(m_CacheAudioClip);
            m_CacheAudioClip = null;
        }

        if (m_SliderAudioProgress != null)
        {
            m_SliderAudioProgress.value = 0;
        }
        if (m_TextAudioLength != null)
        {
            m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(0);
        }
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnAudioTotalTime(FenmeLixUtility.FormatFromMinutes(0));
        }
    }

    #region Private methods

    protected void HttpRequestAudioClip(string url)
    {
        // The transaction id passed back to OnAudioClipLoaded is not used.
        DownloadManager.HTTP.GetAudioClip(url, AudioType.MPEG, OnAudioClipLoaded);
    }

    protected void OnAudioClipLoaded(AudioClip aClip, string transactionId)
    {
        // The clip is cached for ResetData, given to the source, and its length is shown here and
        // on the right hotspot.
        m_CacheAudioClip = aClip;
        if (m_AudioSource != null)
        {
            m_AudioSource.clip = aClip;
        }

        if (m_TextAudioLength != null)
        {
            m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(aClip.length);
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnAudioTotalTime(FenmeLixUtility.FormatFromMinutes(aClip.length));
        }
    }

    void EnableTarget()
    {
        // Returns early if there is no target or it is already open. Otherwise it opens the target
        // and hides the close button, which only OnPointerDown shows.
        if (m_TargetObj == null)
        {
            return;
        }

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

    void DisableTarget()
    {
        // Closes the target, hides the select marker and the close button, then resets the flow
        // markers.
        if (m_TargetObj != null && m_TargetObj.activeSelf)
        {
            m_TargetObj.SetActive(false);
        }

        GameObject selectObj = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(false);
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(false);
        }
        // Requires an FenmeLixHotSpotFlow on the same object; the flow markers are reset as if the
        // pointer had left.
        gameObject.GetComponent<FenmeLixHotSpotFlow>().OnPointerExit(null);
    }

    void OnCloseButtonClicked(GameObject go)
    {
        // The video is resumed unless m_MediaIsPaused is set; in that case only a log line is
        // written.
        if (!m_MediaIsPaused)
        {
            FenmeLixHotSpotManager.Instance.UnPausedVideo();
        }
        else
        {
            FenmeLixUtility.LogInfomation("HotSpot Action is Paused, can not unpaused video.");
        }
        if (m_AudioSource != null)
        {
            m_AudioSource.Stop();
        }

        // Clearing the manager means no bubble is registered as open, so the next press of any
        // bubble takes the switching path in OnPointerDown.
        FenmeLixHotSpotAudioManager.Reset();

        if (m_SliderAudioProgress != null)
        {
            m_SliderAudioProgress.value = 0;
        }

        if (m_TextAudioLength != null && m_AudioSource != null && m_AudioSource.clip != null)
        {
            m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(m_AudioSource.clip.length);
        }
        // This re-enables the button that OnPointerDown made non-interactable.
        FenmeLixUtility.SetButtonInteractable(gameObject, true);
        DisableTarget();
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnCloseButtonClicked();
        }
        // Selection returns from the close button to the hotspot itself, and after that the skip,
        // hide and timer counters are resumed.
        EventSystem.current.SetSelectedGameObject(gameObject);
        FenmeLixHotSpotTimeManager.Instance.UnPauseSkipItem();
        FenmeLixHotSpotTimeManager.Instance.UnPauseHideItem();
        FenmeLixHotSpotTimeManager.Instance.UnPauseTimer();
    }

    void OnPointerExit(GameObject go)
    {
        // While the close button is visible (after a press), leaving the hotspot keeps the target
        // open; only an idle bubble closes on exit.
        if (m_ClosedButton == null || !m_ClosedButton.gameObject.activeSelf)
        {
            if (m_TargetObj.activeSelf)
            {
                m_TargetObj.SetActive(false);
            }
        }

        // The marker is looked up under the object passed in, which for the joystick path is this
        // object.
        GameObject selectObj = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(false);
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnPointerExit();
        }
    }

    void OnPointerEnter(GameObject go)
    {
        // Enter shows the highlight, notifies the right hotspot, and opens the target if it is
        // closed.
        GameObject selectObj = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(true);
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

    void OnPointerEnterClosedButton(GameObject go)
    {
        // The right hotspot is notified only when the close button has an Image_select child.
        GameObject selectObj = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(true);
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerEnterClosedButton();
            }
        }
    }

    void OnPointerExitClosedButton(GameObject go)
    {
        GameObject selectObj = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(false);
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerExitClosedButton();
            }
        }
    }

    public override void OnPointerDown(GameObject go)
    {
        base.OnPointerDown(go);
        // The hotspot stays non-interactable until the close button or StopBubble re-enables it.
        FenmeLixUtility.SetButtonInteractable(gameObject, false);

        var preItem = FenmeLixHotSpotAudioManager.GetPreMsgBubble();
        // When a different bubble was open, it is stopped and its m_MediaIsPaused is copied, so
        // closing this bubble handles the video the way the previous one would have. For example,
        // if the previous flag was true, closing here will not resume the video. Pressing the
        // bubble that is already current skips this block.
        if (preItem != this)
        {
            FenmeLixHotSpotAudioManager.StopPreMsgBubble();
            if (preItem)
            {
                m_MediaIsPaused = preItem.m_MediaIsPaused;
            }

            FenmeLixHotSpotAudioManager.SetPreMsgBubble(this);
        }

        if (m_AudioSource != null && m_AudioSource.clip != null)
        {
            m_AudioSource.Play();
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(true);
            // With a joystick, focus moves to the close button so it can be activated. Other input
            // types leave the selection unchanged.
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                EventSystem.current.SetSelectedGameObject(m_ClosedButton.gameObject);
            }
        }

        GameObject selectObj = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(true);
        }
    }

    float GetAudioSeekPosition()
    {
        // Returns 0 when there is no source or clip; otherwise it returns elapsed time divided by
        // clip length.
        if (m_AudioSource == null || m_AudioSource.clip == null)
        {
            return 0;
        }

        return m_AudioSource.time / m_AudioSource.clip.length;
    }
    #endregion

    public override void StopBubble()
    {
        // This performs the same reset as the close button, but it does not resume the video, move
        // the selection, or unpause the time manager.
        if (m_AudioSource != null)
        {
            m_AudioSource.Stop();
        }

        if (m_SliderAudioProgress != null)
        {
            m_SliderAudioProgress.value = 0;
        }

        if (m_TextAudioLength != null && m_AudioSource != null && m_AudioSource.clip != null)
        {
            m_TextAudioLength.text = FenmeLixUtility.FormatFromMinutes(m_AudioSource.clip.length);
        }
        FenmeLixHotSpotAudioManager.Reset();
        FenmeLixUtility.SetButtonInteractable(gameObject, true);
        DisableTarget();
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnCloseButtonClicked();
        }
    }

    #region Implementation of ISelectHandler

    /// <summary>
    /// Implement this method to receive a callback when the object is selected.
    /// </summary>
    /// <param name="eventData">Current event.</param>
    public void OnSelect(BaseEventData eventData)
    {
        // Joystick selection acts as hover. Pointer hover already arrives through the
        // EventTriggerListener handlers.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            OnPointerEnter(gameObject);
        }
    }

    /// <summary>
    /// Implement this method to receive a callback when the state of the object changes from selected to not selected.
    /// </summary>
    /// <param name="eventData">Current event.</param>
    public void OnDeselect(BaseEventData eventData)
    {
        // If this is the open bubble, only the right hotspot's exit animation plays and the target
        // stays open. Otherwise a joystick deselect behaves like the pointer leaving.
        var preItem = FenmeLixHotSpotAudioManager.GetPreMsgBubble();
        if (preItem == this)
        {
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerExitAnimation();
            }
        }
        else
        {
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                OnPointerExit(gameObject);
            }
        }
    }

    #endregion
}
