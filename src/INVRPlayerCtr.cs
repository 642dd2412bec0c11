/*
 * Drives the on-screen controls of a VR video player built on PlayerCtr. It listens to events
 * raised by the Client singleton and turns each one into calls on the left sphere media player,
 * the Android volume and brightness through RunApp, and the visibility of three panels. RefreshUI
 * is where an action state, plus the previous state for the menu, is mapped to which of the play,
 * volume/brightness and slider panels are shown. Volume and brightness are kept as local 0–100
 * counters changed in steps of 7, and the dot rows and number labels are rebuilt from them. Start
 * schedules two timers: seek input is ignored for the first 2 seconds, and the slider hides after
 * 3 seconds unless playback is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Xml.Serialization; 
public class INVRPlayerCtr : PlayerCtr 
{
     
    public GameObject m_PlayPanel;
    public Image m_pPause;
    public Image m_pPlay;
    public CanvasGroup m_playGroup;

    public GameObject m_VolLightPanel;
    public Image   m_pSoundPanel;
    public Image   m_pLightPanel;
    public Image   m_volLightBg;
    public Image   m_volBtn;
    public Image   m_lightBtn;
                                 
    public GameObject m_SliderPanel;
    public Text         m_pCurTime;
    public Text         m_pAllTime;
    public Slider       m_pSliderPlay;
    public CanvasGroup  m_sliderGroup;

    public GameObject m_SoundAddObj;
    public GameObject m_LightAddObj;
 

    /// <summary>
    /// Local copies of the system volume and brightness, clamped to 0..100 by the add/sub handlers;
    /// off Android they start at 0 because Start only reads the real values there.
    /// </summary>
    private int m_nSysSound = 0;
    private int m_nSysLight = 0;
    /// <summary>
    /// True from Start until DelayDo runs 2 seconds later; while it is true FastForward returns at
    /// once, so seek input in that window is dropped.
    /// </summary>
    private bool m_bHideDelayDo;
    /// <summary>
    /// One-shot flag: Update calls RunApp.playReport on the first frame the player reports PLAYING,
    /// then clears it so the call happens once per component lifetime.
    /// </summary>
    private bool m_bFortest = true; 
    private float m_bControl_Y = 0;

     
    /// <summary>
    /// Supplies the current and previous action state, which decides whether HideControl may hide
    /// the slider, whether UpdataPlayTime writes the time, and what the menu shows.
    /// </summary>
    public PlayerInputCtr m_PlayerInputCtr;

     
	 
	void Start ()  
    { 
        AndroidCallback.GetInstance().LightChangeCallback("0");
       //获取此时系统声音值
       EventTriggerListener.Get(m_volBtn.gameObject).onClick = ClickVolBtn;
       EventTriggerListener.Get(m_lightBtn.gameObject).onClick = ClickLightBtn;
       // Only on Android are the system volume and brightness read and drawn; elsewhere the
       // counters stay 0 and the dot rows keep whatever the scene has.
       if (Application.platform==RuntimePlatform.Android)
       {
           int nVal  = (int)RunApp.UnitygetSysVolume();
           m_nSysSound = nVal;

           int nLight = (int)RunApp.UnitygetCurrSysBrightness();
           m_nSysLight = nLight;
           SetSoundPercent(m_nSysSound);
           SetLightPercent(m_nSysLight);
       }
        // The FAST case shows only the slider panel, so the position is visible at launch until
        // HideControl runs 3 seconds later.
        RefreshUI(PlayerInvrActionState.FAST , PlayerInvrActionState.EMPUTY);
        Invoke("HideControl", 3);
        m_bHideDelayDo = true;
        Invoke("DelayDo", 2); 
	}
	
     
    /// <summary>
    /// Each subscription is paired with a removal in OnDisable, so a disabled controller stops
    /// reacting; an event added here must also be removed there, or the singleton keeps calling
    /// into this component.
    /// </summary>
    void OnEnable()  
    {
        Singleton<Client>.Instance.FastEvent += FastForward;
        Singleton<Client>.Instance.MenueEvent += MenueEventFunc;
        Singleton<Client>.Instance.VolAddEvent += SoundAdd;
        Singleton<Client>.Instance.VolSubEvent += SoundSub;
        Singleton<Client>.Instance.LightAddEvent += LightAdd;
        Singleton<Client>.Instance.LightSubEvent += LightSub;
        Singleton<Client>.Instance.PlayEvent += Play;
        Singleton<Client>.Instance.PauseEvent += Pause;
        Singleton<Client>.Instance.ResetEvent += ResetUI;
        Singleton<Client>.Instance.TipsEvent += ShowTips; 
        Singleton<Client>.Instance.EscEvent += SendToAndroid;  
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.FastEvent -= FastForward;
        Singleton<Client>.Instance.MenueEvent -= MenueEventFunc;
        Singleton<Client>.Instance.VolAddEvent -= SoundAdd; 
        Singleton<Client>.Instance.VolSubEvent -= SoundSub;
        Singleton<Client>.Instance.LightAddEvent -= LightAdd;
        Singleton<Client>.Instance.LightSubEvent -= LightSub;
        Singleton<Client>.Instance.PlayEvent -= Play; 
        Singleton<Client>.Instance.PauseEvent -= Pause;
        Singleton<Client>.Instance.ResetEvent -= ResetUI;
        Singleton<Client>.Instance.TipsEvent -= ShowTips; 
        Singleton<Client>.Instance.EscEvent -= SendToAndroid  ; 
    }
    /// <summary>
    /// Hides the three top-level panels without touching their children or the fade alpha of the
    /// groups.
    /// </summary>
    void ResetUI()
    {
        m_PlayPanel.SetActive(false);
        m_VolLightPanel.SetActive(false);
        m_SliderPanel.SetActive(false);

    }
    /// <summary>
    /// lastShow is read only for MENUE. A MENUE call with a previous state other than EMPUTY or
    /// PAUSE changes no panel, and any curShow outside the four cases also leaves the UI as it is.
    /// </summary>
    void RefreshUI(PlayerInvrActionState curShow,  
        PlayerInvrActionState lastShow = PlayerInvrActionState.EMPUTY)
    {
        AndroidCallback.GetInstance().LightChangeCallback("0");
        switch (curShow)
        {
            case PlayerInvrActionState.EMPUTY:
                m_PlayPanel.SetActive(false);
                m_VolLightPanel.SetActive(false);
                m_SliderPanel.SetActive(false);
                break;  
            case PlayerInvrActionState.FAST:
                m_PlayPanel.SetActive(false);
                m_VolLightPanel.SetActive(false);
                m_SliderPanel.SetActive(true);
                break; 
            case PlayerInvrActionState.PAUSE:
                m_PlayPanel.SetActive(true);
                m_pPause.gameObject.SetActive(false);
                m_pPlay.gameObject.SetActive(true);
                m_VolLightPanel.SetActive(false);
                m_SliderPanel.SetActive(true);
                break;   
            // After EMPUTY the menu opens the volume/brightness bar with both level panels closed.
            // After PAUSE it keeps the play panel and slider up but fades them to 0.4 alpha over
            // 0.1 s; VRPause fades them back to 1.
            case PlayerInvrActionState.MENUE:
                switch (lastShow)
                {
                    case PlayerInvrActionState.EMPUTY:
                        m_PlayPanel.SetActive(false);
                        m_VolLightPanel.SetActive(true);
                        m_SliderPanel.SetActive(false);
                        m_pSoundPanel.gameObject.SetActive(false);
                        m_pLightPanel.gameObject.SetActive(false);
                        break;

                    case PlayerInvrActionState.PAUSE:

                        m_PlayPanel.SetActive(true);
                        m_pPause.gameObject.SetActive(false);
                        m_pPlay.gameObject.SetActive(true);
                        m_pSoundPanel.gameObject.SetActive(false);
                        m_pLightPanel.gameObject.SetActive(false);
                        m_SliderPanel.SetActive(true);
                        m_VolLightPanel.SetActive(true);
                        
                        m_playGroup.DOFade(0.4f, 0.1f); 
                        m_sliderGroup.DOFade(0.4f, 0.1f); 
                        break;

                }
                break; 
            default:
                break;
        }
        
    } 

    /// <summary>
    /// Time labels and the slider are refreshed every frame in any player state; the report below
    /// waits until the player exists and is PLAYING.
    /// </summary>
    void Update()
    { 
      UpdataPlayTime();
      if (m_pSpherePlayerCtrl_left == null || m_pSpherePlayerCtrl_left.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
      {
          return;
      }
      if (m_bFortest) {
          RunApp.playReport();
          m_bFortest = false;
      } 
    }
    void DelayDo()
    {
        m_bHideDelayDo = false;
    }
    /// <summary>
    /// CancelInvoke drops any other pending HideControl call. While paused the slider stays
    /// visible, matching the PAUSE view built by RefreshUI.
    /// </summary>
    void HideControl()
    {
        CancelInvoke("HideControl");
        if (m_PlayerInputCtr.m_curActionState == PlayerInvrActionState.PAUSE)
        {
            return;
        } 
        m_SliderPanel.SetActive(false); 
    } 
    public void Pause()
    {
        VRPause(null);
    }
    /// <summary>
    /// Pauses the left player, shows the play panel and slider, then fades both groups back to full
    /// alpha, undoing the 0.4 fade the menu applies.
    /// </summary>
    public override void VRPause(GameObject pSender)
    {
        base.VRPause(pSender);
        m_pSpherePlayerCtrl_left.Pause();
        Debug.Log("Pause");
        RefreshUI(PlayerInvrActionState.PAUSE,PlayerInvrActionState.EMPUTY);

        
        m_playGroup.DOFade(1f, 0.1f); 
        m_sliderGroup.DOFade(1f, 0.1f); 
    }
    /// <summary>
    /// Resumes the left player and hides all three panels through the EMPUTY case.
    /// </summary>
    public override void VRPlay(GameObject pSender)
    {
        base.VRPlay(pSender);
        m_pSpherePlayerCtrl_left.Play(); 
        Debug.Log("Play");
        RefreshUI(PlayerInvrActionState.EMPUTY, PlayerInvrActionState.EMPUTY); 
    }
    public void Play()
    {
        VRPlay(null); 
    }
    public void ClickVolBtn(GameObject pSender)
    {
        m_pSoundPanel.gameObject.SetActive(true);
        m_pLightPanel.gameObject.SetActive(false);
    }
    public void ClickLightBtn(GameObject pSender)
    {
        m_pLightPanel.gameObject.SetActive(true);
        m_pSoundPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Only leaf Graphics are faded: a Graphic with children is not tweened itself, and a child
    /// without a Graphic is skipped together with its subtree. Each leaf tweens its alpha to fValue
    /// over 1.5 s and calls OnOver when done; every caller passes 1, so the panel fades up to
    /// opaque.
    /// </summary>
    void MakeColor(Graphic pObj,float fValue )
    {
        if (pObj.transform.childCount > 0)
        {
            for (int i = 0; i < pObj.transform.childCount; i++)
            {
                Graphic pChild = pObj.gameObject.transform.GetChild(i).gameObject.GetComponent<Graphic>();
                if ( pChild )
                {
                    MakeColor(pChild, fValue);
                } 
            } 
        }
        else
        {
            pObj.color = new Color(pObj.color.r, pObj.color.g, pObj.color.b, pObj.color.a);
            DOTween.ToAlpha(() => pObj.color, x => pObj.color = x, fValue, 1.5f)
                .OnComplete(() => { OnOver(); });
        }
    }
    //Vol level bar  
    void SoundAdd()
    {
        // Steps of 7 match the dot size in SetSoundPercent: from 93, +7 gives 100, which shows 14
        // dots (100 / 7 = 14).
        m_nSysSound += 7;
        if (m_nSysSound > 100)
        {
            m_nSysSound = 100;
        }
        RunApp.UnitysetSystemCurrVolume(m_nSysSound);
        m_pSoundPanel.gameObject.SetActive(true); 
        MakeColor(m_pSoundPanel, 1);
        // Cancelling first restarts the 2-second timer, so SoundPanelHide runs 2 s after the last
        // press rather than the first.
        CancelInvoke("SoundPanelHide");
        Invoke("SoundPanelHide",2);
        SetSoundPercent(m_nSysSound);
    } 
    void SoundPanelHide()
    {
    }
    void OnOver()
    { 
    }
    void SoundSub()
    { 
        m_nSysSound -= 7;
        if (m_nSysSound < 0)
        {
            m_nSysSound = 0;
        }
        RunApp.UnitysetSystemCurrVolume(m_nSysSound);
        m_pSoundPanel.gameObject.SetActive(true);

        MakeColor(m_pSoundPanel, 1);
        CancelInvoke("SoundPanelHide");
        Invoke("SoundPanelHide", 2);
        SetSoundPercent(m_nSysSound);
    }
    void LightAdd()
    { 
        // Same stepping and clamping as the volume handlers, applied to the brightness counter and
        // its panel.
        m_nSysLight += 7;
        if (m_nSysLight > 100)
        {
            m_nSysLight = 100;
        }
        Debug.Log("LightAdd = " + m_nSysLight);
        RunApp.UnitysetBrightness( m_nSysLight);
        m_pLightPanel.gameObject.SetActive(true); 
        MakeColor(m_pLightPanel, 1);
        SetLightPercent(m_nSysLight);

        CancelInvoke("LightPanelHide");
        Invoke("LightPanelHide",2);
    }
    void LightSub()
    { 
        m_nSysLight -= 7;
        if (m_nSysLight < 0)
        {
            m_nSysLight = 0;
        }

        RunApp.UnitysetBrightness(m_nSysLight);
        m_pLightPanel.gameObject.SetActive(true); 
        MakeColor(m_pLightPanel, 1);
        SetLightPercent(m_nSysLight);

        CancelInvoke("LightPanelHide");
        Invoke("LightPanelHide",2);
    }
    void LightPanelHide()
    {
    }
    public void UpdataPlayTime()
    {
        // While fast-forwarding, FastForward writes the labels and slider itself, and this return
        // keeps the per-frame read from overwriting them.
        if (m_PlayerInputCtr.m_curActionState == PlayerInvrActionState.FAST)
        {
            return;
        }
        if (m_pSpherePlayerCtrl_left != null)
        {
            int nPlayTime = m_pSpherePlayerCtrl_left.GetSeekPosition();
            int nAllTime = m_pSpherePlayerCtrl_left.GetDuration();
            m_pAllTime.text = FenmeLixUtility.FormatIntToTimeStr(nAllTime);
            m_pCurTime.text = FenmeLixUtility.FormatIntToTimeStr(nPlayTime);
            // The slider runs 0..100: a position of 30000 out of 120000 gives 25. The zero check
            // keeps a zero duration from being used as a divisor.
            if (nPlayTime != 0 && nAllTime != 0)
            {
                m_pSliderPlay.value = (float)nPlayTime / (float)nAllTime * 100;
            }
            else
            {
                m_pSliderPlay.value = 0;
            }
        }
    }
    /// <summary>
    /// Lights fPer / 7 dots with integer division: 50 lights 7 dots, 6 lights none, 100 lights 14.
    /// All 14 are switched off first so a lower value clears the extra dots. The panel needs
    /// children named Image_dot_1 to Image_dot_14 and Text_sound; if one is missing, .gameObject
    /// throws.
    /// </summary>
    void SetSoundPercent(int fPer )
    {
        int nCount = 7;
        int nNum = fPer / nCount;
        for (int i = 1; i <= 14; i ++)
        {
            GameObject pObj = m_pSoundPanel.gameObject.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pObj.gameObject.SetActive(false);
        }
        Debug.Log("SetSoundPercent = nPer = " + nNum);
        GameObject pSoundPer = m_pSoundPanel.gameObject.transform.FindChild("Text_sound").gameObject;
        pSoundPer.GetComponent<Text>().text=fPer.ToString();
        for (int i = 1; i <= nNum; i++)
        {
            GameObject pObj = m_pSoundPanel.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pObj.SetActive(true);
        }
    }
    /// <summary>
    /// Same dot logic as SetSoundPercent, on the light panel, with its number shown in Text_light.
    /// </summary>
    void SetLightPercent(int fPer)
    {
        int nCount = 7;
        for (int i = 1; i <= 14; i++)
        {
            GameObject pObj = m_pLightPanel.gameObject.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pObj.gameObject.SetActive(false);
        }
        GameObject pLightPer = m_pLightPanel.gameObject.transform.FindChild("Text_light").gameObject;
        pLightPer.GetComponent<Text>().text = fPer.ToString();
        int nNum = fPer / nCount;
        for (int i = 1; i <= nNum; i++)
        {
            GameObject pObj = m_pLightPanel.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            pObj.SetActive(true);
        }
    }
    /// <summary>
    /// Seeks only when the player is PLAYING or PAUSED. The offset is second × 10 000 in the
    /// player's position units: second 0.5 moves 5000 forward or back. The result is clamped to
    /// 0..duration before SeekTo.
    /// </summary>
    void FastForward(bool forwardorback, float second)
    {
        if (m_bHideDelayDo)
        {
            return;
        }
        if (m_pSpherePlayerCtrl_left!=null && m_pSpherePlayerCtrl_left.GetCurrentState()!=MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY)
        {
            if (m_pSpherePlayerCtrl_left.GetCurrentState() ==MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING ||
                m_pSpherePlayerCtrl_left.GetCurrentState()==MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
            {   
                int nAllTime = m_pSpherePlayerCtrl_left.GetDuration();
                int nCurTime = m_pSpherePlayerCtrl_left.GetSeekPosition(); 
                if (forwardorback)
                {
                    nCurTime += (int)(second * 10 * 1000);
                }
                else
                {
                    nCurTime -= (int)(second* 10 * 1000);
                }
                 
                if (nCurTime < 0)
                {
                    nCurTime = 0;
                }
                if (nCurTime > nAllTime)
                {
                    nCurTime = nAllTime;
                }
                m_pSpherePlayerCtrl_left.SeekTo(nCurTime);
                // The labels and slider are written from the seek target here because
                // UpdataPlayTime skips them while the state is FAST.
                m_pAllTime.text = FenmeLixUtility.FormatIntToTimeStr(nAllTime);
                m_pCurTime.text = FenmeLixUtility.FormatIntToTimeStr(nCurTime);
                if (nCurTime != 0 && nAllTime != 0)
                {
                    m_pSliderPlay.value = (float)nCurTime / (float)nAllTime * 100;
                }
                else
                {
                    m_pSliderPlay.value = 0;
                }

                // Redraws the panels for the current input state. The hide timer restarts only
                // while playing, so a paused slider stays up.
                RefreshUI(m_PlayerInputCtr.m_curActionState, PlayerInvrActionState.EMPUTY); 
                if (m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
                {
                    // counted from the last seek
                    CancelInvoke("HideControl");
                    Invoke("HideControl", 3);
                } 
            }
        }
    }  
     
    /// <summary>
    /// The menu's layout depends on the state before it opened, as taken from the input controller.
    /// </summary>
    void MenueEventFunc()
    {   
        RefreshUI(PlayerInvrActionState.MENUE, m_PlayerInputCtr.m_lastActionState);
    } 
}
