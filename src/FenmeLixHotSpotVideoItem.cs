/*
 * Drives a hotspot that jumps to another video. A press, or its skip countdown running out, saves
 * the current video, points the video manager at the hotspot's target and loads the play page
 * scene. The countdown runs in Update on base-class skip fields and fills m_TimerImage as it goes.
 * For speech-recognition hotspots, EnableTarget shows the microphone icon, registers the item with
 * FenmeLixVoiceDataManager and makes the button non-interactable; ResetData unregisters it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FenmeLixHotSpotVideoItem : FenmeLixHotSpotItemBase, ISelectHandler, IDeselectHandler
{
    [SerializeField] private GameObject m_TargetObj;

    [SerializeField] private Text m_TextDescription;

    [SerializeField] private FenmeLixTextBubble m_TextBubble;

    [SerializeField] private GameObject m_MicrophoneObj;

    public override void Update()
    {
        base.Update();
        // Skip countdown: with m_SkipTimeTotal 10 and 4 s elapsed, the fill is 0.4. Once elapsed
        // passes the total, the hotspot fires itself once and the countdown stops.
        if (m_IsStartSkipTimer)
        {
            if (m_fSkipTimer > m_SkipTimeTotal)
            {
                OnSkipTimerEnd();
                m_IsStartSkipTimer = false;
                m_fSkipTimer = 0f;
                return;
            }
            OnSkipTimerLoop();
            m_fSkipTimer += Time.deltaTime;
        }
    }

    public override void AddListener()
    {
        base.AddListener();

        CalculateLayoutForText();

        EventTriggerListener.Get(gameObject).onEnter = OnPointerEnter;
        EventTriggerListener.Get(gameObject).onExit = OnPointerExit;
    }

    public override void JudgeAutoShow()
    {
        // m_IsAutoShow is not read here, so the target is shown on every auto-show check.
        EnableTarget();

        if (m_RightHotSpot != null)
            m_RightHotSpot.OnBubbleIsShow(true);
    }

    public override void RemoveListener()
    {
        CrossNode okNode = GetComponent<CrossNode>();
        if (okNode != null)
        {
            okNode.OnClick = null;
        }
    }

    private void OnPointerExit(GameObject go)
    {
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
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
        GameObject selectImage = FenmeLixUtility.FindGameChildObject(gameObject, "Image_select");
        if (selectImage)
        {
            selectImage.SetActive(true);
        }

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnPointerEnter();
        }
    }

    public override void OnPointerDown(GameObject go)
    {
        // Joystick presses are ignored for hotspots that have speech recognition enabled.
        if (PlayerData.CurInputType == InputType.Joystick && m_HotSpotInfo.m_IsSpeechRecognition)
        {
            return;
        }

        base.OnPointerDown(go);

        m_ActionInfo.m_Timer = 0f;

        // Without a current video nothing is saved or loaded; only the base press and the action
        // timer reset have run.
        if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo == null)
        {
            return;
        }

        FenmeLixHotSpotManager.Instance.m_CheckIsHotSpot = false;

        // These calls run while CurrentPlayVideo is still the video in progress; the current video
        // is switched after them, and the scene load comes last.
        Singleton<FenmeLixVideoManager>.Instance.SaveVideoInfo(true, m_ActionInfo.m_SeekPosition);        
        Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.ResetVideoAction();
        Singleton<FenmeLixVideoManager>.Instance.SetCurrentVideoByHotSpotInfo(m_HotSpotInfo);
        FenmeLixHotSpotManager.Instance.LoadPlayPageScene(m_HotSpotInfo.m_TargetId, m_HotSpotInfo.m_TransitionType);
    }

    public virtual void OnSkipTimerEnd()
    {
        // Fires the hotspot as if pressed; go is null and is only passed on to the base handler.
        OnPointerDown(null);
    }

    public virtual void OnSkipTimerLoop()
    {
        m_TimerImage.fillAmount = m_fSkipTimer / m_SkipTimeTotal;
        if (m_RightHotSpot != null)
            m_RightHotSpot.OnTimerLoop(m_TimerImage.fillAmount);
    }

    private void CalculateLayoutForText()
    {
        if (m_TextDescription != null)
        {

            // The label shows m_DisplayName, while m_RightHotSpot receives m_TargetDescription.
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

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnTextBubble(m_HotSpotInfo.m_TargetDescription);
        }
    }

    private void EnableTarget()
    {

        if (m_TargetObj != null)
        {
            if (m_TargetObj.activeSelf == false)
            {
                m_TargetObj.SetActive(true);
            }
        }

        if (m_MicrophoneObj != null)
        {
            m_MicrophoneObj.SetActive(m_HotSpotInfo.m_IsSpeechRecognition);
        }

        if (m_RightHotSpot != null)
            m_RightHotSpot.OnMicrpphoneVideo(m_HotSpotInfo.m_IsSpeechRecognition);
        // ResetData removes the item from this voice recognition list.
        if (m_HotSpotInfo.m_IsSpeechRecognition)
        {
            FenmeLixVoiceDataManager.AddVoiceRecogItem(this);
            FenmeLixUtility.SetButtonInteractable(gameObject, false);
        }
    }    

    public override void ResetData()
    {
        base.ResetData();

        if (m_TextDescription != null)
        {
            m_TextDescription.text = string.Empty;
        }

        FenmeLixVoiceDataManager.RemoveVoiceRecogItem(this);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (PlayerData.CurInputType == InputType.Joystick)
            OnPointerEnter(gameObject);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        // Joystick deselect clears the highlight, just as pointer exit does.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            OnPointerExit(gameObject);
        }
    }
}
