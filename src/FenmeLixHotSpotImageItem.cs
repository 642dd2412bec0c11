/*
 * Runs one image hotspot bubble. AddListener starts an HTTP texture download and attaches the
 * hover, select and close-button handlers, and the loaded texture becomes m_Image's sprite and is
 * handed to the paired 3D hotspot. Hovering or joystick selection previews m_TargetObj. A click
 * runs the base pause logic, registers this item as the current bubble with
 * FenmeLixHotSpotAudioManager and shows the close button, which pins the target open. Closing
 * reverses this: it resumes the video unless it was already paused, hides the target and resumes
 * the time manager's timers, and most visual changes are mirrored to m_RightHotSpot when one is
 * set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using FenmeLixDownload;

public class FenmeLixHotSpotImageItem : FenmeLixHotSpotItemBase, ISelectHandler, IDeselectHandler
{
    [SerializeField]
    private GameObject m_TargetObj;
    [SerializeField]
    private Image m_Image;
    [SerializeField]
    private CrossNode m_ClosedButton;

    /// <summary>
    /// Texture from the last download. ResetData destroys it and the sprite built on it, so a
    /// non-null value also means that sprite exists.
    /// </summary>
    private Texture m_CacheTex;


    public override void AddListener()
    {
        base.AddListener();
        // The download is asynchronous, so m_Image keeps whatever sprite it had until
        // OnTextureLoaded runs.
        HttpRequestTexture(m_HotSpotInfo.m_Url);
        // These are assignments, not +=, so a repeated AddListener replaces the handlers instead
        // of stacking them. The close button reuses its hover handlers for joystick select and
        // deselect.
        EventTriggerListener.Get(gameObject).onEnter = OnPointerEnter;
        EventTriggerListener.Get(gameObject).onExit = OnPointerExit;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onClick = OnCloseButtonClicked;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onEnter = OnPointerEnterClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onExit = OnPointerExitClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onSelect = OnPointerEnterClosedButton;
        EventTriggerListener.Get(m_ClosedButton.gameObject).onDeselect = OnPointerExitClosedButton;
    }

    public override void JudgeAutoShow()
    {
        // Any value other than show or hide throws ArgumentOutOfRangeException.
        switch (m_HotSpotInfo.m_IsAutoShow)
        {
            case FenmeLixHotSpotAutoShowType.show:
                EnableTarget();
                if(m_RightHotSpot != null)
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
        // Only the CrossNode click delegates are cleared here. The EventTriggerListener handlers
        // stay attached until the next AddListener overwrites them.
        var createButton = GetComponent<CrossNode>();
        if (createButton != null)
        {
            createButton.OnClick = null;
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.OnClick = null;
        }
    }

    public override void ResetData()
    {
        base.ResetData();
        // This check guards both destroys, so with no downloaded texture m_Image.sprite is left
        // alone.
        if (m_CacheTex != null)
        {
            DestroyImmediate(m_CacheTex);
            m_CacheTex = null;
            // the sprite made from it in OnTextureLoaded
            DestroyImmediate(m_Image.sprite);
        }
    }

    private void OnCloseButtonClicked(GameObject go)
    {
        // m_MediaIsPaused records whether the video was already paused when the bubble opened, so
        // closing resumes only a playback that the click itself stopped.
        if(!m_MediaIsPaused)
        {
            FenmeLixHotSpotManager.Instance.UnPausedVideo();
        }
        else
        {
            FenmeLixUtility.LogInfomation("HotSpot Action is Paused, can not unpaused video.");
        }

        FenmeLixHotSpotAudioManager.Reset();
        FenmeLixUtility.SetButtonInteractable(gameObject, true);
        DisableTarget();
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnCloseButtonClicked();
        }

        // With a joystick, focus goes back to the hotspot so navigation continues from the bubble
        // that was just closed.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        // Resumes the three timers that base OnPointerDown paused.
        FenmeLixHotSpotTimeManager.Instance.UnPauseSkipItem();
        FenmeLixHotSpotTimeManager.Instance.UnPauseHideItem();
        FenmeLixHotSpotTimeManager.Instance.UnPauseTimer();
    }

    //鼠标离开
    private void OnPointerExit(GameObject go)
    {
        Debug.Log("OnPointerExit*******************************************");
        // A click shows the close button, so while it is active the bubble counts as pinned and a
        // pointer exit leaves m_TargetObj visible. Without a close button, every exit hides the
        // target.
        if (m_ClosedButton == null || !m_ClosedButton.gameObject.activeSelf)
        {
            if (m_TargetObj.activeSelf)
            {
                m_TargetObj.SetActive(false);
            }
        }
        var imageSelect = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if(imageSelect)
        {
            imageSelect.SetActive(false);
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnPointerExit();
        }
    }

    //鼠标进入
    private void OnPointerEnter(GameObject go)
    {
        // Hover only activates m_TargetObj and leaves the close button as it was, so an unpinned
        // preview is undone again by OnPointerExit.
        Debug.Log("OnPointerEnter*******************************************");
        var imageSelect = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (imageSelect)
        {
            imageSelect.SetActive(true);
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

    private void OnPointerEnterClosedButton(GameObject go)
    {
        // m_RightHotSpot is notified only when the close button has an Image_select child, so both
        // the highlight and the 3D notification depend on that child.
        var imageSelect = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (imageSelect)
        {
            imageSelect.SetActive(true);
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerEnterClosedButton();
            }
        }
    }

    private void OnPointerExitClosedButton(GameObject go)
    {
        var imageSelect = FenmeLixUtility.FindGameChildObject(go, "Image_select");
        if (imageSelect)
        {
            imageSelect.SetActive(false);
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerExitClosedButton();
            }
        }
    }

    public override void OnPointerDown(GameObject go)
    {
        Debug.Log("OnPointerDown*******************************************");
        base.OnPointerDown(go);
        // Interactability stays off while the bubble is open. OnCloseButtonClicked and StopBubble
        // switch it back on.
        FenmeLixUtility.SetButtonInteractable(gameObject, false);
        // If a different bubble was open, it is stopped and this item takes its m_MediaIsPaused,
        // overwriting what base.OnPointerDown just read from the player. The close button
        // therefore follows the flag recorded when the first bubble of such a chain opened. With
        // no earlier bubble, the base value stands.
        var previousMsg = FenmeLixHotSpotAudioManager.GetPreMsgBubble();
        if (previousMsg != this)
        {
            FenmeLixHotSpotAudioManager.StopPreMsgBubble();
            if (previousMsg)
            {
                m_MediaIsPaused = previousMsg.m_MediaIsPaused;
            }
            FenmeLixHotSpotAudioManager.SetPreMsgBubble(this);
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(true);
            // With a joystick, focus moves to the close button so it can be pressed directly. The
            // hotspot's OnDeselect then sees itself as the open bubble and keeps it open.
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                EventSystem.current.SetSelectedGameObject(m_ClosedButton.gameObject);
            }
        }

        var imageSelect = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (imageSelect)
        {
            imageSelect.SetActive(true);
        }
    }

    /// <summary>
    /// Same teardown as OnCloseButtonClicked, but without resuming the video or timers and without
    /// moving joystick focus.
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

    /// <summary>
    /// Used for auto-show. The target opens unpinned with the close button hidden, so a later
    /// pointer exit can hide it. If the target is already active, the method returns early and the
    /// close button of an open bubble is left as is.
    /// </summary>
    private void EnableTarget()
    {
        if (m_TargetObj== null)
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

    /// <summary>
    /// Clears the highlight and the close button even when m_TargetObj is missing, then reports a
    /// pointer exit to the FenmeLixHotSpotFlow on this object.
    /// </summary>
    private void DisableTarget()
    {
        if (m_TargetObj!= null)
        {
            if (m_TargetObj.activeSelf)
            {
                m_TargetObj.SetActive(false);
            }
        }

        var imageSelect = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (imageSelect)
        {
            imageSelect.SetActive(false);
        }

        if (m_ClosedButton != null)
        {
            m_ClosedButton.gameObject.SetActive(false);
        }

        // Requires an FenmeLixHotSpotFlow on the same object; without one this line throws.
        gameObject.GetComponent<FenmeLixHotSpotFlow>().OnPointerExit(null);
    }

    protected void HttpRequestTexture(string url)
    {
        DownloadManager.HTTP.GetTexture(url, OnTextureLoaded ,null,null,0);
    }

    /// <summary>
    /// The sprite covers the whole texture with a centred pivot. For example, a 512×256 texture
    /// gives Rect(0, 0, 512, 256) and pivot (0.5, 0.5). The texture is kept in m_CacheTex so
    /// ResetData can destroy it.
    /// </summary>
    protected void OnTextureLoaded(Texture2D tex, string transactionId)
    {
        m_CacheTex = tex;
        m_Image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnImageLoad(m_Image.sprite);
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        // Joystick selection reuses the hover path. For other input types, selection does nothing
        // here.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            OnPointerEnter(gameObject);
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        var previousMsg = FenmeLixHotSpotAudioManager.GetPreMsgBubble();
        // The open bubble stays open when focus leaves it, for example when focus moves onto its
        // close button, and only the 3D side plays its exit animation. Any other item loses its
        // hover preview.
        if (previousMsg == this)
        {
            if (m_RightHotSpot != null)
            {
                m_RightHotSpot.OnPointerExitAnimation();
            }
        }
        else
        {
            OnPointerExit(gameObject);
        }

    }
}
