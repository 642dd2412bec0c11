/*
 * Turns earphone events into voice recording. A press starts recognition, or stops it while
 * recording; a play event replays the last recording; a hotspot click or an earphone disconnect
 * during recording stops it. Each frame, the earphone prompt shows only when the record state is
 * Ready and either choices are loaded or the last score is the user's with the video paused. The
 * prompt gives the double-click-only hint until a recording exists. Earphone callbacks attach in
 * OnEnable and detach in OnDisable, while the controller listener is added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoiceEarphoneInput : VoiceRecognitionBase, IVoiceRecognition
{
    public GameObject m_EarphoneRenderObject;
    public Animator m_EarphoneAni;
    public float m_Timer = 0f;
    public Text m_Text;
    Coroutine m_Coroutine;

    public override void Start()
    {
        base.Start();
        VoiceInputController.Instance.AddListener(this);
    }

    public override void Update()
    {
        base.Update();

        if (m_EarphoneRenderObject == null)
            return;

        // Loaded choices are enough on their own; without them, the last score must be the user's
        // and the player must be paused.
        if ((FenmeLixVoiceDataManager.GetLastVoiceScoreIsMine() &&
             FenmeLixHotSpotManager.Instance.GetMediaplayerState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED) ||
            FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0)
        {
            if (IsShowEarphone())
            {
                m_EarphoneRenderObject.SetActive(true);
                // With no clip yet there is nothing to play back, so only the record gesture is
                // hinted.
                if (VoiceRecordManager.m_AClip == null)
                {
                    DoubleClickAnimation();
                }
                else
                {
                    SingleClickAnimation();
                }
            }
            else
            {
                m_EarphoneRenderObject.SetActive(false);
            }
        }
        else
        {
            m_EarphoneRenderObject.SetActive(false);
        }
    }

    public virtual void OnStartRecord()
    {
        // Ignored while this component is disabled.
        if (!enabled)
            return;

        // In NoEarphone mode, earphone presses do nothing.
        if (VoiceInputController.Instance.m_VoiceInput == VoiceInputController.VoiceInput.NoEarphone)
        {
            return;
        }

        // In RecordEnd, a new recording is refused.
        if (FenmeLixVoiceDataManager.m_RecrodState == FenmeLixVoiceDataManager.RecordState.RecordEnd)
        {
            Debug.Log("正在评分，不能再次录音.");
            return;
        }

        // The same press toggles: during Recording it stops the recording instead of starting one.
        if (FenmeLixVoiceDataManager.m_RecrodState == FenmeLixVoiceDataManager.RecordState.Recording)
        {
            OnStopRecord();
            return;
        }
        // Hidden before recording; Update shows it again once the state is back to Ready.
        if (m_EarphoneRenderObject != null)
            m_EarphoneRenderObject.SetActive(false);

        VoiceRecognition();
    }

    public virtual void OnStopRecord()
    {
        StopVoice();
    }

    public virtual void OnPlayback()
    {
        // A single click plays the last recording back through the speech engine, once there is one.
        if (VoiceRecordManager.m_AClip == null)
            return;

        FenmeLixVoiceRecognition.PlayBack(VoiceRecordManager.m_AudioPath);
    }

    public virtual void VoiceRecognition()
    {
        // With choices present, every choice string is sent for recognition with no scoring, in
        // the list's order (the engine answers with the number of the one it heard); otherwise the
        // last score text is sent for scoring.
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0)
        {
            string[] str = FenmeLixVoiceDataManager.GetVoiceRecogStrings();
            // Newlines are swapped for spaces so each text goes as one line.
            for (int i = 0; i < str.Length; i++)
                str[i] = str[i].Replace('\n', ' ');
            FenmeLixUtility.LogInfomation("Start Recognition. The array is " + string.Join(",", str));
            StartVoice(str, false);
        }
        else
        {
            string result = FenmeLixVoiceDataManager.GetLastVoiceScoreString();
            result = result.Replace('\n', ' ');
            string[] str = {result};
            FenmeLixUtility.LogInfomation("Start Recognition. The array is " + result);
            // A single-element array with scoring on, unlike the choice branch, which turns
            // scoring off.
            StartVoice(str, true);
        }

        // The recording tip is set in both branches.
        m_TipText.text = "正在录音  双击结束";
    }

    public void OnEarphoneConnected(bool isConnected)
    {
        if (isConnected == false)
        {
            Debug.Log("Earphone disconnected, Submit your results.");
            // Only an active recording is submitted; in other states the disconnect is ignored.
            if (FenmeLixVoiceDataManager.m_RecrodState != FenmeLixVoiceDataManager.RecordState.Recording)
                return;

            // Any stored coroutine is stopped before the recording ends.
            if (m_Coroutine != null)
                StopCoroutine(m_Coroutine);

            StopVoice();
        }
    }

    void OnHotSpotClick()
    {
        if (!enabled)
            return;

        // A hotspot click can end an earphone recording in progress but never starts one.
        if (FenmeLixVoiceDataManager.m_RecrodState != FenmeLixVoiceDataManager.RecordState.Recording)
            return;

        if (VoiceInputController.Instance.m_VoiceInput == VoiceInputController.VoiceInput.NoEarphone)
            return;

        if (m_Coroutine != null)
            StopCoroutine(m_Coroutine);

        StopVoice();
    }

    private void DoubleClickAnimation()
    {
        SetRecordAnimation("IsDoubleClick", true);

        if (m_Text != null)
        {
            m_Text.text = "双击录音";
        }
    }

    private void SingleClickAnimation()
    {
        SetRecordAnimation("IsDoubleClick", false);

        if (m_Text != null)
        {
            m_Text.text = "双击录音  单击回放";
        }
    }

    private void SetRecordAnimation(string parameter, bool isPlay)
    {
        // Only the Earphone input mode animates; other modes leave the Animator as it is.
        switch (VoiceInputController.Instance.m_VoiceInput)
        {
            case VoiceInputController.VoiceInput.Earphone:
                if (m_EarphoneAni != null)
                {
                    m_EarphoneAni.SetBool(parameter, isPlay);
                }
                break;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        Client.Instance.EarphoneStartRecordCallback += OnStartRecord;
        Client.Instance.EarphonePlayCallback += OnPlayback;
        Client.Instance.HotSpotClickCallback += OnHotSpotClick;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        Client.Instance.EarphoneStartRecordCallback -= OnStartRecord;
        Client.Instance.EarphonePlayCallback -= OnPlayback;
        Client.Instance.HotSpotClickCallback -= OnHotSpotClick;
    }

    private bool IsShowEarphone()
    {
        return FenmeLixVoiceDataManager.m_RecrodState == FenmeLixVoiceDataManager.RecordState.Ready;
    }

    public override void ShowTextTip()
    {
        // With choices loaded, the tip reports recognition in progress; otherwise the base class
        // sets the text.
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0 )
        {
            if (m_TipText != null)
                m_TipText.text = "正在识别";
        }
        else
        {
            base.ShowTextTip();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        VoiceInputController.Instance.RemoveListener(this);
    }
}
