/*
 * Drives a VR video player's control panel, which has a play/pause button, a seek slider with time
 * labels and +/- buttons that step the Android system volume and brightness in units of 7 and show
 * a dot meter that fades in and out. Update keeps the play button's sprites in step with the
 * player state and hides the panel once m_Timer passes 3 seconds; most interactions reset that
 * timer. Each frame, if nothing active is selected, focus goes to the first active panel item
 * while the panel is shown, or back to a remembered or first hotspot while it is hidden. OnEnable
 * subscribes to Client input events and OnDisable removes the same handlers. UpdataPlayTime
 * re-invokes itself every second to refresh the time labels and slider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The IUpdateSelectedHandler interface makes the EventSystem call OnUpdateSelected while this
/// component's GameObject is the selected object, which keeps the panel from auto-hiding.
/// </summary>
public class HotSpotPlayerCtr : PlayerCtr, IUpdateSelectedHandler
{
    public GameObject m_BtnPlay;
    public GameObject m_BtnBack;

    public GameObject m_SoundAddObj;
    public GameObject m_SoundSubObj;
    public GameObject m_LightAddObj;
    public GameObject m_LightSubObj;

    public GameObject m_PanelObj;

    //slider
    public Image m_pSoundPanel;
    public Image m_pLightPanel;
    public Text m_pAllTime;
    public Text m_pCurTime;

    public Slider m_pSliderPlay;
    public GameObject m_SliderHightLight;

    public Image m_BtnPlaySelected;

    public Sprite m_PlaySprite;
    public Sprite m_PauseSprite;
    public Sprite m_PlayHighlightSprite;
    public Sprite m_PauseHightlightSprite;

    /// <summary>
    /// Ordered candidates for panel focus: SetFirstSelectGameObject selects the first entry whose
    /// activeSelf is true.
    /// </summary>
    public List<GameObject> m_FirstSelectGameobjectList = new List<GameObject>();
    /// <summary>
    /// Horizontal distance along the head's flattened forward direction at which ShowPlayPanel
    /// places the canvas.
    /// </summary>
    public float m_DistanceFromCamera = 90;

    private GameObject m_pPlayerHead;
    /// <summary>
    /// Seconds since the last interaction. Update hides the panel once this exceeds 3.
    /// </summary>
    private float m_Timer;
    /// <summary>
    /// The selection that was current when focus last moved onto the panel. SetHotSpotSelectable
    /// restores it if it is still active in the hierarchy.
    /// </summary>
    private GameObject m_PreHotspotSelectable;
    /// <summary>
    /// Volume and brightness kept in 0..100 by the button handlers. They are seeded from the system
    /// only on Android and start at 0 elsewhere.
    /// </summary>
    private int m_nSysSound;
    private int m_nSysLight;

    // Use this for initialization
    void Start ()
    {
        EventTriggerListener.Get(m_BtnPlay).onClick = OnPlay;
        EventTriggerListener.Get(m_SoundAddObj).onClick = SoundAdd;
        EventTriggerListener.Get(m_SoundSubObj).onClick = SoundSub;
        EventTriggerListener.Get(m_LightAddObj).onClick = LightAdd;
        EventTriggerListener.Get(m_LightSubObj).onClick = LightSub;
        EventTriggerListener.Get(m_BtnBack).onClick = OnReturn;
        EventTriggerListener.Get(m_pSliderPlay.gameObject).onSelect = OnSliderSelect;
        EventTriggerListener.Get(m_pSliderPlay.gameObject).onDeselect = OnSliderDeselect;

        // Only Android reads the system values and refreshes the dot meters here. On other
        // platforms the meters keep their scene state until a button is pressed.
        if(Application.platform == RuntimePlatform.Android)
        {
            int nsysSound = RunApp.UnitygetSysVolume();
            Debug.Log("getSysVolume = " + nsysSound);
            m_nSysSound = nsysSound;

            int nsysLight = RunApp.UnitygetCurrSysBrightness();
            Debug.Log("getCurrSysBrightness = " + nsysLight);
            m_nSysLight = nsysLight;

            SetSoundPercent(m_nSysSound);
            SetLightPercent(m_nSysLight);
        }
        m_Timer = 0;
        // The head transform is read by ShowPlayPanel to place the canvas in front of the viewer.
        m_pPlayerHead = GameObject.Find("CardboardMain/Head").gameObject;
    }

    void Update()
    {
        // Only PAUSED shows the play icon. Every other state, including stopped or not yet loaded,
        // shows the pause icon.
        if (m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
        {
            m_BtnPlay.GetComponent<Image>().sprite = m_PlaySprite;
            m_BtnPlaySelected.sprite = m_PlayHighlightSprite;
        }
        else
        {
            m_BtnPlay.GetComponent<Image>().sprite = m_PauseSprite;
            m_BtnPlaySelected.sprite = m_PauseHightlightSprite;
        }

        // The check runs before the increment, so the panel hides in the frame after the timer
        // passes 3. After that, HidePlayPanel returns early on every later frame.
        if(m_Timer > 3)
        {
            HidePlayPanel();
        }
        m_Timer += Time.deltaTime;
        CheckSelectable();

        // Joystick movement past a 0.1 dead zone counts as activity and keeps the panel visible.
        if(Math.Abs(Input.GetAxis("Horizontal"))> 0.1f)
        {
            m_Timer = 0;
        }
    }

    void OnEnable()
    {
        ShowPlayPanel();

        AndroidCallback.GetInstance().LightChangeCallback("0");
        // A zero delay starts the self-rescheduling refresh loop on the next invoke pass.
        Invoke("UpdataPlayTime",0);

        // Each subscription here is paired with a removal in OnDisable, so repeated enable and
        // disable cycles do not stack handlers.
        Client.Instance.FastEvent += new Client.LongKeyPress(FastForward);
        Client.Instance.longKeyLeftEvent += LongKeyLeftEvent;
        Client.Instance.longKeyRightEvent += LongKeyRightEvent;
        Client.Instance.EscEvent += SendToAndroid;

        Client.Instance.TipsEvent += ShowTips;
        Client.Instance.EventHandlerJoysitcMenuClick += OnMenuClick;
    }

    void OnDisable()
    {
        Client.Instance.FastEvent -= FastForward;
        Client.Instance.longKeyLeftEvent -= LongKeyLeftEvent;
        Client.Instance.longKeyRightEvent -= LongKeyRightEvent;
        Client.Instance.EscEvent -= SendToAndroid;

        Client.Instance.TipsEvent -= ShowTips;
        Client.Instance.EventHandlerJoysitcMenuClick -= OnMenuClick;
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Must be run with StartCoroutine. It hides the slider highlight, waits 0.2 s of scaled time
    /// and then moves focus onto the panel.
    /// </summary>
    public IEnumerator SetFirstSelectGameObjectEnumerator()
    {
        m_SliderHightLight.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        SetFirstSelectGameObject();
    }

    /// <summary>
    /// Stores the current selection before replacing it, then selects the first candidate with
    /// activeSelf true and turns on its "Image_select" child if that child exists. The loop stops
    /// at the first active candidate even when no EventSystem exists.
    /// </summary>
    private void SetFirstSelectGameObject()
    {
        m_PreHotspotSelectable = EventSystem.current.currentSelectedGameObject;
        for (int i = 0; i < m_FirstSelectGameobjectList.Count; i++)
        {
            if (m_FirstSelectGameobjectList[i].activeSelf)
            {
                if (EventSystem.current != null)
                {
                    EventSystem.current.SetSelectedGameObject(m_FirstSelectGameobjectList[i]);
                    GameObject imageSelct = FenmeLixUtility.FindGameChildObject(m_FirstSelectGameobjectList[i], "Image_select");
                    if (imageSelct != null)
                    {
                        imageSelct.SetActive(true);
                    }
                }

                break;
            }
        }
    }

    /// <summary>
    /// Does nothing when there are no hotspot items or no EventSystem. Otherwise it prefers the
    /// remembered object while it is active in the hierarchy and falls back to hotspot item 0.
    /// </summary>
    public void SetHotSpotSelectable()
    {
        if( FenmeLixHotSpotManager.Instance.m_HotSpotItemList.Count <= 0 )
        {
            return;
        }
        if( null == EventSystem.current )
        {
            return;
        }

        if (null != m_PreHotspotSelectable && m_PreHotspotSelectable.activeInHierarchy)
        {
            EventSystem.current.SetSelectedGameObject(m_PreHotspotSelectable);
        }
        else
        {
            GameObject obj = FenmeLixHotSpotManager.Instance.m_HotSpotItemList[0].gameObject;
            if(null != obj)
            {
                EventSystem.current.SetSelectedGameObject(obj);
            }
        }
        
    }

    /// <summary>
    /// Acts only when the selection is empty or inactive. For example, if nothing is selected while
    /// the panel is shown, SetFirstSelectGameObject stores null as the remembered hotspot, so after
    /// the panel hides focus falls back to hotspot item 0.
    /// </summary>
    private void CheckSelectable()
    {
        if (m_PanelObj.activeInHierarchy)
        {
            if(EventSystem.current != null)
            {
                if (EventSystem.current.currentSelectedGameObject == null || !EventSystem.current.currentSelectedGameObject.activeInHierarchy)
                {
                    SetFirstSelectGameObject();
                }
            }
        }
        else
        {
            if (EventSystem.current != null)
            {
                if(EventSystem.current.currentSelectedGameObject == null || !EventSystem.current.currentSelectedGameObject.activeInHierarchy)
                {
                    SetHotSpotSelectable();
                }
            }
        }
    }

    /// <summary>
    /// Sets the sprites at once instead of waiting for Update to read the new player state on the
    /// next frame.
    /// </summary>
    override public void VRPause(GameObject pSender)
    {
        Debug.Log("VRPause---------");
        base.VRPause(pSender);
        m_pSpherePlayerCtrl_left.Pause();
        m_BtnPlay.GetComponent<Image>().sprite = m_PlaySprite;
        m_BtnPlaySelected.sprite = m_PlayHighlightSprite;
    }

    override public void VRPlay(GameObject pSender)
    {
        Debug.Log("play---------");
        base.VRPlay(pSender);
        m_pSpherePlayerCtrl_left.Play();
        m_BtnPlay.GetComponent<Image>().sprite = m_PauseSprite;
        m_BtnPlaySelected.sprite = m_PauseHightlightSprite;
    }

    /// <summary>
    /// Recurses through children that carry a Graphic and fades only leaf graphics. A parent
    /// graphic is not faded itself, and a child without a Graphic is skipped along with its
    /// descendants. Fading to 0 leaves the objects active.
    /// </summary>
    private void MakeColor(Graphic pObj, float fValue)
    {
        if (pObj.transform.childCount > 0)
        {
            for (int i = 0; i < pObj.transform.childCount; i++)
            {
                Graphic child = pObj.gameObject.transform.GetChild(i).gameObject.GetComponent<Graphic>();

                if (child)
                {
                    MakeColor(child, fValue);
                }
            }
        }
        else
        {
            pObj.color = new Color(pObj.color.r, pObj.color.g, pObj.color.b, pObj.color.a);
            // Tweens alpha to fValue over 1.5 seconds. Each leaf calls OnOver when its tween
            // completes.
            pObj.DOFade(fValue, 1.5f).OnComplete(() =>
            {
                OnOver();
            });
        }
    }


    void OnPlay(GameObject obj)
    {
        // Only PLAYING toggles to pause; any other state starts playback.
        if (m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
            VRPause(obj);
        else
            VRPlay(obj);

        m_Timer = 0;
    }

    void SoundAdd(GameObject obj)
    {
        // Fades out the brightness meter so that only one meter shows at a time.
        LightPanelHide();

        // For example, 98 + 7 = 105 is clamped to 100 before it is sent to the system.
        m_nSysSound +=7;
        if (m_nSysSound > 100)
            m_nSysSound = 100;
        Debug.Log("SoundAdd = " + m_nSysSound);
        RunApp.UnitysetSystemCurrVolume(m_nSysSound);

        Debug.Log("SoundAdd");

        m_pSoundPanel.gameObject.SetActive(true);
        MakeColor(m_pSoundPanel, 1);
        // Cancelling the pending hide before scheduling a new one keeps the meter visible until 2
        // seconds after the last press.
        CancelInvoke("SoundPanelHide");
        Invoke("SoundPanelHide", 2);

        SetSoundPercent(m_nSysSound);
        m_Timer = 0;
    }

    void SoundSub(GameObject obj)
    {
        LightPanelHide();
        // Mirrors SoundAdd. For example, 3 - 7 = -4 is clamped to 0.
        m_nSysSound -= 7;
        if (m_nSysSound < 0)
            m_nSysSound = 0;
        Debug.Log("SoundSub = " + m_nSysSound);
        RunApp.UnitysetSystemCurrVolume(m_nSysSound);
        m_pSoundPanel.gameObject.SetActive(true);
        MakeColor(m_pSoundPanel, 1);
        CancelInvoke("SoundPanelHide");
        Invoke("SoundPanelHide", 2);

        SetSoundPercent(m_nSysSound);
        m_Timer = 0;
    }

    void LightAdd(GameObject obj)
    {
        // The same pattern as the sound handlers, applied to brightness. The sound meter is faded
        // out first.
        SoundPanelHide();
        m_nSysLight += 7;
        if (m_nSysLight > 100)
            m_nSysLight = 100;
        Debug.Log("LightAdd = " + m_nSysLight);


        RunApp.UnitysetBrightness(m_nSysLight);
        m_pLightPanel.gameObject.SetActive(true);
        MakeColor(m_pLightPanel, 1);

        SetLightPercent(m_nSysLight);
        CancelInvoke("LightPanelHide");
        Invoke("LightPanelHide", 2);
        m_Timer = 0;
    }

    void LightSub(GameObject obj)
    {
        SoundPanelHide();
        // For example, 5 - 7 = -2 is clamped to 0 before it is applied.
        m_nSysLight -= 7;
        if (m_nSysLight < 0)
            m_nSysLight = 0;
        Debug.Log("LightSub = " + m_nSysLight);
        RunApp.UnitysetBrightness(m_nSysLight);
        m_pLightPanel.gameObject.SetActive(true);
        MakeColor(m_pLightPanel, 1);
        SetLightPercent(m_nSysLight);
        CancelInvoke("LightPanelHide");
        Invoke("LightPanelHide", 2);
        m_Timer = 0;
    }
    void OnReturn(GameObject obj)
    {
        // The back button takes the same path as the Esc event.
        SendToAndroid();
    }
    void OnSliderSelect(GameObject obj)
    {
        Debug.Log("Enter******************************");
        m_SliderHightLight.SetActive(true);
    }

    /// <summary>
    /// Resets the auto-hide timer so the panel stays up while the slider is being dragged.
    /// </summary>
    public void OnSliderMove()
    {
        m_Timer = 0;
    }
    void OnSliderDeselect(GameObject obj)
    {
        Debug.Log("Exit******************************");
        m_SliderHightLight.SetActive(false);
    }
    void OnOver()
    {

    }

    void SoundPanelHide()
    {
        MakeColor(m_pSoundPanel, 0);
    }

    void LightPanelHide()
    {
        MakeColor(m_pLightPanel, 0);
    }

    /// <summary>
    /// Updates the labels and slider only while PLAYING, using slider value = maxValue *
    /// GetSeekBarValue(). It reschedules itself every time, even when the player is null, so the
    /// loop runs until CancelInvoke stops it.
    /// </summary>
    public void UpdataPlayTime()
    {
        if (m_pSpherePlayerCtrl_left != null)
        {
            int curPos = m_pSpherePlayerCtrl_left.GetSeekPosition();
            int max = m_pSpherePlayerCtrl_left.GetDuration();
            if (this.m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
            {
                m_pAllTime.text = FenmeLixUtility.FormatIntToTimeStr(max);
                m_pCurTime.text = FenmeLixUtility.FormatIntToTimeStr(curPos);

                m_pSliderPlay.value = m_pSliderPlay.maxValue * m_pSpherePlayerCtrl_left.GetSeekBarValue();
            }
        }
        Invoke("UpdataPlayTime", 1f);
    }

    //音乐
    private void SetSoundPercent(int fPer)
    {
        // Dot count is integer division by 7. For example, 50 / 7 gives 7 dots, 100 / 7 gives all
        // 14 dots, and 6 gives none. The button handlers' 0..100 clamp keeps the count within the
        // 14 dots.
        int loadStep = 7; //dot step
        int nPer = fPer / loadStep;

        // All 14 dots are cleared first so that a lower value turns off dots left on by a higher
        // one. The children Image_dot_1 to Image_dot_14 are looked up by name.
        for (int i = 1; i <= 14; i++) //14dot
        {
            GameObject image = m_pSoundPanel.gameObject.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            image.gameObject.SetActive(false);
        }
        Debug.Log("SetSoundPercent = nPer = " + nPer);
        GameObject num = m_pSoundPanel.gameObject.transform.FindChild("Text_sound").gameObject;
        // The label shows the raw 0..100 value, not the dot count.
        num.GetComponent<Text>().text = fPer.ToString();

        for (int i = 1; i <= nPer; i++) //14dot
        {
            GameObject image = m_pSoundPanel.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            image.SetActive(true);
        }
    }

    /// <summary>
    /// Same dot logic as SetSoundPercent, applied to the brightness panel and its Text_light label.
    /// </summary>
    private void SetLightPercent(int fPer)
    {
        int loadStep = 7; //dot step
        int nPer = fPer/loadStep;

        for (int i = 1; i <= 14; i++) //14dot
        {
            GameObject image = m_pLightPanel.gameObject.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            image.gameObject.SetActive(false);
        }

        GameObject num = m_pLightPanel.gameObject.transform.FindChild("Text_light").gameObject;


        num.GetComponent<Text>().text = fPer.ToString();

        for (int i = 1; i <= nPer; i++) //14dot
        {
            GameObject image = m_pLightPanel.transform.FindChild("Image_dot_" + i.ToString()).gameObject;
            image.SetActive(true);
        }
    }

    /// <summary>
    /// Toggles the panel only for the two listed video types and ignores the menu key for all
    /// others. Hiding here bypasses the auto-hide timer.
    /// </summary>
    void OnMenuClick()
    {
        if (FenmeLixVideoManager.Instance.CurVideoType != FenmeLixVideoType.VOD_DD && FenmeLixVideoManager.Instance.CurVideoType != FenmeLixVideoType.VOD_COURSE_DD)
            return;

        if (m_PanelObj.activeInHierarchy)
        {
            m_PanelObj.SetActive(false);
        }
        else
        {
            ShowPlayPanel();
        }
    }

    void FastForward(bool forwardorback, float second)
    {
        // Seeking applies only while the slider has focus. Returning here also skips the timer
        // reset at the end of the method.
        if (EventSystem.current.currentSelectedGameObject != m_pSliderPlay.gameObject)
            return;

        if (m_pSpherePlayerCtrl_left != null)
        {

            if (this.m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING ||
                this.m_pSpherePlayerCtrl_left.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
            {
                int max = m_pSpherePlayerCtrl_left.GetDuration();
                int curPos = m_pSpherePlayerCtrl_left.GetSeekPosition();

                // The offset is second * 10 * 1000 position units. For example, second = 0.5 moves
                // the position by 5000 before clamping to [0, max].
                if (forwardorback)
                    curPos += (int)(second * 10 * 1000);
                else
                    curPos -= (int)(second * 10 * 1000);

                if (curPos < 0)
                    curPos = 0;

                if (curPos > max)
                    curPos = max;

                // For example, curPos 30000 with max 120000 gives 0.25, which is used for both the
                // player and the slider.
                float value = (float)curPos / (float)max;

                m_pAllTime.text = FenmeLixUtility.FormatIntToTimeStr(max);
                m_pCurTime.text = FenmeLixUtility.FormatIntToTimeStr(curPos);

                m_pSpherePlayerCtrl_left.SetSeekBarValue(value);
                m_pSliderPlay.value = value * m_pSliderPlay.maxValue;
                // Restarting the refresh one second later stops the periodic update from
                // overwriting the new position right away.
                CancelInvoke("UpdataPlayTime");
                Invoke("UpdataPlayTime", 1f);
            }

        }

        m_Timer = 0;
    }
    /// <summary>
    /// Both long-press handlers pass their direction flag and duration on to Client.DoFastEvent.
    /// </summary>
    void LongKeyLeftEvent(bool back, float time)
    {
        Client.Instance.DoFastEvent(back,time);
    }
    void LongKeyRightEvent(bool forward, float time)
    {
        Client.Instance.DoFastEvent(forward, time);
    }

    /// <summary>
    /// Returns early when the panel is missing or already shown, so the canvas is repositioned only
    /// when the panel appears.
    /// </summary>
    public override void ShowPlayPanel()
    {
        if (m_PanelObj == null)
            return;

        if (m_PanelObj.activeInHierarchy)
            return;
        m_PanelObj.SetActive(true);
        // Projecting onto the horizontal plane makes looking up or down not tilt the placement.
        // For example, a head at the origin facing (0, 0.5, 1) places the canvas at (0, 0, 90).
        Vector3 headForward = Vector3.ProjectOnPlane(m_pPlayerHead.transform.forward, Vector3.up).normalized;
        Vector3 pos = m_pPlayerHead.transform.position + headForward * m_DistanceFromCamera;
        m_uiCanvas.transform.position = new Vector3(pos.x, 0, pos.z);
        // LookAt points the canvas's +z at the world origin. The extra 180 degrees of yaw turns +z
        // away, so a viewer near the origin sees the canvas's front face.
        m_uiCanvas.transform.LookAt(Vector3.zero);
        m_uiCanvas.transform.localRotation = Quaternion.Euler(m_uiCanvas.transform.localRotation.eulerAngles.x, m_uiCanvas.transform.localRotation.eulerAngles.y + 180, m_uiCanvas.transform.localRotation.eulerAngles.z);
        m_Timer = 0;
    }

    void HidePlayPanel()
    {
        if (m_PanelObj == null)
            return;

        if (!m_PanelObj.activeInHierarchy)
            return;

        m_PanelObj.SetActive(false);
    }

    public void OnUpdateSelected(BaseEventData eventData)
    {
        Debug.Log("Update select gameObject");
        m_Timer = 0;
    }

    /// <summary>
    /// Here seekPosition and the duration are formatted with FromMilliseconds. The fraction
    /// positions both the player and the slider, and the refresh loop restarts after 0.2 s.
    /// </summary>
    public void SetSeekBarValue(int seekPosition)
    {
        int max = m_pSpherePlayerCtrl_left.GetDuration();

        m_pCurTime.text = FenmeLixUtility.FromMilliseconds(seekPosition);
        m_pAllTime.text = FenmeLixUtility.FromMilliseconds(max);
        float value = (float)seekPosition / (float)max;
        m_pSpherePlayerCtrl_left.SetSeekBarValue(value);
        m_pSliderPlay.value = m_pSliderPlay.maxValue * value;
        CancelInvoke("UpdataPlayTime");
        Invoke("UpdataPlayTime", 0.2f);

        // After a seek, the hotspot timing manager is stopped and cleared and the voice score tip
        // is hidden.
        if(FenmeLixHotSpotTimeManager.Instance != null)
        {
            FenmeLixHotSpotTimeManager.Instance.StopHideItem();
            FenmeLixHotSpotTimeManager.Instance.StopSkipItem();
            FenmeLixHotSpotTimeManager.Instance.StopTimer();
            FenmeLixHotSpotTimeManager.Instance.Clear();
        }

        if (VoiceInputController.Instance != null)
        {
            VoiceInputController.Instance.ShowScoreTip(false);
        }
    }
}
