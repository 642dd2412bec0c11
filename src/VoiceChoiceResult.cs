/*
 * Handles the outcome of a voice choice. A recognised choice number triggers the matching hotspot
 * item, while a failure, timeout or error code shows a tip that fades out after three seconds. A
 * record start or button press pauses the video if it is playing and remembers that; a record stop
 * arms a ten-second timeout that Update checks. When an error tip finishes hiding, the video
 * resumes only if this object paused it, and the shared record state returns to Ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VoiceChoiceResult : MonoBehaviour
{
    public GameObject m_BtnVoiceChoiceObj;
    public GameObject m_RecordingDlg;
    public Text m_TipText;

    /// <summary>
    /// Set when this object paused a playing video, so the end of the error tip can resume it;
    /// cleared once used.
    /// </summary>
    private bool m_VideoPlaying;
    private float m_Timer;
    private bool m_IsTimer;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(m_BtnVoiceChoiceObj).onClick = OnPointerDown;
        Client.Instance.EarphoneStartRecordCallback += OnStartRecord;
        Client.Instance.EarphoneStopRecordCallback += OnStopRecord;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: recording stops at 12.0 s, so the timeout fires once on the first frame after
        // 22.0 s, because the flag is then cleared.
        if (m_IsTimer && Time.time - m_Timer > 10.0f)
        {
            SendTimeOut();
            m_IsTimer = false;
        }
    }

    private void OnDestroy()
    {
        Client.Instance.EarphoneStartRecordCallback -= OnStartRecord;
        Client.Instance.EarphoneStopRecordCallback -= OnStopRecord;
    }

    public void SendVoiceChoice(string result)
    {
        Debug.Log("Choice is " + result);
        // Results that arrive while no choices are loaded are ignored.
        if (FenmeLixVoiceDataManager.GetVoiceRecogLength() <= 0)
        {
            return;
        }
        m_IsTimer = false;

        if (m_RecordingDlg != null)
        {
            m_RecordingDlg.SetActive(false);
        }

        FenmeLixUtility.SetButtonInteractable(m_BtnVoiceChoiceObj, true);

        // The failure marker; the hotspot timers resume only when GetPreMsgBubble returns null.
        if (result.Equals("-1"))
        {
            if (m_TipText != null)
            {
                m_TipText.gameObject.SetActive(true);
                m_TipText.text = "识别失败 请重试";
                m_TipText.DOFade(1.0f, 0.5f);

                if (FenmeLixHotSpotAudioManager.GetPreMsgBubble() == null)
                {
                    FenmeLixHotSpotTimeManager.Instance.UnPauseSkipItem();
                    FenmeLixHotSpotTimeManager.Instance.UnPauseHideItem();
                    FenmeLixHotSpotTimeManager.Instance.UnPauseTimer();
                }


                // The video is not resumed here; that waits until the tip has faded, in
                // OnHideErrorMsg.
                StartCoroutine(HideErrorMsg());
            }

            return;
        }

        // The result is a 1-based choice number, possibly with a decimal, e.g. "2.0" becomes index
        // 1; parsing fails on text that is not a number. The chosen item plays on, so the pause is
        // used up.
        m_VideoPlaying = false;
        FenmeLixHotSpotItemBase obj = FenmeLixVoiceDataManager.GetVoiceRecogItem(Convert.ToInt32(float.Parse(result, System.Globalization.CultureInfo.InvariantCulture)) - 1);
        if (obj != null)
        {
            obj.OnPointerDown(obj.gameObject);
        }
    }

    private IEnumerator HideErrorMsg()
    {
        yield return new WaitForSeconds(3.0f);
        if (m_TipText != null)
        {
            // A 0.5 s fade, after which the tip is hidden and the video and record state are
            // released.
            m_TipText.DOFade(0f, 0.5f).OnComplete(OnHideErrorMsg);
        }
    }

    private void OnHideErrorMsg()
    {
        if (m_TipText != null)
        {
            m_TipText.gameObject.SetActive(false);
        }

        // The video resumes only if it was playing when recording began; the next recording
        // records its own state.
        if (m_VideoPlaying)
        {
            FenmeLixHotSpotManager.Instance.UnPausedVideo();
        }
        m_VideoPlaying = false;

        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.Ready;
    }

    public void SendTimeOut()
    {
        SendErrorCode("识别超时 请重新录音");
    }

    public void SendErrorCode(string error)
    {
        Debug.Log(string.Format("Error code is {0}", error));
        // Errors, timeouts included, apply only while the voice state is Choice; in any other
        // state they are ignored.
        if (FenmeLixVoiceDataManager.GetVoiceState() != FenmeLixVoiceDataManager.VoiceState.Choice)
        {
            return;
        }

        m_IsTimer = false;

        FenmeLixUtility.SetButtonInteractable(m_BtnVoiceChoiceObj, true);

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

        if (m_TipText != null)
        {
            m_TipText.gameObject.SetActive(true);
            m_TipText.text = error;
            m_TipText.DOFade(1.0f, 0.5f);
            StartCoroutine(HideErrorMsg());
        }
    }

    public void OnPointerDown(GameObject obj)
    {
        GetVideoPlayingState();
    }

    private void OnStartRecord()
    {
        GetVideoPlayingState();
    }

    private void OnStopRecord()
    {
        if (FenmeLixVoiceDataManager.GetVoiceState() != FenmeLixVoiceDataManager.VoiceState.Choice)
        {
            return;
        }
        // The timeout starts counting only when recording stops in Choice mode.
        m_Timer = Time.time;
        m_IsTimer = true;
    }

    private void GetVideoPlayingState()
    {
        if (FenmeLixVoiceDataManager.GetVoiceState() != FenmeLixVoiceDataManager.VoiceState.Choice)
        {
            return;
        }
        // Only a PLAYING video is paused and flagged; a video that is already paused or stopped
        // stays that way after an error tip.
        if (FenmeLixHotSpotManager.Instance.m_pSphere_play.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
           m_VideoPlaying = true;
           FenmeLixHotSpotManager.Instance.PausedVideoPermanently();
        }
    }
}
