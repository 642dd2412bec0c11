/*
 * A button-style hotspot that shows its display name in a text bubble and opens its target on
 * hover. When speech recognition is enabled, JudgeAutoShow shows the microphone icon and registers
 * the item with the voice manager, and ResetData unregisters it. A press marks the action as
 * played, resumes the video, and closes any open audio bubble.
 */
using System;
using HotSpot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 按钮类型的Item
/// </summary>
public class FenmeLixHotSpotButtonItem : FenmeLixHotSpotItemBase
{
    [SerializeField]
    GameObject m_TargetObj;
    [SerializeField]
    Text m_TextDescription;
    [SerializeField]
    FenmeLixTextBubble m_TextBubble;
    [SerializeField]
    GameObject m_Microphone;

    /// <summary>
    /// 添加点击事件
    /// </summary>
    public override void AddListener()
    {
        // The text is set and laid out before the hover handlers are attached.
        base.AddListener();
        CalculateLayoutForText();
        EventTriggerListener.Get(gameObject).onEnter = OnPointerEnter;
        EventTriggerListener.Get(gameObject).onExit = OnPointerExit;
    }

    /// <summary>
    /// 判断是否自动弹出Item
    /// </summary>
    public override void JudgeAutoShow()
    {
        if (m_Microphone != null)
        {
            // The microphone icon follows the speech flag, so it is hidden for items without
            // recognition.
            m_Microphone.SetActive(m_HotSpotInfo.m_IsSpeechRecognition);
        }
        if (m_HotSpotInfo.m_IsSpeechRecognition)
        {
            FenmeLixVoiceDataManager.AddVoiceRecogItem(this);
        }
        // Only show and hide are accepted; any other value throws ArgumentOutOfRangeException.
        switch (m_HotSpotInfo.m_IsAutoShow)
        {
            case FenmeLixHotSpotAutoShowType.show:
                EnableTarget();
                break;
            case FenmeLixHotSpotAutoShowType.hide:
                DisableTarget();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// UnLoad当前item
    /// </summary>
    public override void RemoveListener()
    {
        // Only the CrossNode OnClick is cleared; the hover handlers stay assigned.
        var crossNode = GetComponent<CrossNode>();
        if (crossNode != null)
        {
            crossNode.OnClick = null;
        }
    }

    public override void ResetData()
    {
        base.ResetData();
        if (m_TextDescription != null)
        {
            m_TextDescription.text = string.Empty;
        }
        // Removal runs even for items that were never registered for voice recognition.
        FenmeLixVoiceDataManager.RemoveVoiceRecogItem(this);
    }

    #region 内部方法
    void OnPointerExit(GameObject go)
    {
        // Exit closes the target and clears the select marker under this object rather than under
        // the object passed in.
        if (m_TargetObj.activeSelf)
        {
            m_TargetObj.SetActive(false);
        }
        
        GameObject selectObj = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(false);
        }
    }

    void OnPointerEnter(GameObject go)
    {
        GameObject selectObj = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectObj)
        {
            selectObj.SetActive(true);
        }

        if (m_TargetObj.activeSelf) return;
        m_TargetObj.SetActive(true);
    }

    public override void OnPointerDown(GameObject go)
    {
        // The action is marked as played and the video resumed. The previous audio bubble is then
        // stopped and the manager cleared, so no audio bubble stays registered as open.
        m_ActionInfo.m_IsPlay = true;
        FenmeLixHotSpotManager.Instance.UnPausedVideo();
        FenmeLixHotSpotAudioManager.StopPreMsgBubble();
        FenmeLixHotSpotAudioManager.Reset();
    }

    void EnableTarget()
    {
        // Opens the target and returns early if there is no target or it is already open.
        if (m_TargetObj == null)
        {
            return;
        }

        if (m_TargetObj.activeSelf)
        {
            return;
        }

        m_TargetObj.SetActive(true);
    }

    void DisableTarget()
    {
        // The mirror of EnableTarget: it closes the target and returns early if there is no target
        // or it is already closed.
        if (m_TargetObj == null)
        {
            return;
        }

        if (!m_TargetObj.activeSelf)
        {
            return;
        }

        m_TargetObj.SetActive(false);
    }

    void CalculateLayoutForText()
    {
        if (m_TextDescription != null)
        {
            // The display name is set before the layout coroutine starts, so the bubble measures
            // the new text. An error is logged when no text bubble is assigned.
            m_TextDescription.text = m_HotSpotInfo.m_DisplayName;

            if (m_TextBubble != null)
            {
                StartCoroutine(m_TextBubble.CalculateLayout());
            }
            else
            {
                Debug.LogError("Not Find FenmeLixTextBubble Script!");
            }
        }
    }
    #endregion
}
