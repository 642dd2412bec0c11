/*
 * Drives the video play screen: it checks the network, picks a panoramic, 3D or Dolby sphere
 * player by content type, loads the URL and wires player callbacks to buffering, end-of-play and
 * hotspot handlers. Start first calls EnableControl, which picks m_pPanelControl, then LoadResult,
 * which shows that panel, so the two must run in that order. When network type is 1 this happens
 * at once; otherwise it waits for the Continue button or a restored-network event. While a video
 * plays, CheckHotSpot re-runs every second and adds or removes hotspot objects by playback time.
 * At the end of play a completion tip fades in and out, then recommendations are fetched and the
 * recommend scene is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class PlayPageLogic : MonoBehaviour
{
    //全景
    public MediaPlayerCtrl m_pSphere_play;

    //3D
    public MediaPlayerCtrl m_pSphere_play_left;
    /// <summary>
    /// Second eye of the 3D sphere; it is never given a URL or callbacks here, only shown and
    /// blacked out together with m_pSphere_play_left.
    /// </summary>
    public GameObject m_pSphere_play_right;

    /// <summary>
    /// Play data copied from GlobleData in Start; most methods read m_pInfo.data.type to choose
    /// players and panels, so they assume it is not null once playing.
    /// </summary>
    public Q_PlayPageInfo m_pInfo;

    public Texture m_pBlackImg;

    /// <summary>
    /// Value 1 is the case that starts playback at once in Start; it is forced to 1 in the Windows
    /// editor and is only measured when the scene is "playScene".
    /// </summary>
    public int m_nNetType; //0:无网络，2：移动网络

    public Image m_uiCanvasTip;

    public Image m_pReturnBtn;

    public Image m_pContinueBtn;

    public Text m_pTipText;

    public Image m_pBack;

    /// <summary>
    /// Control panel chosen by EnableControl from input type and content type; LoadResult shows or
    /// hides it, so EnableControl must have run first.
    /// </summary>
    GameObject m_pPanelControl;

    public INVRPlayerCtr m_invrControl;

    public GameObject m_invrPanel;

    //头控UI
    public PlayControlLogic m_headControl;

    public GameObject m_headPanel;

    //头控UI总Canvas
    public Canvas m_headCanvas;

    //操作板总Canvas
    public Canvas m_INVRCanvas;

    //热点Canvas
    public Canvas m_HotSpotInvrCanvas;

    //新操作版脚本
    public PlayerInputCtr m_inputCtr;

    public ReportVideoPlayDataLogic m_report;

    /// <summary>
    /// Hotspots that currently have an instantiated object in the scene; CheckSpotShow tests
    /// membership here so a spot is created once and destroyed once.
    /// </summary>
    List<D_Hotspot> m_listShowSpot = new List<D_Hotspot>();

    void Start()
    {
        // Both handlers are removed again in OnDestroy.
        Singleton<Client>.Instance.inputchangeEvent += EnableControl;
        Singleton<Client>.Instance.netStateEvent += RefreshNet;

        m_pInfo = GlobleData.GetInstance().m_pInfo == null
            ? null
            : GlobleData.GetInstance().m_pInfo;

        m_pSphere_play.gameObject.SetActive(false);
        m_pSphere_play_left.gameObject.SetActive(false);
        m_pSphere_play_right.SetActive(false);

        // Outside "playScene" m_nNetType keeps whatever value it already had, and no tip is shown.
        if (SceneManager.GetActiveScene().name == "playScene")
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                m_nNetType = 1;
            }
            else
            {
                int nNetType = 0;
                nNetType = RunApp.UnityjudgeNetworkType();
                m_nNetType = nNetType;
            }

            switch (m_nNetType)
            {
                case 0:
                    ShowNetTip(m_nNetType, "没有网络，请返回并连接网络再试。");
                    break;
                case 1:
                    break;
                case 2:
                    ShowNetTip(m_nNetType, "正在使用移动网络~继续观看请点击继续按钮");
                    break;
                default:
                    break;
            }
        }

        EventTriggerListener.Get(m_pReturnBtn.gameObject).onClick = this.ReturnBtn;
        EventTriggerListener.Get(m_pContinueBtn.gameObject).onClick = this.ContinueBtn;

        // Types 0 and 2 leave the players inactive until ContinueBtn or RefreshNet runs;
        // OnBuffer(true) starts the loading animation and the 30-second buffer watchdog before the
        // load.
        if (m_nNetType == 1)
        {
            EnableControl(string.Empty, PlayerData.CurInputType);
            OnBuffer(true);
            LoadResult(m_pInfo);
        }
    }

    void Update()
    {
    }

    private void OnDestroy()
    {
        // Removes the handlers added in Start so the Client singleton stops calling into this
        // destroyed component.
        Singleton<Client>.Instance.inputchangeEvent -= EnableControl;
        Singleton<Client>.Instance.netStateEvent -= RefreshNet;
        // Clears the flag that the VOD_DOLBY branch of LoadResult sets.
        GlobleData.GetInstance().m_bIsDubi = false;
        RunApp.UnitysetBrightness(30);

        if (PlayerHead.Instance != null)
        {
            // Re-enables head control, which OnBuffer(true) may have turned off.
            PlayerHead.Instance.SetHeadControlState(true);
        }
    }

    /// <summary>
    /// With a joystick, DD and course-DD content use the hotspot canvas and other content uses the
    /// INVR panel; any other input type uses the head panel. In both branches the head canvas and
    /// the joystick canvases are switched so that only the chosen set is active.
    /// </summary>
    void EnableControl(string key, InputType inputType)
    {
        if (m_pInfo == null)
        {
            return;
        }

        if (inputType == InputType.Joystick)
        {
            if (m_pInfo.data.type == "VOD_DD" || m_pInfo.data.type == "VOD_COURSE_DD")
            {
                m_pPanelControl = m_HotSpotInvrCanvas.gameObject;
                m_INVRCanvas.gameObject.SetActive(false);
                m_HotSpotInvrCanvas.gameObject.SetActive(true);
            }
            else
            {
                m_pPanelControl = m_invrPanel;
                m_HotSpotInvrCanvas.gameObject.SetActive(false);
                m_INVRCanvas.gameObject.SetActive(true);
                // Resets the new input controller's action state whenever the INVR panel or head
                // panel is chosen; the DD joystick path leaves it as is.
                m_inputCtr.m_curActionState = PlayerInvrActionState.EMPUTY;
            }

            m_headCanvas.gameObject.SetActive(false);
            Singleton<Client>.Instance.DoPlayEvent();
        }
        else
        {
            m_pPanelControl = m_headPanel;
            m_inputCtr.m_curActionState = PlayerInvrActionState.EMPUTY;
            Singleton<Client>.Instance.DoPlayEvent();
            m_INVRCanvas.gameObject.SetActive(false);
            m_HotSpotInvrCanvas.gameObject.SetActive(false);
            m_headCanvas.gameObject.SetActive(true);
            m_headCanvas.GetComponent<PlayControlLogic>().InitUI();
        }
    }

    /// <summary>
    /// When the network comes back this hides the tip as Continue does; a screen that opened without
    /// network, whose players Start left unloaded, then plays as Continue does.
    /// </summary>
    void RefreshNet(bool netstate)
    {
        if (!netstate)
        {
            m_nNetType = 0;
            ShowNetTip(m_nNetType, "没有网络，请返回并连接网络再试。");
        }
        else
        {
            // Neither the mono nor the left 3D sphere is active only when nothing has been loaded
            // yet.
            if (!m_pSphere_play.gameObject.activeSelf && !m_pSphere_play_left.gameObject.activeSelf)
                ContinueBtn(null);
            else
            {
                m_uiCanvasTip.gameObject.SetActive(false);
                m_invrPanel.SetActive(true);
                Singleton<Client>.Instance.DonetTipsShowEvent(false);
            }
        }
    }

    /// <summary>
    /// From "localScene" the target depends on LocalVideoDataManger.ifSelect; a last scene of
    /// "android" is mapped to the channel or start scene by IsCurChannelRight; any other last scene
    /// is loaded again by name.
    /// </summary>
    void ReturnBtn(GameObject pSender)
    {
        if (SceneManager.GetActiveScene().name == "localScene")
        {
            if (LocalVideoDataManger.Instance.ifSelect)
            {
                SceneLoading.GetInstance().ChangeToScene("channelScene", FenmeLixVideoTransitionType.toDark);
            }
            else
            {
                SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
            }
        }
        else if (GlobleData.GetInstance().m_strLastSceneName == "android")
        {
            SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().IsCurChannelRight() ? "channelScene" : "startnew", FenmeLixVideoTransitionType.toDark);
        }
        else
        {
            SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().m_strLastSceneName, FenmeLixVideoTransitionType.toDark);
        }

        m_uiCanvasTip.gameObject.SetActive(false);
        Singleton<Client>.Instance.DonetTipsShowEvent(false);
    }

    /// <summary>
    /// Same steps as the online path of Start, but without OnBuffer(true); pSender is not read, so
    /// RefreshNet can pass null.
    /// </summary>
    void ContinueBtn(GameObject pSender)
    {
        EnableControl(string.Empty, PlayerData.CurInputType);

        LoadResult(m_pInfo);

        m_uiCanvasTip.gameObject.SetActive(false);
        m_invrPanel.SetActive(true);
        Singleton<Client>.Instance.DonetTipsShowEvent(false);
    }

    /// <summary>
    /// Runs every second through Invoke. The seek position is divided by 1000 with integer
    /// division, so 12345 becomes 12 seconds. A spot is created when that value is strictly between
    /// its time and time_end and it is not shown yet. A shown spot is destroyed when the value
    /// passes time_end, or falls below time after a backward seek. On exact boundary values nothing
    /// changes.
    /// </summary>
    void CheckHotSpot()
    {
        int nCurrentSeconds = GetPlay().GetSeekPosition();
        // At position 0 or below no spot is touched, but the next check is still scheduled at the
        // end.
        if (nCurrentSeconds > 0)
        {
            int nSeconds = nCurrentSeconds / 1000;
            for (int i = 0; i < m_pInfo.data.hotspot.Length; i++)
            {
                if (nSeconds > float.Parse(m_pInfo.data.hotspot[i].time))
                {
                    if (!CheckSpotShow(m_pInfo.data.hotspot[i]) &&
                        nSeconds < float.Parse(m_pInfo.data.hotspot[i].time_end))
                    {
                        float fVideoWidth = GetPlay().GetVideoWidth();
                        float fVideoHeight = GetPlay().GetVideoHeight();

                        float fUIViewWidth = 960.0f;
                        // The video width is mapped to 960 UI units and the height keeps the
                        // aspect ratio, so a 3840x1920 video gives a 480-unit view height.
                        float fUIViewHeight = fVideoHeight * fUIViewWidth / fVideoWidth;

                        float x = float.Parse(m_pInfo.data.hotspot[i].posX);
                        float y = float.Parse(m_pInfo.data.hotspot[i].posY);
                        float w = float.Parse(m_pInfo.data.hotspot[i].posW);
                        float h = float.Parse(m_pInfo.data.hotspot[i].posH);

                        // The spot centre becomes angles: its vertical fraction times 180 for
                        // pitch and its horizontal fraction times 360 for yaw. With view height
                        // 480, y 200 and h 80 give (200+40)/480*180 = 90; x 400 and w 160 give
                        // (400+80)/960*360 = 180.
                        float currentX = (y + h * 0.5f) / fUIViewHeight * 180;
                        float currentY = (x + w * 0.5f) / fUIViewWidth * 360;

                        GameObject pGameObject =
                            Instantiate(Resources.Load("HotSpot")) as GameObject;
                        if (pGameObject == null)
                        {
                            Debug.LogError("Instantiate HotSpot Fail!");
                            // Returning here skips the Invoke at the end, so no further hotspot
                            // checks are scheduled.
                            return;
                        }

                        pGameObject.transform.position = Vector3.zero;
                        // The object sits at the origin and is turned so its child faces out along
                        // the computed direction; pitch is negated for the Euler x axis.
                        pGameObject.transform.rotation = Quaternion.Euler(-currentX, currentY, 0);

                        Image pImg =
                            FenmeLixUtility.FindGameChildObject(pGameObject, "Image_hot").GetComponent<Image>();

                        EventTriggerListener.Get(pImg.gameObject).onClick = this.HotSpotClick;

                        //设置Image显示的数据
                        CrossNode oCrossNode = pImg.GetComponent<CrossNode>();
                        VideoItemData videoItemData = new VideoItemData();
                        videoItemData.name = m_pInfo.data.hotspot[i].title;
                        videoItemData.contentId = m_pInfo.data.hotspot[i].id;
                        videoItemData.type = m_pInfo.data.type;
                        oCrossNode.SetVideoItemData(videoItemData);
                        // Carries the target clip's title, id and the current content type, so
                        // HotSpotClick can open it.
                        oCrossNode.DelayResetOldPos(0.5f);

                        // Both the visible rect and the collider use 60 percent of the stored
                        // width and height, so a 100x50 spot shows as 60x30.
                        float fShowW = float.Parse(m_pInfo.data.hotspot[i].posW) * 0.6f;
                        float fShowH = float.Parse(m_pInfo.data.hotspot[i].posH) * 0.6f;

                        //设置显示区域大小
                        pImg.rectTransform.sizeDelta = new Vector2(fShowW, fShowH);

                        //设置碰撞大小
                        BoxCollider boxCollider = pImg.GetComponent<BoxCollider>();
                        boxCollider.size = new Vector3(fShowW, fShowH, 1);

                        // Naming the object with the spot id is what lets the removal branches
                        // find it again with GameObject.Find.
                        pGameObject.name = m_pInfo.data.hotspot[i].id;

                        m_listShowSpot.Add(m_pInfo.data.hotspot[i]);
                        // Turns the image back to face the viewer at the origin.
                        pImg.transform.LookAt(Vector3.zero);
                    }
                    else if (nSeconds > float.Parse(m_pInfo.data.hotspot[i].time_end) &&
                             CheckSpotShow(m_pInfo.data.hotspot[i]))
                    {
                        GameObject hotSpot =
                            GameObject.Find(m_pInfo.data.hotspot[i].id).gameObject;
                        Destroy(hotSpot);
                        m_listShowSpot.Remove(m_pInfo.data.hotspot[i]);
                    }
                }
                else if (nSeconds < float.Parse(m_pInfo.data.hotspot[i].time) &&
                         CheckSpotShow(m_pInfo.data.hotspot[i]))
                {
                    GameObject hotSpot =
                        GameObject.Find(m_pInfo.data.hotspot[i].id).gameObject;
                    Destroy(hotSpot);
                    m_listShowSpot.Remove(m_pInfo.data.hotspot[i]);
                }
            }
        }

        // Reschedules itself; hotspot checking runs for as long as this component exists.
        Invoke("CheckHotSpot", 1.0f);
    }

    bool CheckSpotShow(D_Hotspot hotspot)
    {
        if (m_listShowSpot.Contains(hotspot))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the URL unchanged, so every Load receives playUrl as given.
    /// </summary>
    string ReplaceCDE(string strUrl)
    {
        return strUrl;
    }

    /// <summary>
    /// Activates and loads the player that matches the content type and attaches PlayEnd, OnBuffer
    /// and a first-frame handler. It then gives the result of GetPlay to the head control, the INVR
    /// control, the hotspot control and the reporter, so those all follow the same player.
    /// </summary>
    void LoadResult(Q_PlayPageInfo pData)
    {
        if (pData == null)
        {
            Debug.Log("pData is null2222222222222222222222222");
            return;
        }

        // Panoramic, live and Dolby content start hotspot checking right here, while DD content
        // starts it from OnVideoFirstFrameReady.
        Debug.Log(pData.data.playUrl);
        switch (pData.data.type)
        {
            case "VOD_QJ":
            case "VOD_LIVE":
            {
                m_pSphere_play.gameObject.SetActive(true);
                m_pSphere_play.Load(ReplaceCDE(pData.data.playUrl));
                m_pSphere_play.Play();
                m_pSphere_play.m_ScaleValue = MediaPlayerCtrl.MEDIA_SCALE.SCALE_X_TO_Z;

                m_pSphere_play.OnEnd = this.PlayEnd;
                m_pSphere_play.onBuffer = this.OnBuffer;
                m_pSphere_play.OnVideoFirstFrameReady = this.OnLoadingAnimationStop;
                Invoke("CheckHotSpot", 1.0f);
                break;
            }
            case "VOD_QJ_3D":
            {
                m_pSphere_play_left.gameObject.SetActive(true);
                m_pSphere_play_right.SetActive(true);
                m_pSphere_play_left.Load(ReplaceCDE(pData.data.playUrl));

                m_pSphere_play_left.Play();
                m_pSphere_play_left.OnEnd = this.PlayEnd;
                m_pSphere_play_left.onBuffer = this.OnBuffer;
                m_pSphere_play_left.OnVideoFirstFrameReady = this.OnLoadingAnimationStop;
                break;
            }
            case "VOD_DD":
            case "VOD_COURSE_DD":
            {
                // DD content takes its sphere from the clip the video manager is currently
                // playing; with no current clip, or a VOD_LIVE clip, nothing is loaded.
                if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo != null)
                {
                    switch (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_VideoType)
                    {
                        case FenmeLixVideoType.VOD_QJ:
                        {
                            m_pSphere_play.gameObject.SetActive(true);
                            m_pSphere_play.Load(ReplaceCDE(pData.data.playUrl));

                            m_pSphere_play.Play();
                            m_pSphere_play.m_ScaleValue = MediaPlayerCtrl.MEDIA_SCALE.SCALE_X_TO_Z;
                            // DD content uses OnVideoFirstFrameReady, which also restores the seek
                            // position and starts hotspot checking, rather than
                            // OnLoadingAnimationStop.
                            m_pSphere_play.OnVideoFirstFrameReady = this.OnVideoFirstFrameReady;
                            m_pSphere_play.onBuffer = this.OnBuffer;
                            // PlayEnd is attached only when the clip has an end action, so a clip
                            // without one never reaches the completion tip.
                            if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.IsContainsEndAction())
                            {
                                m_pSphere_play.OnEnd = this.PlayEnd;
                            }
                            break;
                        }
                        case FenmeLixVideoType.VOD_QJ_3D:
                        {
                            m_pSphere_play_left.gameObject.SetActive(true);
                            m_pSphere_play_right.SetActive(true);
                            m_pSphere_play_left.Load(ReplaceCDE(pData.data.playUrl));

                            m_pSphere_play_left.Play();

                            m_pSphere_play_left.OnVideoFirstFrameReady = this.OnVideoFirstFrameReady;
                            m_pSphere_play_left.onBuffer = this.OnBuffer;
                            if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.IsContainsEndAction())
                            {
                                m_pSphere_play_left.OnEnd = this.PlayEnd;
                            }
                            break;
                        }

                        //多多直播本身就是热点播放器，此时获取不到当前播放路径，也就无需特殊操作了
                        case FenmeLixVideoType.VOD_LIVE:
                        {
                            break;
                        }
                    }
                }

                break;
            }
            case "VOD_DOLBY":
            {
                // Dolby mode is turned on through the Java player object before the video is
                // loaded.
                m_pSphere_play.GetJavaObject().Call("SetVideoDolbyType", new object[] {true});
                GlobleData.GetInstance().m_bIsDubi = true;
                m_pSphere_play.gameObject.SetActive(true);
                m_pSphere_play.Load(ReplaceCDE(pData.data.playUrl));

                m_pSphere_play.Play();
                m_pSphere_play.m_ScaleValue = MediaPlayerCtrl.MEDIA_SCALE.SCALE_X_TO_Z;

                m_pSphere_play.OnEnd = this.PlayEnd;
                m_pSphere_play.onBuffer = this.OnBuffer;
                m_pSphere_play.OnVideoFirstFrameReady = this.OnLoadingAnimationStop;
                Invoke("CheckHotSpot", 1.0f);
                break;
            }
        }

        // This reads the type of GlobleData's detail item, not m_pInfo, and hides the panel for
        // live content.
        if (GlobleData.GetInstance().m_pDetailItemData.type != "VOD_LIVE")
        {
            m_pPanelControl.SetActive(true);
        }
        else
        {
            m_pPanelControl.SetActive(false);
        }

        m_headControl.SetMediaPlay(GetPlay());
        m_invrControl.SetMediaPlay(GetPlay());

        HotSpotPlayerCtr pPlayerCtr = m_HotSpotInvrCanvas.GetComponent<HotSpotPlayerCtr>();
        if (pPlayerCtr)
        {
            pPlayerCtr.SetMediaPlay(GetPlay());
        }

        m_report.SetMediaPlay(GetPlay());
    }

    /// <summary>
    /// Must match the choice made in LoadResult, because seek, duration and end handling all go
    /// through this method. A VOD_QJ or VOD_LIVE item still returns the left sphere when the
    /// manager's current clip is 3D. DD types with no current clip, or a live clip, fall back to
    /// the mono sphere. Unlisted types get the left sphere.
    /// </summary>
    MediaPlayerCtrl GetPlay()
    {
        switch (m_pInfo.data.type)
        {
            //3D
            case "VOD_QJ_3D":
            {
                return m_pSphere_play_left;
            }
            //全景
            case "VOD_QJ":
            case "VOD_LIVE":
            {
                if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo != null &&
                    Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_VideoType == FenmeLixVideoType.VOD_QJ_3D)
                {
                    return m_pSphere_play_left;
                }
                else
                {
                    return m_pSphere_play;
                }
            }
            //多多
            case "VOD_DD":
            {
                if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo != null)
                {
                    FenmeLixVideoType videoType = Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_VideoType;
                    switch (videoType)
                    {
                        case FenmeLixVideoType.VOD_QJ:
                        {
                            return m_pSphere_play;
                        }
                        case FenmeLixVideoType.VOD_QJ_3D:
                        {
                            return m_pSphere_play_left;
                        }
                    }
                }
                return m_pSphere_play;
            }
            //训练课程: chosen as for VOD_DD, by the clip that LoadResult loaded
            case "VOD_COURSE_DD":
            {
                goto case "VOD_DD";
            }
            //杜比
            case "VOD_DOLBY":
            {
                return m_pSphere_play;
            }
            //左右
            default:
                return m_pSphere_play_left;
        }
    }

    /// <summary>
    /// Shows the tip canvas, hides the INVR panel and sets the message. The backing image width is
    /// the number of Han characters times 4.5, so 20 characters give 90 units at a fixed height of
    /// 8.6. Input focus is then moved to the tips return button.
    /// </summary>
    void ShowNetTip(int nType, string strTip)
    {
        m_uiCanvasTip.gameObject.SetActive(true);
        m_invrPanel.SetActive(false);
        m_pTipText.text = strTip;
        m_pBack.rectTransform.sizeDelta = new Vector2(FenmeLixUtility.GetHanNumFromString(strTip) * 4.5f, 8.6f);
        if (nType == 0)
        {
            // With no network, only the return button is offered, and it is shifted 13 units along
            // x, once: while the continue button still shows beside it.
            if (m_pContinueBtn.gameObject.activeSelf)
                m_pReturnBtn.transform.position = new Vector3(m_pReturnBtn.transform.position.x + 13,
                    m_pReturnBtn.transform.position.y, m_pReturnBtn.transform.position.z);
            m_pContinueBtn.gameObject.SetActive(false);
            Debug.Log("8888888888" + m_pReturnBtn.transform.position);
        }

        m_inputCtr.SetNode(m_inputCtr.m_tipsReturnBtn);
        EventSystem.current.SetSelectedGameObject(m_inputCtr.m_tipsReturnBtn.gameObject);
    }

    /// <summary>
    /// The seek position and duration are divided by 1000 in integer arithmetic before the
    /// conversion to float, so 65432 ms is reported as 65. Progress is reported except for live and
    /// course-DD items, and the end report is sent except for course-DD. It then makes the clicked
    /// node's data the current detail item and reloads "playScene" to play it.
    /// </summary>
    void HotSpotClick(GameObject pSender)
    {
        if (pSender)
        {
            Debug.Log(pSender.gameObject.name);
        }
        int nCurrentSeconds = GetPlay().GetSeekPosition();
        int nTotalSeconds = GetPlay().GetDuration();
        float pNowTime = nCurrentSeconds / 1000;
        float pTotalTime = nTotalSeconds / 1000;

        //播放上报
        if (GlobleData.GetInstance().m_pDetailItemData.type != "VOD_LIVE" &&
            GlobleData.GetInstance().m_pDetailItemData.type != "VOD_COURSE_DD")
        {
            RunApp.UnitySetVideoProcess(m_pInfo.data.videoId, m_pInfo.data.name, pNowTime, pTotalTime);
        }

        if (GlobleData.GetInstance().m_pDetailItemData.type != "VOD_COURSE_DD")
        {
            RunApp.endReport(m_pInfo.data.videoId, pNowTime);
        }

        CrossNode node = pSender.GetComponent<CrossNode>();
        if (node)
        {
            GlobleData.GetInstance().m_pDetailItemData = node.m_pVideoData;
            SceneLoading.GetInstance().ChangeToScene("playScene", FenmeLixVideoTransitionType.toDark);
        }
    }

    /// <summary>
    /// The played sphere's texture is replaced with the black image; for 3D the left and right
    /// spheres are both blacked.
    /// </summary>
    void PlayEnd()
    {
        MeshRenderer render = GetPlay().gameObject.GetComponent<MeshRenderer>();
        if (render)
        {
            render.material.mainTexture = m_pBlackImg;
        }

        if (m_pInfo.data.type == "VOD_QJ_3D")
        {
            MeshRenderer render_left = m_pSphere_play_left.gameObject.GetComponent<MeshRenderer>();
            if (render_left)
            {
                render_left.material.mainTexture = m_pBlackImg;
            }

            MeshRenderer render_right = m_pSphere_play_right.GetComponent<MeshRenderer>();
            if (render_right)
            {
                render_right.material.mainTexture = m_pBlackImg;
            }
        }
        Debug.Log("PlayEndPlayEndPlayEndPlayEndPlayEnd");

        // Starts the end sequence: the tip fades in 1 s after the end, fade-out starts at 3 s, and
        // AnimationOver runs at about 4.5 s when the fade-out finishes.
        Invoke("ShowTip", 1);

        int nTotalSeconds = GetPlay().GetDuration();
        float pTotalTime = nTotalSeconds / 1000;
        // The hotspot clip data in the manager is reset before reporting.
        Singleton<FenmeLixVideoManager>.Instance.RestHotSpotVideoData();
        //播放上报
        if (GlobleData.GetInstance().m_pDetailItemData.type != "VOD_LIVE" &&
            GlobleData.GetInstance().m_pDetailItemData.type != "VOD_COURSE_DD")
        {
            // The total duration is sent as both the current time and the total, marking the video
            // as watched to the end.
            RunApp.UnitySetVideoProcess(m_pInfo.data.videoId, m_pInfo.data.name, pTotalTime, pTotalTime);
        }
        // This check reads m_pInfo's type, while the progress report above reads the detail item's
        // type.
        if (m_pInfo.data.type != "VOD_COURSE_DD")
        {
            RunApp.endReport(m_pInfo.data.videoId, pTotalTime);
        }
    }

    /// <summary>
    /// True starts the loading animation, turns off head control and hides whichever joystick
    /// canvas belongs to the content type. False undoes these steps and stops and resets the buffer
    /// watchdog.
    /// </summary>
    void OnBuffer(bool buffer)
    {
        if (buffer)
        {
            SceneLoading.GetInstance().PlayLoadAnimation();

            if (PlayerHead.Instance != null)
            {
                PlayerHead.Instance.SetHeadControlState(false);
            }

            if (PlayerData.CurInputType == InputType.Joystick && (m_INVRCanvas.gameObject.activeInHierarchy || m_HotSpotInvrCanvas.gameObject.activeInHierarchy))
            {
                if (m_pInfo.data.type == "VOD_DD" || m_pInfo.data.type == "VOD_COURSE_DD")
                {
                    m_HotSpotInvrCanvas.gameObject.SetActive(false);
                }
                else
                {
                    m_INVRCanvas.gameObject.SetActive(false);
                }
            }
            // m_bStartBuffer keeps repeated buffering events from starting a second BufferTimer
            // chain.
            if (!m_bStartBuffer)
            {
                Invoke("BufferTimer", 0);
                m_bStartBuffer = true;
            }
        }
        else
        {
            SceneLoading.GetInstance().StopLoadAnimation();

            if (PlayerHead.Instance != null)
            {
                PlayerHead.Instance.SetHeadControlState(true);
            }

            // Only the INVR canvas is tested here, so for DD content the hotspot canvas is turned
            // back on whenever the INVR canvas is inactive.
            if (PlayerData.CurInputType == InputType.Joystick && !m_INVRCanvas.gameObject.activeInHierarchy)
            {
                if (m_pInfo.data.type == "VOD_DD" || m_pInfo.data.type == "VOD_COURSE_DD")
                {
                    m_HotSpotInvrCanvas.gameObject.SetActive(true);
                }
                else
                {
                    m_INVRCanvas.gameObject.SetActive(true);
                }
            }
            CancelInvoke("BufferTimer");
            m_bStartBuffer = false;
            m_BufferTimer = 0;
        }
    }

    /// <summary>
    /// Sets the completion text at the fixed loading-canvas path and fades its alpha to 1 over 1.5
    /// s; HideTip is scheduled 2 s later.
    /// </summary>
    void ShowTip()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = "播放完成啦~";
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        DOTween.ToAlpha(() => pTextTip.color, ((x) => { pTextTip.color = x; }), 1f, 1.5f).OnComplete(() => { });

        Invoke("HideTip", 2f);
    }

    void HideTip()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = "播放完成啦~";
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // The fade-out takes 1.5 s and only its completion calls AnimationOver, so the
        // recommendation request waits for the tip to disappear.
        DOTween.ToAlpha(() => pTextTip.color, ((x) => { pTextTip.color = x; }), 0f, 1.5f)
            .OnComplete(() => { AnimationOver(); });
    }

    public void HideSelf()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = string.Empty;
    }

    /// <summary>
    /// For DD and course-DD content, recommendations are requested for the manager's main video id
    /// instead of the branch clip in m_pInfo. Success goes to the recommend scene and failure goes
    /// back the way ReturnBtn would.
    /// </summary>
    void AnimationOver()
    {
        string id = string.Empty;
        if (m_pInfo.data.type == "VOD_DD" || m_pInfo.data.type == "VOD_COURSE_DD")
        {
            id = Singleton<FenmeLixVideoManager>.Instance.MainVideoId.ToString();
            Debug.Log("------主线ID------------->" + id);
            Debug.Log("---------支线ID---------->" + m_pInfo.data.videoId);
        }
        else
        {
            id = m_pInfo.data.videoId;
        }
        JsonDataManager.GetInstance().GetRecommednPageData(id,
            RecommendPageDataManger.RecommendLimit, JsonDataType.RecommendPage,
            new Action<Recommend_PageData>(RecommendJSonCallBack), RecommendErrorJSonCallBack);
    }

    void RecommendJSonCallBack(Recommend_PageData pinfo)
    {
        // Stores the data where the recommend scene's manager can read it before switching scenes.
        RecommendPageDataManger.Instance.m_data = pinfo;
        FenmeLixUtility.LogInfomation("Recommend_PageData.status =" + pinfo.status);
        SceneLoading.GetInstance().ChangeToScene("RecommendScene", FenmeLixVideoTransitionType.toDark);
    }

    /// <summary>
    /// Uses the same destination rules as the non-local branches of ReturnBtn.
    /// </summary>
    void RecommendErrorJSonCallBack()
    {
        if (GlobleData.GetInstance().m_strLastSceneName == "android")
        {
            SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().IsCurChannelRight() ? "channelScene" : "startnew", FenmeLixVideoTransitionType.toDark);
        }
        else
        {
            SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().m_strLastSceneName, FenmeLixVideoTransitionType.toDark);
        }
    }

    /// <summary>
    /// Used only for DD content: it ends buffering, restores any saved progress through Skip and
    /// starts the one-second hotspot checks.
    /// </summary>
    void OnVideoFirstFrameReady()
    {
        OnBuffer(false);
        StartCoroutine(Skip());

        Invoke("CheckHotSpot", 1.0f);
    }

    void OnLoadingAnimationStop()
    {
        OnBuffer(false);
    }

    /// <summary>
    /// Waits 0.2 s after the first frame; when the manager's current action is back, the saved
    /// playing progress is set on the seek bar of the active input type. Head control and Duoduo
    /// use the head control, and a joystick uses the hotspot control if it exists.
    /// </summary>
    IEnumerator Skip()
    {
        yield return new WaitForSeconds(0.2f);
        if(Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo != null &&
           Singleton<FenmeLixVideoManager>.Instance.CurrentPlayAction == FenmeLixVideoActionType.back)
        {
            FenmeLixUtility.LogInfomation(string.Format("Video first frame ready, start seek to {0}.", (int)Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_PlayingProgress));
            switch (PlayerData.CurInputType)
            {
                case InputType.HeadCtrl:
                case InputType.Duoduo:
                    m_headControl.SetSeekBarValue((int)Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_PlayingProgress);
                    
                    break;
                case InputType.Joystick:
                    HotSpotPlayerCtr playerCtr = m_HotSpotInvrCanvas.GetComponent<HotSpotPlayerCtr>();
                    if (playerCtr)
                    {
                        playerCtr.SetSeekBarValue((int)Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_PlayingProgress);
                    }
                    
                    break;
                default:
                    // Any other input type throws inside the coroutine, which ends it.
                    throw new ArgumentOutOfRangeException();
            }
        }
        
    }

    /// <summary>
    /// Seconds of continuous buffering before the no-network tip is shown.
    /// </summary>
    const int BufferTimeLimit = 30;
    float m_BufferTimer = 0f;
    bool m_bStartBuffer = false;

    /// <summary>
    /// Runs once a second while buffering: the first call sets the count to 1, so the call that
    /// reaches 30 runs about 29 s after buffering began. The tip shows only on that exact count;
    /// later counts keep rising without showing it again until OnBuffer(false) cancels the chain
    /// and resets the count.
    /// </summary>
    void BufferTimer()
    {
        m_BufferTimer += 1f;

        if (Math.Abs(m_BufferTimer - BufferTimeLimit) < 0.5f)
        {
            // Passes the current network type, so the return button is only moved and the continue
            // button only hidden when that type is 0.
            ShowNetTip(m_nNetType, "没有网络，请返回并连接网络再试。");

            SceneLoading.GetInstance().StopLoadAnimation();

            if (PlayerHead.Instance != null)
            {
                PlayerHead.Instance.SetHeadControlState(true);
            }
        }

        Invoke("BufferTimer", 1.0f);
    }
}
