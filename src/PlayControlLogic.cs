/*
 * Drives the in-headset video control panel: it wires clickable images to play/pause, volume,
 * brightness, 2D/3D, return and seek handlers, and keeps the time labels and progress slider in
 * step with m_pSpherePlayerCtrl_left. An Invoke loop that reschedules itself starts in OnEnable
 * and refreshes the time once a second. Seeks cancel and restart that loop so only one chain runs.
 * Volume and brightness move in steps of 7 on a 0-100 scale, are passed to RunApp, and are drawn
 * as up to 14 dots on panels that fade out 2 seconds after the last press. The panel is placed in
 * front of the viewer when the head pitches into the 20-60 degree band, and hides after 5 seconds
 * of playback outside it or when PlayerHead raises GazeNoMoveEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class PlayControlLogic : PlayerCtr
{
    /// <summary>
    /// Shown while the video is paused; Start wires its click to VRPlay, so this image acts as the
    /// resume button.
    /// </summary>
    public Image m_pPause;
    /// <summary>
    /// Fill image driven by PauseTimer; Image clamps fillAmount to 0-1.
    /// </summary>
    public Image m_pPauseTimer;
    /// <summary>
    /// Shown while playing; its click is wired to VRPause, the mirror of m_pPause.
    /// </summary>
    public Image m_pPlay;
    public Image m_pLightAdd;
    public Image m_pLightSub;
    public Image m_pSoundSub;
    public Image m_pSoundAdd;
    public Image m_pBtn2D;
    public Image m_pBtn3D;
    public Image m_pBtnReturn;
    public Image m_pSoundPanel;
    public Image m_pLightPanel;
    public Text m_pCurTime;
    public Text m_pAllTime;
    public Slider m_pSliderPlay;


    int m_nSysSound; //系统音量（0-100）
    int m_nSysLight; //系统光感（0-100）
    bool m_bHideDelayDo = false;
    float m_bControl_Y;

    public GameObject playPanel;  //整个播放面板

    private GameObject m_pPlayerHead;
    /// <summary>
    /// Counts seconds of playback with the head outside the 20-60 degree pitch band; OnGazeMove and
    /// ShowPlayPanel reset it to 0.
    /// </summary>
    float m_Timer = 0;  //用于控制5秒后隐藏播放面板
    public float m_DistanceFromCamera = 90f;  //播放面板距离

    /// <summary>
    /// Gates RunApp.playReport so Update calls it once, on the first frame the player is PLAYING.
    /// </summary>
    bool m_bFortest = true;

    void Start()
    {
        EventTriggerListener.Get(m_pPause.gameObject).onClick = VRPlay;
        EventTriggerListener.Get(m_pPlay.gameObject).onClick = VRPause;
        EventTriggerListener.Get(m_pLightAdd.gameObject).onClick = LightAdd;
        EventTriggerListener.Get(m_pLightSub.gameObject).onClick = LightSub;
        EventTriggerListener.Get(m_pSoundSub.gameObject).onClick = SoundSub;
        EventTriggerListener.Get(m_pSoundAdd.gameObject).onClick = SoundAdd;
        EventTriggerListener.Get(m_pBtn2D.gameObject).onClick = Make2D;
        EventTriggerListener.Get(m_pBtn3D.gameObject).onClick = Make3D;
        EventTriggerListener.Get(m_pBtnReturn.gameObject).onClick = ReturnBtn;
        EventTriggerListener.Get(m_pSliderPlay.gameObject).onClick = ProgressCall;

        PlayerHead.Instance.GazeNoMoveEvent.AddListener(OnGazeNoMove);  //播放面板
        PlayerHead.Instance.GazeMoveEvent.AddListener(OnGazeMove);

        m_pPlayerHead = GameObject.Find("CardboardMain/Head").gameObject;


        // Starts in the playing look: the resume image is hidden, so only m_pPlay shows until a
        // pause.
        m_pPause.gameObject.SetActive(false);

        m_pSoundPanel.gameObject.SetActive(false);
        m_pLightPanel.gameObject.SetActive(false);


        // Only on Android are the starting volume and brightness read back; elsewhere both fields
        // stay 0 and the dot panels are not drawn here.
        if (Application.platform == RuntimePlatform.Android)
        {
          int nSys = RunApp.UnitygetSysVolume();
          Debug.Log("getSysVolume = " + nSys.ToString());
          m_nSysSound = nSys;

          int nSys2 = RunApp.UnitygetCurrSysBrightness();
          Debug.Log("getCurrSysBrightness = " + nSys2.ToString());
          m_nSysLight = nSys2;

          SetSoundPercent(m_nSysSound);
          SetLightPercent(m_nSysLight);
        }

        m_bHideDelayDo = true;
    }

    void OnDestroy()
    {

        // Each listener is removed here to match the AddListener calls in Start, so PlayerHead
        // keeps no callbacks to this destroyed object.
        if (PlayerHead.Instance.GazeNoMoveEvent != null)
        {
            PlayerHead.Instance.GazeNoMoveEvent.RemoveListener(OnGazeNoMove);
        }
        if (PlayerHead.Instance.GazeMoveEvent != null)
        {
            PlayerHead.Instance.GazeMoveEvent.RemoveListener(OnGazeMove);
        }

    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so the Client events reach this object only
        // while it is enabled.
        Singleton<Client>.Instance.EscEvent += SendToAndroid;
        Singleton<Client>.Instance.TipsEvent += ShowTips;
        StartCoroutine(InitMediaData());
        // A delay of 0 starts the refresh loop on the next Invoke tick; UpdataPlayTime then
        // reschedules itself every second.
        Invoke("UpdataPlayTime", 0f);
    }

    void OnDisable()
    {

        Singleton<Client>.Instance.EscEvent -= SendToAndroid;
        Singleton<Client>.Instance.TipsEvent -= ShowTips;
        CancelInvoke("UpdataPlayTime");
    }

    public void InitUI()
    {
    }

    void ResetLigit()
    {
        AndroidCallback.GetInstance().LightChangeCallback("0");
    }

    void Update()
    {
        // Nothing below runs unless a player exists and is PLAYING, so the hide timer is frozen
        // while paused.
        if ((m_pSpherePlayerCtrl_left == null)
          || (m_pSpherePlayerCtrl_left.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING))
        {
            return;
        }

        if(m_bFortest)
        {
            RunApp.playReport();
            m_bFortest = false;
        }

        //设置播放控件(在线) 
        if (!RingContainsGazePoint(m_pPlayerHead.transform, 20, 60))
        {
            m_Timer += Time.deltaTime;
        }

        // Uses more than 5 seconds, so the panel disappears on the first frame after the fifth
        // second of playback outside the band.
        if (playPanel.gameObject.activeInHierarchy && m_Timer > 5)
        {
            playPanel.SetActive(false);
        }
    }


    void DelayDo()
    {
        m_bHideDelayDo = false;
    }

    public override void VRPause(GameObject pSender)
    {
        base.VRPause(pSender);
        m_pSpherePlayerCtrl_left.Pause();
        Debug.Log("Play");
        m_pPause.gameObject.SetActive(true);
        m_pPlay.gameObject.SetActive(false);


    }

    public override void VRPlay(GameObject pSender)
    {
        base.VRPlay(pSender);
        m_pSpherePlayerCtrl_left.Play();
        Debug.Log("Puase");
        m_pPause.gameObject.SetActive(false);
        m_pPlay.gameObject.SetActive(true);



    }


    /// <summary>
    /// Fades only leaf Graphics: a Graphic with children recurses into each child that has a
    /// Graphic component and does not tween itself. Children without one are skipped with their
    /// whole subtree. Each leaf's alpha tweens to fValue over 1.5 seconds with DOTween.
    /// </summary>
    void MakeColor(Graphic pObj, float fValue)
    {
        if (pObj.transform.childCount > 0)
        {
            for (int i = 0; i < pObj.transform.childCount; i++)
            {
                Graphic pChildObj = pObj.gameObject.transform.GetChild(i).gameObject.GetComponent<Graphic>();
                if (pChildObj)
                {
                    MakeColor(pChildObj, fValue);
                }
            }

        }
        else
        {

            pObj.color = new Color(pObj.color.r, pObj.color.g, pObj.color.b, pObj.color.a);
            DOTween.ToAlpha(() => pObj.color, x => pObj.color = x, fValue, 1.5f)
              .OnComplete(() => OnOver());
        }
    }

    void SoundAdd(GameObject pSender)
    {
        // One press is 7 units: from 95, adding gives 102, which is clamped to 100.
        m_nSysSound += 7;
        if (m_nSysSound > 100)
        {
            m_nSysSound = 100;
        }
        Debug.Log("SoundAdd = " + m_nSysSound.ToString());
        RunApp.UnitysetSystemCurrVolume(m_nSysSound);

        Debug.Log("SoundAdd");
        // The panel is activated and faded to opaque, then the pending hide is cancelled and
        // rescheduled, so repeated presses keep it visible until 2 seconds after the last one.
        m_pSoundPanel.gameObject.SetActive(true);
        MakeColor(m_pSoundPanel, 1f);
        CancelInvoke("SoundPanelHide");
        Invoke("SoundPanelHide", 2f);

        SetSoundPercent(m_nSysSound);

    }

    void SoundPanelHide()
    {
        // Fades to alpha 0 but leaves the panel active, so the next press only needs to fade it
        // back in.
        MakeColor(m_pSoundPanel, 0f);
    }

    void OnOver()
    {
    }

    void SoundSub(GameObject pSender)
    {

        // From 5, subtracting gives -2, which is clamped to 0.
        m_nSysSound -= 7;
        if (m_nSysSound < 0)
        {
            m_nSysSound = 0;
        }
        Debug.Log("SoundSub = " + m_nSysSound.ToString());
        RunApp.UnitysetSystemCurrVolume(m_nSysSound);

        m_pSoundPanel.gameObject.SetActive(true);
        MakeColor(m_pSoundPanel, 1f);
        CancelInvoke("SoundPanelHide");
        Invoke("SoundPanelHide", 2f);

        SetSoundPercent(m_nSysSound);

    }

    void LightAdd(GameObject pSender)
    {

        // Same 7-unit step and 0-100 clamp as volume, passed to RunApp.UnitysetBrightness.
        m_nSysLight += 7;
        if (m_nSysLight > 100)
        {
            m_nSysLight = 100;
        }
        Debug.Log("LightAdd = " + m_nSysLight.ToString());
        RunApp.UnitysetBrightness(m_nSysLight);

        m_pLightPanel.gameObject.SetActive(true);
        MakeColor(m_pLightPanel, 1f);
        SetLightPercent(m_nSysLight);
        CancelInvoke("LightPanelHide");
        Invoke("LightPanelHide", 2f);


    }

    void LightSub(GameObject pSender)
    {

        m_nSysLight -= 7;
        if (m_nSysLight < 0)
        {
            m_nSysLight = 0;
        }
        Debug.Log("LightSub = " + m_nSysLight.ToString());
        RunApp.UnitysetBrightness(m_nSysLight);

        m_pLightPanel.gameObject.SetActive(true);
        MakeColor(m_pLightPanel, 1f);
        SetLightPercent(m_nSysLight);
        CancelInvoke("LightPanelHide");
        Invoke("LightPanelHide", 2f);
    }

    void LightPanelHide()
    {
        MakeColor(m_pLightPanel, 0f);
    }

    void Make2D(GameObject pSender)
    {
        Debug.Log("Make2D");

    }

    void Make3D(GameObject pSender)
    {
        Debug.Log("Make3D");


    }




    /// <summary>
    /// Reads position and duration every call but writes the labels and slider only while PLAYING.
    /// The final Invoke keeps the loop alive in every state until OnDisable cancels it.
    /// </summary>
    public void UpdataPlayTime()
    {
        if (m_pSpherePlayerCtrl_left != null)
        {
            int nSeek = m_pSpherePlayerCtrl_left.GetSeekPosition(); //当前时间
            int nAllSeek = m_pSpherePlayerCtrl_left.GetDuration();  //总时间

            //播放器暂停,file错误会返回-1
            if (m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
            {
                m_pCurTime.text = FenmeLixUtility.FromMilliseconds(nSeek);
                m_pAllTime.text = FenmeLixUtility.FromMilliseconds(nAllSeek);
                // GetSeekBarValue is scaled by the slider's maxValue, so a value of 0.5 on a
                // slider with maxValue 100 sets 50.
                m_pSliderPlay.value = m_pSpherePlayerCtrl_left.GetSeekBarValue() * m_pSliderPlay.maxValue;
            }
        }

        Invoke("UpdataPlayTime", 1f);
    }

    /// <summary>
    /// Requires children named Image_dot_1 to Image_dot_14 and Text_sound under the sound panel.
    /// Integer division by 7 picks the dot count: 50 gives 7 dots, 98 and 100 give 14, 6 gives
    /// none.
    /// </summary>
    void SetSoundPercent(int fPer)
    {
        int nPerstep = 7;
        int nPer = fPer / nPerstep;

        // All 14 dots are hidden first so a lower value does not leave extra dots lit from a
        // previous call.
        for (int i = 1; i <= 14; i++)
        {
            var pImg = m_pSoundPanel.gameObject.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pImg.gameObject.SetActive(false);
        }

        Debug.Log("SetSoundPercent = nPer = " + nPer.ToString());

        var pSoundTxtObj = m_pSoundPanel.gameObject.transform.FindChild("Text_sound").gameObject;
        pSoundTxtObj.GetComponent<Text>().text = fPer.ToString();

        for (int i = 1; i <= nPer; i++)
        {
            var pImg = m_pSoundPanel.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pImg.SetActive(true);
        }

        Debug.Log("SetSoundPercentSetSoundPercentSetSoundPercentSetSoundPercentSetSoundPercent = " + fPer.ToString());
    }


    /// <summary>
    /// Same scheme as SetSoundPercent on the light panel, whose label child is Text_light.
    /// </summary>
    void SetLightPercent(int fPer)
    {
        int nPerstep = 7;
        int nPer = fPer / nPerstep;

        for (int i = 1; i <= 14; i++)
        {
            var pImg = m_pLightPanel.gameObject.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pImg.gameObject.SetActive(false);
        }

        var pLightTxtObj = m_pLightPanel.gameObject.transform.FindChild("Text_light").gameObject;
        pLightTxtObj.GetComponent<Text>().text = fPer.ToString();



        for (int i = 1; i <= nPer; i++)
        {
            var pImg = m_pLightPanel.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pImg.SetActive(true);
        }
        Debug.Log("SetLightPercentSetLightPercentSetLightPercentSetLightPercent = " + fPer.ToString());
    }


    void ReturnBtn(GameObject pSender)
    {
        SendToAndroid();
    }
    /// <summary>
    /// Maps the gaze hit point to a 0-1 fraction along the slider. If the slider's pivot is at its
    /// horizontal center, a 400-wide rect hit at local x -100 gives (-100 + 200) / 400 = 0.25.
    /// </summary>
    void ProgressCall(GameObject pSender)
    {
        Vector3 pos = CenterCross.Instance.hitPosition;
        RectTransform rectTransform = m_pSliderPlay.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            Vector3 localPos = rectTransform.InverseTransformPoint(pos);
            var currentSliderX = localPos.x + rectTransform.rect.size.x / 2;
            currentSliderX /= rectTransform.rect.size.x;
            m_pSpherePlayerCtrl_left.SetSeekBarValue(currentSliderX);
            m_pSliderPlay.value = currentSliderX * m_pSliderPlay.maxValue;

            // Cancel first so the restarted refresh does not run alongside the existing one-second
            // chain.
            CancelInvoke("UpdataPlayTime");
            Invoke("UpdataPlayTime", 0.2f);

            //清理时间进度及当前播放热点
            if (FenmeLixHotSpotTimeManager.Instance != null)
            {
                FenmeLixHotSpotTimeManager.Instance.StopHideItem();
                FenmeLixHotSpotTimeManager.Instance.StopSkipItem();
                FenmeLixHotSpotTimeManager.Instance.StopTimer();
                FenmeLixHotSpotTimeManager.Instance.Clear();
            }

            //清理文字提示
            if (VoiceInputController.Instance != null)
                VoiceInputController.Instance.ShowScoreTip(false);
        }
    }

    /// <summary>
    /// Takes a position in milliseconds: 30000 in a 120000 ms video gives 0.25, which is sent to
    /// the player and scaled onto the slider.
    /// </summary>
    public void SetSeekBarValue(int seekPosition)
    {
        int nAllSeek = m_pSpherePlayerCtrl_left.GetDuration();

        m_pCurTime.text = FenmeLixUtility.FromMilliseconds(seekPosition);
        m_pAllTime.text = FenmeLixUtility.FromMilliseconds(nAllSeek);

        float currentSliderX = seekPosition / (float)nAllSeek;
        m_pSpherePlayerCtrl_left.SetSeekBarValue(currentSliderX);
        m_pSliderPlay.value = m_pSliderPlay.maxValue * currentSliderX;

        CancelInvoke("UpdataPlayTime");
        Invoke("UpdataPlayTime", 0.2f);


        if (FenmeLixHotSpotTimeManager.Instance != null)
        {
            FenmeLixHotSpotTimeManager.Instance.StopHideItem();
            FenmeLixHotSpotTimeManager.Instance.StopSkipItem();
            FenmeLixHotSpotTimeManager.Instance.StopTimer();
            FenmeLixHotSpotTimeManager.Instance.Clear();
        }

        //清理文字提示
        if (VoiceInputController.Instance != null)
            VoiceInputController.Instance.ShowScoreTip(false);
    }

    /// <summary>
    /// localEulerAngles.x runs 0-360 and grows as the head pitches down in Unity, so the band holds
    /// only a downward tilt between 20 and 60 degrees; looking up gives values near 360, which fall
    /// outside.
    /// </summary>
    public bool RingContainsGazePoint(Transform trans, float minAngle, float maxAngle)
    {
        // angle between (minAngle,maxAngle)达到视角要求
        return trans.localEulerAngles.x > minAngle && trans.localEulerAngles.x < maxAngle;
    }

#region Call Back
    /// <summary>
    /// Hides the panel whenever PlayerHead raises GazeNoMoveEvent, whatever the head angle.
    /// </summary>
    public void OnGazeNoMove()
    {
        if (playPanel != null)
        {
            playPanel.gameObject.SetActive(false);
        }
    }

    public void OnGazeMove()
    {
        if (RingContainsGazePoint(m_pPlayerHead.transform, 20, 60))
        {
            // The panel is moved only when it was hidden, so it does not jump while the viewer is
            // already using it.
            if (!playPanel.gameObject.activeInHierarchy)
            {
                playPanel.gameObject.SetActive(true);
                // The forward vector is flattened to the horizontal plane so the panel sits at the
                // horizon in the viewing direction, m_DistanceFromCamera units away, with height
                // forced to 0.
                Vector3 dir = Vector3.ProjectOnPlane(m_pPlayerHead.transform.forward, Vector3.up).normalized;
                var newpos = m_pPlayerHead.transform.position + dir * m_DistanceFromCamera;
                m_uiCanvas.transform.position = new Vector3(newpos.x, 0f, newpos.z);
                // LookAt points the canvas's forward axis at the world origin; the added 180
                // degrees of yaw turns it to point away from the origin.
                m_uiCanvas.transform.LookAt(Vector3.zero);
                m_uiCanvas.transform.localRotation = Quaternion.Euler(m_uiCanvas.transform.localRotation.eulerAngles.x, m_uiCanvas.transform.localRotation.eulerAngles.y + 180, m_uiCanvas.transform.localRotation.eulerAngles.z);
            }
            m_Timer = 0;
        }
    }
    #endregion

    public override void PauseTimer(float time)
    {
        m_pPauseTimer.fillAmount = time;
    }

     public override void ResetPauseTimer()
    {
        m_pPauseTimer.fillAmount = 0;
    }


    /// <summary>
    /// Same placement as OnGazeMove without the angle check, so callers can open the panel from any
    /// head pose; the hide timer is reset either way.
    /// </summary>
    public override void ShowPlayPanel() {
    if (!playPanel.gameObject.activeInHierarchy)
    {
      playPanel.gameObject.SetActive(true);
      Vector3 dir = Vector3.ProjectOnPlane(m_pPlayerHead.transform.forward, Vector3.up).normalized;
      var newpos = m_pPlayerHead.transform.position + dir * m_DistanceFromCamera;
      m_uiCanvas.transform.position = new Vector3(newpos.x, 0f, newpos.z);
      m_uiCanvas.transform.LookAt(Vector3.zero);
      m_uiCanvas.transform.localRotation = Quaternion.Euler(m_uiCanvas.transform.localRotation.eulerAngles.x, m_uiCanvas.transform.localRotation.eulerAngles.y + 180, m_uiCanvas.transform.localRotation.eulerAngles.z);
    }
    m_Timer = 0;
  }


  /// <summary>
  /// Fills the time labels and slider at once, then waits 0.2 seconds before choosing the icon.
  /// PAUSED shows the resume image; any other state shows m_pPlay.
  /// </summary>
  IEnumerator InitMediaData()
  {
    if(m_pSpherePlayerCtrl_left != null)
      {
      int nSeek = m_pSpherePlayerCtrl_left.GetSeekPosition();//当前时间 
      int nAllSeek = m_pSpherePlayerCtrl_left.GetDuration();
      m_pAllTime.text = FenmeLixUtility.FromMilliseconds(nAllSeek);
      m_pCurTime.text = FenmeLixUtility.FromMilliseconds(nSeek);
      m_pSliderPlay.value = m_pSpherePlayerCtrl_left.GetSeekBarValue()*m_pSliderPlay.maxValue; 

      if (m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
            {
        yield return new WaitForSeconds(0.2f);
        m_pPause.gameObject.SetActive(true);
                m_pPlay.gameObject.SetActive(false);

            }

        else
        {
        yield return new WaitForSeconds(0.2f);
        m_pPause.gameObject.SetActive(false);
                m_pPlay.gameObject.SetActive(true);


            }

        }


  }
}
