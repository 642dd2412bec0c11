/*
 * Presents voice scores for earphone recordings. Per-word scores become a comma-separated list of
 * RGBA colour codes for the score text, and an overall score appears in a coloured label that
 * fades after three seconds; after that the earphone prompt returns and the record state goes back
 * to Ready. Stopping a recording arms a ten-second timeout. A score, an error or a timeout ends
 * that timeout, re-enables the voice button and, when no message bubble is pending, resumes the
 * hotspot timers. Score, error and timeout handling is skipped while choices are loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VoiceEarphoneScore : MonoBehaviour
{
    public GameObject m_RecordingDlg;
    public GameObject m_EarphoneObj;
    public GameObject m_VoiceBtnObj;
    public Text m_ScoreText;
    public Text m_ErrorText;
    public CanvasGroup m_CanvasGroup;
    public Color m_ColorGreen;
    public Color m_ColorYellow;
    public Color m_ColorOrange;
    public Color m_ColorRed;
    /// <summary>
    /// Reused across calls and emptied before each result.
    /// </summary>
    public StringBuilder m_ReslutColor;
    public ClickType clickType;

    private Tweener m_MyTweener;
    private float m_Timer;
    private bool m_IsTimer;
    private Coroutine m_HideCoroutine;

    public void Start()
    {
        Client.Instance.EarphoneStartRecordCallback += OnStartRecord;
        Client.Instance.EarphoneStopRecordCallback += OnStopRecord;
        Client.Instance.EarphonePlayCallback += OnPlayback;

        m_ReslutColor = new StringBuilder();
    }

    public void Update()
    {
        // Example: recording stops at 30.0 s, so the score timeout fires once just after 40.0 s
        // unless a score or error clears the flag first.
        if (m_IsTimer && Time.time - m_Timer > 10.0f)
        {
            SendTimeOut();
            m_IsTimer = false;
        }
    }

    public void SendWordArrayScore(string result)
    {
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0)
        {
            return;
        }
        if (result != null)
        {
            //result :"13,74,72,"
            m_ReslutColor.Remove(0, m_ReslutColor.Length);
            // Splits on spaces, commas and braces and drops empty pieces, so "13,74,72," yields
            // 13, 74 and 72. Each becomes its band colour's RGBA hex code followed by a comma.
            char[] splitChar = new char[] { ' ', ',', '{', '}' };
            string[] strSplit = result.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < strSplit.Length; ++i)
            {
                // A token that is not an integer makes int.Parse throw, and nothing is stored.
                m_ReslutColor.Append(ColorUtility.ToHtmlStringRGBA(SetVoiceScoreColor(int.Parse(strSplit[i]))));
                m_ReslutColor.Append(',');
            }

            FenmeLixVoiceDataManager.SetVoiceScoreString(m_ReslutColor.ToString());
        }
    }

    public void SendVoiceScore(string result)
    {
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0)
        {
            return;
        }
        // The upload tags the input: "1" for the earphone, otherwise the numeric value of the
        // current input type.
        if (VoiceInputController.Instance.m_VoiceInput == VoiceInputController.VoiceInput.Earphone)
        {
            Debug.Log("耳机录音数据上传");
            RunApp.SendFenletecData(clickType.ToString(), GlobleData.GetInstance().m_pInfo.data.videoId, "1");
        }
        else
        {
            Debug.Log("头控录音数据上传");
            RunApp.SendFenletecData(clickType.ToString(), GlobleData.GetInstance().m_pInfo.data.videoId,
                ((int)PlayerData.CurInputType).ToString());
        }
        Debug.Log("Voice score is " + result);
        m_IsTimer = false;
        if (m_RecordingDlg != null)
        {
            m_RecordingDlg.SetActive(false);
        }

        if (m_ScoreText != null)
        {
            // Convert.ToInt32 rounds halves to even: "84.5" shows 84 in yellow, while "84.6" shows
            // 85 in green.
            m_ScoreText.text = Convert.ToInt32(float.Parse(result)).ToString();
            m_ScoreText.color = SetVoiceScoreColor(Convert.ToInt32(float.Parse(result)));
        }

        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.gameObject.SetActive(true);
            m_CanvasGroup.DOFade(1.0f, 0.5f);
        }

        // Kept so Reset can stop the pending fade when a new recording or a playback starts.
        m_HideCoroutine = StartCoroutine(Hide());

        FenmeLixUtility.SetButtonInteractable(m_VoiceBtnObj, true);

        // Download the audio source
        VoiceRecordManager.DownloadAudioSource();

        // Timers resume only when GetPreMsgBubble returns null.
        if (FenmeLixHotSpotAudioManager.GetPreMsgBubble() == null)
        {
            FenmeLixHotSpotTimeManager.Instance.UnPauseSkipItem();
            FenmeLixHotSpotTimeManager.Instance.UnPauseHideItem();
            FenmeLixHotSpotTimeManager.Instance.UnPauseTimer();
        }

        if (FenmeLixHotSpotVoiceItem.Instance != null)
        {
            FenmeLixHotSpotVoiceItem.Instance.SetPlayBtnIsActive(true);
        }

        // Stays RecordResult until the score fade completes and OnHide sets Ready.
        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.RecordResult;
    }

    public void SendRecorderPlaybackPath(string wavPath)
    {
        Debug.Log("Wav path is " + wavPath);
        // Turns the engine's file path into a file URL for iPhone, Android and the Windows editor;
        // other platforms keep the raw path.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                wavPath = "file://" + wavPath;
                break;
            case RuntimePlatform.Android:
                wavPath = "file:///" + wavPath;
                break;
            case RuntimePlatform.WindowsEditor:
                wavPath = "file://" + wavPath;
                break;
        }

        VoiceRecordManager.m_AudioPath = wavPath;
    }

    public void SendTimeOut()
    {
        SendErrorCode("评分超时 请重新录音");
    }

    public void SendErrorCode(string error)
    {
        Debug.Log(string.Format("Error code is {0}", error));
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0)
        {
            return;
        }
        m_IsTimer = false;

        FenmeLixUtility.SetButtonInteractable(m_VoiceBtnObj, true);

        if (m_RecordingDlg != null)
        {
            m_RecordingDlg.SetActive(false);
        }

        if (FenmeLixHotSpotAudioManager.GetPreMsgBubble() == null)
        {
            FenmeLixHotSpotTimeManager.Instance.UnPauseSkipItem();
            FenmeLixHotSpotTimeManager.Instance.UnPauseHideItem();
            FenmeLixHotSpotTimeManager.Instance.UnPauseTimer();
        }

        if (m_ErrorText != null)
        {
            m_ErrorText.gameObject.SetActive(true);
            m_ErrorText.text = error;
            m_ErrorText.DOFade(1.0f, 0.5f);
            StartCoroutine(HideErrorMsg());
        }
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(3.0f);
        if (m_CanvasGroup != null)
        {
            // The tween is kept so Reset can rewind it if a new recording starts during the fade.
            m_MyTweener = m_CanvasGroup.DOFade(0f, 0.5f).OnComplete(OnHide);
        }
    }

    private void OnHide()
    {
        m_CanvasGroup.gameObject.SetActive(false);

        if (m_EarphoneObj != null)
        {
            m_EarphoneObj.SetActive(true);
        }

        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.Ready;
    }

    private IEnumerator HideErrorMsg()
    {
        yield return new WaitForSeconds(3.0f);
        if (m_ErrorText != null)
        {
            m_ErrorText.DOFade(0f, 0.5f).OnComplete(OnHideErrorMsg);
        }
    }

    /// <summary>
    /// Unlike OnHide, this also re-enables the voice item's play button.
    /// </summary>
    private void OnHideErrorMsg()
    {
        if (m_ErrorText != null)
        {
            m_ErrorText.gameObject.SetActive(false);
        }

        if (m_EarphoneObj != null)
        {
            m_EarphoneObj.SetActive(true);
        }

        if (FenmeLixHotSpotVoiceItem.Instance != null)
        {
            FenmeLixHotSpotVoiceItem.Instance.SetPlayBtnIsActive(true);
        }

        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.Ready;
    }

    public void OnStartRecord()
    {
        Reset();
    }

    private void OnStopRecord()
    {
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() > 0)
        {
            return;
        }
        m_Timer = Time.time;
        m_IsTimer = true;
    }

    private void OnPlayback()
    {
        // Playback during Recording is ignored, so the score display stays as it is.
        if (FenmeLixVoiceDataManager.m_RecrodState == FenmeLixVoiceDataManager.RecordState.Recording)
        {
            Debug.Log("Rating");
            return;
        }
        Reset();
    }

    public void Reset()
    {
        if (m_HideCoroutine != null)
        {
            StopCoroutine(m_HideCoroutine);
        }

        if (m_MyTweener != null)
        {
            // The fade is rewound to its start, and the alpha is then forced to 0 with the panel
            // hidden, whatever the tween's start value was.
            m_MyTweener.Rewind(true);
            Debug.Log("kill Tween");
        }

        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.alpha = 0;
            m_CanvasGroup.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Bands: below 55 red, 55–69 orange, 70–84 yellow; everything else, including negative scores
    /// and those above 100, is green.
    /// </summary>
    public Color SetVoiceScoreColor(int score)
    {
        //0  - 55    ~ - ff0000 红色 , 0xff0000ff
        //55 - 70    ~ - ff9700 橙色 , 0xf97b00ff
        //70 - 85    ~ - fffc00 黄色 , 0xfffc00ff
        //85 - 100   ~ - 8ce00 绿色 , 0x8ce00ff

        if (score >= 0 && score < 55)
        {
            return m_ColorRed;
        }
        else if (score >= 55 && score < 70)
        {
            return m_ColorOrange;
        }
        else if (score >= 70 && score < 85)
        {
            return m_ColorYellow;
        }
        else
        {
            return m_ColorGreen;
        }
    }

    private void OnDestroy()
    {
        Client.Instance.EarphoneStartRecordCallback -= OnStartRecord;
        Client.Instance.EarphoneStopRecordCallback -= OnStopRecord;
        Client.Instance.EarphonePlayCallback -= OnPlayback;
    }
}
