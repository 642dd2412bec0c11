/*
 * Drives timed interactive hotspots over a playing panoramic video and moves between video
 * segments. Update reads the active player and turns its millisecond seek position into whole
 * seconds. Once per new second, CheckHotSpotAction walks every action of FenmeLixVideoManager's
 * current segment and shows, counts down or removes hotspots, pauses, skips, or loads the next or
 * previous segment. Hotspots are spawned by coroutines from ObjectsPool, falling back to
 * Instantiate, placed on the sphere by latitude and longitude, and given a radar marker on the
 * minimap; VOD_QJ_3D segments also get a right-eye copy. Whether a hotspot is spawned or despawned
 * depends on state kept on the hotspot data objects themselves, such as m_IsShowInScene, m_Object,
 * m_RadarObject and the right-eye fields. Start subscribes to the client's play and pause
 * callbacks, and OnDestroy unsubscribes, stops coroutines, unloads the video and resets the voice
 * and audio managers.
 */
#define DEBUG
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Scene component holding the prefabs, players and canvases that the hotspot routines use; Awake
/// publishes the latest instance through the static Instance field.
/// </summary>
public class FenmeLixHotSpotManager : MonoBehaviour
{
    /// <summary>
    /// Hit areas turn to face this object, and LocalToWorldRect uses it to turn a hotspot's width,
    /// height and radius into world sizes.
    /// </summary>
    public GameObject m_360Sphere;
    /// <summary>
    /// Mono prefabs, one per hotspot type, chosen by InstantiateHotSpot; each is taken from
    /// ObjectsPool first and instantiated only when the pool returns null.
    /// </summary>
    public GameObject m_TextObj;
    public GameObject m_ImageObj;
    public GameObject m_AudioObj;
    public GameObject m_VideoObj;
    public GameObject m_ButtonObj;
    /// <summary>
    /// Root voice dialog prefab; dialog bubbles use m_BubbleBObj when the hotspot data has m_IsMine
    /// set, and m_BubbleAObj otherwise.
    /// </summary>
    public GameObject m_VoiceDlgObj;
    public GameObject m_BubbleAObj;
    public GameObject m_BubbleBObj;
    /// <summary>
    /// Minimap marker spawned for each shown mono or left-eye hotspot and for each root dialog,
    /// parented under m_MinimapObj.
    /// </summary>
    public GameObject m_RadarObj;

    /// <summary>
    /// Right-eye prefabs, used only by InstantiateRightHotSpot for VOD_QJ_3D segments; the button
    /// type has no right-eye prefab.
    /// </summary>
    public GameObject m_3dTextObj;
    public GameObject m_3dImageObj;
    public GameObject m_3dAudioObj;
    public GameObject m_3dVideoObj;
    public GameObject m_3dBubbleAObj;
    public GameObject m_3dBubbleBObj;
    public GameObject m_Voice3dDlgObj;

    /// <summary>
    /// Player for every non-3D segment type; its sphere is also the surface on which both eyes'
    /// hotspot positions are computed.
    /// </summary>
    public MediaPlayerCtrl m_pSphere_play;
    /// <summary>
    /// Player whose state and seek position are read when the segment is VOD_QJ_3D.
    /// </summary>
    public MediaPlayerCtrl m_pSphere_play_left;
    public GameObject m_pSphere_play_right;

    /// <summary>
    /// Pause and resume always go through playerCtr; ddPlayCtr is used only to show the play panel
    /// when the current input type is Joystick.
    /// </summary>
    public PlayerCtr playerCtr;
    public PlayerCtr ddPlayCtr;

    /// <summary>
    /// Parent of all radar markers; Update sets it active each frame from m_btnHuChi.Show().
    /// </summary>
    public GameObject m_MinimapObj;
    /// <summary>
    /// Spawned hotspots go under these canvases: mono segments use m_ParentTrans, while 3D segments
    /// put left-eye objects under m_ParentLeftTrans and right-eye objects under m_ParentRightTrans.
    /// </summary>
    public Canvas m_ParentTrans;
    public Canvas m_ParentLeftTrans;
    public Canvas m_ParentRightTrans;

    /// <summary>
    /// Gate for CheckHotSpotAction; PlayNextVideo and PlayBackVideo clear it before changing scene
    /// so no further actions run on this instance, and nothing in this class sets it back to true.
    /// </summary>
    public bool m_CheckIsHotSpot = true;

    /// <summary>
    /// Items registered by AddHotSpotItemList, with no duplicates and with bubbles of non-root
    /// dialogs left out; the list is handed to m_btnHuChi every frame.
    /// </summary>
    public List<FenmeLixHotSpotItemBase> m_HotSpotItemList = new List<FenmeLixHotSpotItemBase>();
    /// <summary>
    /// Checked each frame against m_HotSpotItemList; its Show() result decides whether the minimap
    /// is visible.
    /// </summary>
    public HuChi m_btnHuChi = new HuChi();

    public static FenmeLixHotSpotManager Instance;
    /// <summary>
    /// Every Debug.Log in this class, and the missing-skip-target error, run only when isShowDebug
    /// is set; the other LogError calls always run.
    /// </summary>
    [SerializeField]
    private bool isShowDebug;

    void Awake()
    {
        // Set in Awake so other components can already reach this manager during their own Start.
        Instance = this;
    }

    void Start()
    {

        // These subscriptions are matched by removals in OnDestroy, so each instance is subscribed
        // exactly for its lifetime.
        Client.Instance.VideoPlayCallback += OnVideoPlay;
        Client.Instance.VideoPauseCallback += OnVideoPause;
    }

    private void OnDalyCheck()
    {
    }

    /// <summary>
    /// Last whole second seen while playing; starting at -1 lets the first playing frame pass the
    /// one-second test, though CheckHotSpotAction still ignores second 0.
    /// </summary>
    int m_PreTime = -1;
    void Update()
    {
        // GetMediaplayerState reports NOT_READY when there is no current segment, so nothing below
        // is dispatched until one is set.
        switch (GetMediaplayerState())
        {
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING:
                // Converts milliseconds to whole seconds, rounded down: a seek position of 12,345
                // ms gives 12.
                int seekPosition = Mathf.FloorToInt(0.001f * (GetMediaplayer().GetSeekPosition()));
                // Dispatches only when the second has advanced by at least one, for example from
                // 12 to 13 but not from 13 to 13; after a backward seek the difference is negative
                // and nothing runs that frame.
                if (seekPosition - m_PreTime >= 1)
                    CheckHotSpotAction(seekPosition);
                // Stored on every playing frame, so after a backward seek the baseline drops at
                // once and dispatch resumes when play passes the next second.
                m_PreTime = seekPosition;
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.READY:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.END:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.BUFFER:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED:
                break;
            // Any state outside the listed ones throws and ends this frame's Update before the
            // minimap check.
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Runs every frame in every player state, unlike the action dispatch above.
        m_btnHuChi.Cheak(m_HotSpotItemList);
        m_MinimapObj.SetActive(m_btnHuChi.Show());
    }

    /// <summary>
    /// Called from Update with whole seconds; each call evaluates all actions of the current
    /// segment against that second again.
    /// </summary>
    public void CheckHotSpotAction(int seekPosition)
    {
        if (!m_CheckIsHotSpot)
        {
            return;
        }

        // Second 0 is never dispatched: a seek position of 999 ms rounds down to 0 and returns
        // here.
        if (seekPosition <= 0)
        {
            return;
        }
        int nSecond = seekPosition;
        if (isShowDebug)
        {
            Debug.Log(String.Format("Video play time is {0}", nSecond));
        }
        // Actions come from the segment that FenmeLixVideoManager is currently playing; with none
        // there is nothing to do.
        FenmeLixVideoSegmentData playPageInfo = FenmeLixVideoManager.Instance.CurrentPlayVideo;
        if (playPageInfo == null)
        {
            return;
        }
        IList<FenmeLixVideoActionData> listActionData = playPageInfo.m_ListVideoAction;

        // Every action whose time has been reached is dispatched again on every tick, not once;
        // the handlers rely on hotspot flags, the one-second pause window and m_IsPlay so their
        // effects are not repeated.
        for (int i = 0; i < listActionData.Count; i++)
        {
            // Each action receives the raw millisecond seek position, whether its time has been
            // reached or not.
            listActionData[i].m_SeekPosition = GetMediaplayer().GetSeekPosition();
            if (nSecond >= listActionData[i].m_ActionTime)
            {
                switch (listActionData[i].m_ActionType)
                {
                    // A play action shows its hotspots only while their window is open and removes
                    // them once it closes; VOD_QJ_3D segments use the stereo routine.
                    case FenmeLixVideoActionType.play:
                        // Instantiate object, 实例化object
                        switch (playPageInfo.m_VideoType)
                        {
                            case FenmeLixVideoType.VOD_QJ_3D:
                                ShowOrHide3DHotSpot(nSecond, listActionData[i]);
                                break;
                            default:
                                ShowOrHideHotSpot(nSecond, listActionData[i]);
                                break;
                        }
                        break;
                    case FenmeLixVideoActionType.next:
                        PlayNextVideo(playPageInfo, listActionData[i]);
                        break;
                    // The pause fires only within one second of the action time: with an action
                    // time of 20, second 20 pauses (difference 0) but second 21 does not
                    // (difference 1), so each pass over a pause point pauses once.
                    case FenmeLixVideoActionType.pause_play:
                        // 兼容时间未对齐
                        if (Mathf.Abs(nSecond - listActionData[i].m_ActionTime) < 1)
                        {
                            // A negative m_PausedTime means the video stays paused until resumed;
                            // otherwise FenmeLixHotSpotTimeManager times the pause.
                            if (listActionData[i].m_PausedTime < 0)
                            {
                                PausedVideoPermanently(listActionData[i]);
                                if (isShowDebug)
                                {
                                    Debug.Log(String.Format("Video Paused Forever, Paused Start time is {0}", listActionData[i].m_ActionTime));
                                }
                            }
                            else
                            {
                                PausedVideo(listActionData[i]);
                                if (isShowDebug)
                                {
                                    Debug.Log(String.Format("Paused time is {0}, Paused for a long time is {1} seconds", listActionData[i].m_ActionTime, listActionData[i].m_PausedTime));
                                }
                            }
                        }
                        // The pause action's hotspots are shown or hidden on every tick, whether
                        // or not the pause fired on this one.
                        switch (playPageInfo.m_VideoType)
                        {
                            case FenmeLixVideoType.VOD_QJ_3D:
                                ShowOrHide3DHotSpot(nSecond, listActionData[i]);
                                break;
                            default:
                                ShowOrHideHotSpot(nSecond, listActionData[i]);
                                break;
                        }
                        break;
                    case FenmeLixVideoActionType.back:
                        PlayBackVideo();
                        break;
                    // Hotspots are shown before the skip runs: StartCoroutine executes
                    // InstantiateHotSpot up to its first yield, and non-dialog types have none, so
                    // the skip target's m_Object is already set when SkipOtherVideo reads it.
                    case FenmeLixVideoActionType.skip:
                        switch (playPageInfo.m_VideoType)
                        {
                            case FenmeLixVideoType.VOD_QJ_3D:
                                ShowOrHide3DHotSpot(nSecond, listActionData[i]);
                                break;
                            default:
                                ShowOrHideHotSpot(nSecond, listActionData[i]);
                                break;
                        }
                        SkipOtherVideo(listActionData[i]);
                        break;
                    case FenmeLixVideoActionType.end:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Actions not yet reached still go through show/hide, so hotspots left from a
                // later playhead are removed, for example after seeking back to before the action
                // time.
                switch (playPageInfo.m_VideoType)
                {
                    case FenmeLixVideoType.VOD_QJ_3D:
                        ShowOrHide3DHotSpot(nSecond, listActionData[i]);
                        break;
                    default:
                        ShowOrHideHotSpot(nSecond, listActionData[i]);
                        break;
                }
                // Clearing m_IsPlay means that a skip action reached again later pauses again
                // instead of letting play pass straight through.
                listActionData[i].m_IsPlay = false;
            }
        }
    }

    /// <summary>
    /// Handles each hotspot's life on mono segments: it is spawned while the second lies within
    /// [action time, action time + duration], counts down on its radar in the last five seconds,
    /// and is despawned once the second leaves that window.
    /// </summary>
    void ShowOrHideHotSpot(int nSecond, FenmeLixVideoActionData actionInfo)
    {
        IList<FenmeLixVideoHotSpotData> hotSpotList = actionInfo.m_ListHotSpot;

        for (int i = 0; i < hotSpotList.Count; i++)
        {
            if (hotSpotList[i].m_IsShowInScene)
            {
                // A shown hotspot missing its object or its radar is passed over; it stays flagged
                // as shown and is neither counted down nor despawned here.
                if (hotSpotList[i].m_Object == null || hotSpotList[i].m_RadarObject == null)
                {
                    if (isShowDebug)
                    {
                        Debug.Log("HotSpot or radar object is null.");
                    }
                    continue;
                }

                // Seconds left before the hotspot closes: an action time of 30, a duration of 10
                // and second 36 give 4; before the action time the value exceeds the duration.
                float countDown = actionInfo.m_ActionTime + hotSpotList[i].m_DurationTime - nSecond;
                FenmeLixHotSpotItemBase item = hotSpotList[i].m_Object.GetComponentInChildren<FenmeLixHotSpotItemBase>();
                FenmeLixHotSpotRadar radar = hotSpotList[i].m_RadarObject.GetComponent<FenmeLixHotSpotRadar>();
                if (item != null && radar != null)
                {
                    // The countdown text appears only for the last five seconds, from 5 down to 0.
                    if (countDown <= 5 && countDown >= 0)
                    {
                        // With exactly 5 seconds left (second 35 in the example above) the item is
                        // handed to FenmeLixHotSpotTimeManager; ticks are a second apart, so this
                        // normally happens once per pass.
                        if (Convert.ToInt32(countDown) == 5)
                        {
                            FenmeLixHotSpotTimeManager.Instance.Add(item);
                        }
                        // The number is formatted with the current culture, so a fractional
                        // countdown shows the local decimal separator.
                        radar.SetTimer(Convert.ToString(countDown, CultureInfo.CurrentCulture), false);
                    }
                    else
                    {
                        // Outside the last five seconds the radar text is cleared.
                        radar.SetTimer(string.Empty, false);
                    }
                }

                // Hide HotSpot.
                if (countDown < 0 || countDown > hotSpotList[i].m_DurationTime)
                {
                    // Runs after the window ends (countDown below 0) or when the playhead is back
                    // before the action time: a start of 30, a duration of 10 and second 25 give
                    // 15, which is above 10.
                    ObjectsPool.Despawn(hotSpotList[i].m_Object);
                    ObjectsPool.Despawn(hotSpotList[i].m_RadarObject);
                    if (hotSpotList[i].m_HotSpotAreaObject != null)
                    {
                        // The hit area was made with new GameObject rather than taken from the
                        // pool, so it is destroyed rather than despawned.
                        Destroy(hotSpotList[i].m_HotSpotAreaObject);
                    }
                    // Clearing the references and the flag lets the hotspot be spawned again if
                    // the playhead comes back into its window.
                    hotSpotList[i].m_Object = null;
                    hotSpotList[i].m_RadarObject = null;
                    hotSpotList[i].m_HotSpotAreaObject = null;
                    hotSpotList[i].m_IsShowInScene = false;
                }
            }
            // Instantiate hot spots object.
            else
            {
                // The window includes both ends; if spawning fails the flag stays false, and the
                // next tick tries again.
                if (nSecond <= actionInfo.m_ActionTime + hotSpotList[i].m_DurationTime &&
                    nSecond >= actionInfo.m_ActionTime)
                {
                    StartCoroutine(InstantiateHotSpot(actionInfo, hotSpotList[i]));
                }
            }
        }
    }

    /// <summary>
    /// Builds one mono or left-eye hotspot: it picks the prefab by type, places and rotates it on
    /// the sphere, adds a pointer hit area and a collider sized to the hotspot's shape, starts the
    /// item's Init and spawns its radar. Dialog types leave early by their own path.
    /// </summary>
    IEnumerator InstantiateHotSpot(FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpot)
    {
        GameObject hotSpotObj = null;
        // Sphere point for the hotspot's latitude and longitude, always taken on m_pSphere_play,
        // for 3D segments as well.
        Vector3 hotSpotPosition = FenmeLixUtility.LatLonToWorldPosition(hotSpot.m_Transform.latitude, hotSpot.m_Transform.longitude, m_pSphere_play.gameObject);
        switch (hotSpot.m_HotSpotType)
        {
            case FenmeLixHotSpotType.text:
                hotSpotObj = ObjectsPool.Spawn(m_TextObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_TextObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.audio:
                hotSpotObj = ObjectsPool.Spawn(m_AudioObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_AudioObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.video:
                hotSpotObj = ObjectsPool.Spawn(m_VideoObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_VideoObj, hotSpotPosition, Quaternion.identity) as GameObject;
                // A video hotspot with speech recognition also opens the play panel on the
                // controller that matches the current input type.
                if (hotSpot.m_IsSpeechRecognition)
                {
                    if (PlayerData.CurInputType == InputType.Joystick)
                    {
                        ddPlayCtr.ShowPlayPanel();
                    }
                    else
                    {
                        playerCtr.ShowPlayPanel();
                    }
                }
                break;
            case FenmeLixHotSpotType.image:
                hotSpotObj = ObjectsPool.Spawn(m_ImageObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_ImageObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.button:
                hotSpotObj = ObjectsPool.Spawn(m_ButtonObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_ButtonObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.dialog:
                // A root dialog first spawns the voice dialog, shifted 75 in x and 82.5 in y from
                // the sphere point, and then its bubble; a non-root dialog spawns only a bubble,
                // placed into an existing dialog.
                if (hotSpot.m_IsRootDialog)
                {
                    hotSpotPosition = new Vector3(hotSpotPosition.x + 75, hotSpotPosition.y + 82.5f, hotSpotPosition.z);
                    hotSpotObj = ObjectsPool.Spawn(m_VoiceDlgObj, hotSpotPosition, Quaternion.identity) ??
                                 Instantiate(m_VoiceDlgObj, hotSpotPosition, Quaternion.identity) as GameObject;
                    SetRootBubbleTransfrom(hotSpotObj, actionInfo, hotSpot, hotSpotPosition);
                    // Waits one frame, so the bubble is created on the frame after its root
                    // dialog.
                    yield return 0;
                }
                // Both dialog paths end here, so dialog objects skip the placement, collider and
                // radar steps below.
                InstantiateBubbleObj(actionInfo, hotSpot);
                yield break;
        }
        // Reached with null for an unmatched type, or when neither the pool nor Instantiate
        // returned an object.
        if (hotSpotObj == null)
        {
            yield break;
        }

        //Set parent
        hotSpotObj.transform.SetParent(FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType == FenmeLixVideoType.VOD_QJ_3D ? m_ParentLeftTrans.transform : m_ParentTrans.transform);
        // Canvas children draw in hierarchy order, so as the first sibling the new hotspot draws
        // behind those already there.
        hotSpotObj.transform.SetAsFirstSibling();

        // Rotate hot spot object.
        FenmeLixHotSpotItemBase hotSpotItem = hotSpotObj.GetComponentInChildren<FenmeLixHotSpotItemBase>();
        // Logs and stops without recording anything on the hotspot data.
        if (hotSpotItem == null)
        {
            Debug.LogError("FenmeLixHotSpotItem Script Is NULL!");
            yield break;
        }

        // The root's position as seen from the item child, scaled by the root's local scale, is
        // added to the sphere point, shifting the root by the item's offset from it.
        Vector3 relativePosition = hotSpotItem.transform.InverseTransformPoint(hotSpotObj.transform.position);
        hotSpotObj.transform.position = new Vector3(hotSpotObj.transform.localScale.x * relativePosition.x, hotSpotObj.transform.localScale.y * relativePosition.y, hotSpotObj.transform.localScale.z * relativePosition.z) + hotSpotPosition;
        // Horizontal angle between the sphere point and the same point with x moved to the root's
        // new x; it is added to the longitude turn below.
        float offsetLon = Vector3.Angle(hotSpotPosition, new Vector3(hotSpotObj.transform.position.x, hotSpotPosition.y, hotSpotPosition.z));
        // Both turns pivot on the item's position, first about X by the negated latitude and then
        // about Y by the longitude plus offsetLon; swapping them changes the result, because
        // rotations do not commute.
        hotSpotObj.transform.RotateAround(hotSpotItem.transform.position, Vector3.right, -hotSpot.m_Transform.latitude);
        hotSpotObj.transform.RotateAround(hotSpotItem.transform.position, Vector3.up, hotSpot.m_Transform.longitude + offsetLon);

        // Hot spot area is used to receive pointer event.
        hotSpot.m_HotSpotAreaObject = new GameObject("HotSpot");
        // The hit area sits at the sphere point and looks at the sphere; the 90-degree turn about
        // its own X axis then makes its local Y axis point where its forward axis pointed.
        hotSpot.m_HotSpotAreaObject.transform.position = hotSpotPosition;
        hotSpot.m_HotSpotAreaObject.transform.LookAt(m_360Sphere.transform);
        hotSpot.m_HotSpotAreaObject.transform.Rotate(Vector3.right, 90);
        FenmeLixHotSpotMesh hotSpotMesh = hotSpot.m_HotSpotAreaObject.AddComponent<FenmeLixHotSpotMesh>();

        // A positive radius gives a circle; zero or less gives a square built from width and
        // height.
        FenmeLixHotSpotShapeType shapeType = GetHotSpotShapeType(hotSpot.m_Transform);
        Vector2 hotSpotSize;
        switch (shapeType)
        {
            case FenmeLixHotSpotShapeType.Square:
                // Width and height are converted to world units against m_360Sphere; the box
                // collider takes them as x and y, with z set to 0 by the Vector2-to-Vector3
                // conversion.
                hotSpotSize = new Vector2(hotSpot.m_Transform.width, hotSpot.m_Transform.height);
                hotSpotSize = FenmeLixUtility.LocalToWorldRect(hotSpotSize, m_360Sphere);
                BoxCollider boxCollider = hotSpotItem.gameObject.AddComponent<BoxCollider>();
                boxCollider.size = hotSpotSize;

                // If the rectangle frame child is found, it is shown and sized to the same world
                // width and height.
                GameObject ImageFlowRectangle = FenmeLixUtility.FindGameChildObject(hotSpotObj, "Image_Flow_Rectangle");
                if (ImageFlowRectangle)
                {
                    ImageFlowRectangle.SetActive(true);
                    ImageFlowRectangle.GetComponent<RectTransform>().sizeDelta = new Vector2(hotSpotSize.x, hotSpotSize.y);
                }

                break;
            case FenmeLixHotSpotShapeType.Circle:
                // The radius is converted like a size; the collider uses it as its radius and the
                // circle frame gets twice that, so a converted radius of 40 gives an 80 by 80
                // frame.
                hotSpotSize = new Vector2(hotSpot.m_Transform.radius, hotSpot.m_Transform.radius);
                hotSpotSize = FenmeLixUtility.LocalToWorldRect(hotSpotSize, m_360Sphere);
                SphereCollider sphereCollider = hotSpotItem.gameObject.AddComponent<SphereCollider>();
                sphereCollider.radius = hotSpotSize.x;

                GameObject ImageFlowCircle = FenmeLixUtility.FindGameChildObject(hotSpotObj, "Image_Flow_Circle");
                if (ImageFlowCircle)
                {
                    ImageFlowCircle.SetActive(true);
                    ImageFlowCircle.GetComponent<RectTransform>().sizeDelta = new Vector2(hotSpotSize.x * 2, hotSpotSize.x * 2);
                }

                break;
        }

        // These are set only after placement succeeds, so ShowOrHideHotSpot treats the hotspot as
        // shown from the next tick.
        hotSpot.m_IsShowInScene = true;
        hotSpot.m_Object = hotSpotObj;

        // In 3D, InstantiateRightHotSpot is started first and does not yield before setting
        // m_LayerRightObject, so for non-dialog types the right-eye item is already there to link.
        if (hotSpot.m_LayerRightObject != null)
        {
            HotSpot3dItemBase rightItem = hotSpot.m_LayerRightObject.GetComponentInChildren<HotSpot3dItemBase>();
            hotSpotItem.m_RightHotSpot = rightItem;
        }

        // Init runs as its own coroutine; the item is registered right away, without waiting for
        // Init to finish.
        StartCoroutine(hotSpotItem.Init(actionInfo, hotSpot));
        AddHotSpotItemList(hotSpotItem, hotSpot);

        // 雷达图
        hotSpot.m_RadarObject = ObjectsPool.Spawn(m_RadarObj, Vector3.zero, Quaternion.identity);
        // The radar has no Instantiate fallback; if the pool returns none, the hotspot stays shown
        // without a marker.
        if (hotSpot.m_RadarObject == null)
        {
            yield break;
        }

        hotSpot.m_RadarObject.transform.SetParent(m_MinimapObj.transform);
        hotSpot.m_RadarObject.transform.SetAsFirstSibling();

        // Rotation alone carries the direction on the minimap: Y is the longitude minus 90 and Z
        // is the latitude, so longitude 90 and latitude 10 give (0, 0, 10) at the minimap centre.
        hotSpot.m_RadarObject.transform.localEulerAngles = new Vector3(0, hotSpot.m_Transform.longitude - 90, hotSpot.m_Transform.latitude);
        hotSpot.m_RadarObject.transform.localPosition = Vector3.zero;

        FenmeLixHotSpotRadar radarScript = hotSpot.m_RadarObject.GetComponent<FenmeLixHotSpotRadar>();
        if (radarScript != null)
        {
            // Radar Init gets the same action and hotspot data as the hotspot item.
            StartCoroutine(radarScript.Init(actionInfo, hotSpot));
        }
    }

    /// <summary>
    /// Set the root bubble transfrom. <see cref="FenmeLixHotSpotManager.InstantiateHotSpot(FenmeLixVideoActionData, FenmeLixVideoHotSpotData)"/>
    /// </summary>
    void SetRootBubbleTransfrom(GameObject hotSpotObj, FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpot, Vector3 hotSpotPosition)
    {
        if (hotSpotObj == null)
        {
            return;
        }
        // pos is the unshifted sphere point; hotSpotPosition arrives with the 75 and 82.5 shift,
        // and the angles below measure that shift.
        Vector3 pos = FenmeLixUtility.LatLonToWorldPosition(hotSpot.m_Transform.latitude, hotSpot.m_Transform.longitude, m_pSphere_play.gameObject);
        // 3D segments put the dialog on the left canvas and set its layer to layer_left; other
        // segments use the mono canvas.
        hotSpotObj.transform.SetParent(FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType == FenmeLixVideoType.VOD_QJ_3D ? m_ParentLeftTrans.transform : m_ParentTrans.transform);
        if (FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType == FenmeLixVideoType.VOD_QJ_3D)
        {
            FenmeLixUtility.SetGameObjectLayer(hotSpotObj, "layer_left");
        }

        hotSpotObj.transform.SetAsFirstSibling();

        // Vertical and horizontal angles the shift makes at the origin; half of the vertical one
        // is added to the latitude tilt and all of the horizontal one to the longitude turn, both
        // pivoting on pos.
        float latitudeAngle = Vector3.Angle(pos, new Vector3(pos.x, hotSpotPosition.y, pos.z));
        float longtitudeAngle = Vector3.Angle(pos, new Vector3(hotSpotPosition.x, pos.y, pos.z));
        hotSpotObj.transform.RotateAround(pos, Vector3.right, -hotSpot.m_Transform.latitude - latitudeAngle * 0.5f);
        hotSpotObj.transform.RotateAround(pos, Vector3.up, hotSpot.m_Transform.longitude + longtitudeAngle);

        // Set before InstantiateHotSpot yields for a frame, so a later tick sees the dialog as
        // shown and does not spawn another.
        hotSpot.m_IsShowInScene = true;
        hotSpot.m_Object = hotSpotObj;

        // In 3D, the right-eye coroutine started earlier has already set m_LayerRightVoiceDlgObj
        // through Set3DRightRootBubbleTransfrom, so it can be linked here.
        FenmeLixHotSpotVoiceItem voiceItem = hotSpotObj.GetComponentInChildren<FenmeLixHotSpotVoiceItem>();
        if (hotSpot.m_LayerRightVoiceDlgObj != null)
        {
            HotSpot3dVoiceDlgItem rightItem = hotSpot.m_LayerRightVoiceDlgObj.GetComponentInChildren<HotSpot3dVoiceDlgItem>();
            voiceItem.m_RightDlgItem = rightItem;
        }

        // 雷达图
        hotSpot.m_RadarObject = ObjectsPool.Spawn(m_RadarObj, Vector3.zero, Quaternion.identity);
        // Radar setup matches InstantiateHotSpot's; among dialog objects, only the root dialog
        // gets a marker.
        if (hotSpot.m_RadarObject == null)
        {
            return;
        }

        hotSpot.m_RadarObject.transform.SetParent(m_MinimapObj.transform);
        hotSpot.m_RadarObject.transform.SetAsFirstSibling();

        hotSpot.m_RadarObject.transform.localEulerAngles = new Vector3(0, hotSpot.m_Transform.longitude - 90, hotSpot.m_Transform.latitude);
        hotSpot.m_RadarObject.transform.localPosition = Vector3.zero;

        FenmeLixHotSpotRadar radarScript = hotSpot.m_RadarObject.GetComponent<FenmeLixHotSpotRadar>();
        if (radarScript != null)
        {
            StartCoroutine(radarScript.Init(actionInfo, hotSpot));
        }
    }

    /// <summary>
    /// Creates a dialog bubble and parents it, stretched to fill, into a dialog's ScrollRect
    /// content; its item is registered for voice scoring and in m_HotSpotItemList.
    /// </summary>
    void InstantiateBubbleObj(FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpot)
    {
        GameObject hotSpotObj = null;
        // An own bubble also opens the play panel on the controller that matches the input type.
        if (hotSpot.m_IsMine)
        {
            hotSpotObj = ObjectsPool.Spawn(m_BubbleBObj, Vector3.zero, Quaternion.identity) ??
                         Instantiate(m_BubbleBObj, Vector3.zero, Quaternion.identity) as GameObject;
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                ddPlayCtr.ShowPlayPanel();
            }
            else
            {
                playerCtr.ShowPlayPanel();
            }
        }
        else
        {
            hotSpotObj = ObjectsPool.Spawn(m_BubbleAObj, Vector3.zero, Quaternion.identity) ??
                         Instantiate(m_BubbleAObj, Vector3.zero, Quaternion.identity) as GameObject;
        }

        if (hotSpotObj == null)
        {
            return;
        }

        // Only the flag is set and m_Object stays as it was, so for a root dialog it still refers
        // to the dialog that SetRootBubbleTransfrom stored.
        hotSpot.m_IsShowInScene = true;

        FenmeLixHotSpotItemBase hotSpotItem = hotSpotObj.GetComponentInChildren<FenmeLixHotSpotItemBase>();
        // m_BubbleObj holds the right-eye bubble that Instantiate3DRightBubbleObj made for 3D
        // segments.
        if (hotSpot.m_BubbleObj != null)
        {
            HotSpot3dItemBase rightItem = hotSpot.m_BubbleObj.GetComponentInChildren<HotSpot3dItemBase>();
            hotSpotItem.m_RightHotSpot = rightItem;
        }

        // Init, voice scoring and list registration happen only when the bubble has an item
        // component.
        if (hotSpotItem)
        {
            StartCoroutine(hotSpotItem.Init(actionInfo, hotSpot));
            FenmeLixVoiceDataManager.AddVoiceScoreItem(hotSpotItem);
            AddHotSpotItemList(hotSpotItem, hotSpot);
        }

        // With either external id at -1 the bubble joins this hotspot's own dialog; otherwise it
        // goes into the dialog of hotspot m_extFromObject under action m_extFromNode of the
        // current segment.
        if (hotSpot.m_extFromNode == -1 || hotSpot.m_extFromObject == -1)
        {
            ScrollRect item = hotSpot.m_Object.GetComponent<ScrollRect>();
            if (item == null || item.content == null)
            {
                return;
            }
            hotSpotObj.transform.SetParent(item.content);
            SetupTransform(hotSpotObj.transform as RectTransform);
            return;
        }

        // The external hotspot must already be shown, because its m_Object holds the dialog.
        FenmeLixVideoActionData extActionData = FenmeLixVideoManager.Instance.CurrentPlayVideo.GetActionDataById(hotSpot.m_extFromNode);
        if (extActionData == null)
        {
            Debug.LogError(string.Format("No {0} hotspot action.", hotSpot.m_extFromNode));
            return;
        }

        FenmeLixVideoHotSpotData extHotSpot = extActionData.GetHotSpotInfoById(hotSpot.m_extFromObject);
        if (extHotSpot == null)
        {
            Debug.LogError(string.Format("No {0} hotspot ", hotSpot.m_extFromObject));
            return;
        }

        if (extHotSpot.m_Object == null)
        {
            Debug.LogError(string.Format("No {0} hotspot object ", hotSpot.m_extFromObject));
            return;
        }

        // Without a ScrollRect that has content on the target, the bubble stays where it was
        // spawned.
        ScrollRect scrollRect = extHotSpot.m_Object.GetComponent<ScrollRect>();
        if (scrollRect == null || scrollRect.content == null)
        {
            return;
        }
        hotSpotObj.transform.SetParent(scrollRect.content);
        SetupTransform(hotSpotObj.transform as RectTransform);
    }

    private static FenmeLixHotSpotShapeType GetHotSpotShapeType(D_Longlatitude pos)
    {
        return pos.radius > 0 ? FenmeLixHotSpotShapeType.Circle : FenmeLixHotSpotShapeType.Square;
    }

    /// <summary>
    /// Pauses through playerCtr with no resume timer; the overload that takes an action does the
    /// same and does not read its argument.
    /// </summary>
    public void PausedVideoPermanently()
    {
        playerCtr.VRPause();
    }

    public void PausedVideoPermanently(FenmeLixVideoActionData actionInfo)
    {
        playerCtr.VRPause();
    }

    /// <summary>
    /// Timed pause: Convert.ToInt32 rounds a fractional value to the nearest integer, with halves
    /// going to even, so 2.5 seconds becomes 2.
    /// </summary>
    void PausedVideo(FenmeLixVideoActionData actionInfo)
    {
        playerCtr.VRPause();
        FenmeLixHotSpotTimeManager.Instance.StartTimer(Convert.ToInt32(actionInfo.m_PausedTime));
    }

    /// <summary>
    /// With no current segment this reports NOT_READY, which Update treats as idle; unknown segment
    /// types throw.
    /// </summary>
    public MediaPlayerCtrl.MEDIAPLAYER_STATE GetMediaplayerState()
    {
        if (FenmeLixVideoManager.Instance.CurrentPlayVideo == null)
        {
            return MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY;
        }
        switch (FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType)
        {
            case FenmeLixVideoType.VOD_QJ:
            case FenmeLixVideoType.VOD_LIVE:
            case FenmeLixVideoType.VOD_DD:
            case FenmeLixVideoType.VOD_COURSE_DD:
            case FenmeLixVideoType.VOD_DOLBY:
                return m_pSphere_play.GetCurrentState();
            case FenmeLixVideoType.VOD_QJ_3D:
                return m_pSphere_play_left.GetCurrentState();
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Has no null check; in this class it is reached only when a current segment exists, in
    /// Update's PLAYING branch and after CheckHotSpotAction's null check.
    /// </summary>
    public MediaPlayerCtrl GetMediaplayer()
    {
        switch (FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType)
        {
            case FenmeLixVideoType.VOD_QJ:
            case FenmeLixVideoType.VOD_LIVE:
            case FenmeLixVideoType.VOD_DD:
            case FenmeLixVideoType.VOD_COURSE_DD:
            case FenmeLixVideoType.VOD_DOLBY:
                return m_pSphere_play;
            case FenmeLixVideoType.VOD_QJ_3D:
                return m_pSphere_play_left;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Runs on every tick after the skip time: the first tick pauses and arms the target, and once
    /// play resumes, OnVideoPlay sets m_IsPlay, after which later ticks only clear the timer.
    /// </summary>
    void SkipOtherVideo(FenmeLixVideoActionData actionInfo)
    {
        if (actionInfo.m_IsPlay)
        {
            actionInfo.m_Timer = 0;
            if (isShowDebug)
            {
                Debug.Log("Stop skip action and continue play video.");
            }
        }
        else
        {
            // Recorded so that OnVideoPlay can mark this action as played.
            FenmeLixVideoManager.Instance.CurSkipActionInfo = actionInfo;

            PausedVideoPermanently(actionInfo);
            // set skip continue timer
            FenmeLixVideoHotSpotData target = actionInfo.GetHotSpotInfoByTargetId(actionInfo.m_SkipTargetId);
            if (target == null)
            {
                if (isShowDebug)
                {
                    Debug.LogError("No target video!");
                }
                return;
            }

            // The target must be shown; it was spawned by the show/hide call made just before in
            // CheckHotSpotAction.
            FenmeLixHotSpotItemBase targetItem = target.m_Object.GetComponentInChildren<FenmeLixHotSpotItemBase>();
            if (targetItem != null)
            {
                FenmeLixHotSpotTimeManager.Instance.SetSkipItem(targetItem);
            }
        }
    }

    /// <summary>
    /// Moves to the segment after the current one; on the last segment nothing changes and playback
    /// carries on.
    /// </summary>
    void PlayNextVideo(FenmeLixVideoSegmentData playPageInfo, FenmeLixVideoActionData actionInfo)
    {
        FenmeLixVideoSegmentData nextVideo = FenmeLixVideoManager.Instance.GetNextVideo(playPageInfo);
        if (nextVideo == null)
        {
            if (isShowDebug)
            {
                Debug.Log("This is the last one video.");
            }
            return;
        }
        // Cleared first so no more actions of the old segment run before the scene changes.
        m_CheckIsHotSpot = false;

        // Playing state, progress and actions are reset on the old segment before CurrentPlayVideo
        // is replaced, so returning to it starts fresh.
        FenmeLixVideoManager.Instance.CurrentPlayVideo.SetPlayingState(false);
        FenmeLixVideoManager.Instance.CurrentPlayVideo.SetPlayingProgress(0);
        FenmeLixVideoManager.Instance.CurrentPlayVideo.ResetVideoAction();

        if (isShowDebug)
        {
            Debug.Log("Start play next video.");
        }
        FenmeLixVideoManager.Instance.CurrentPlayVideo = nextVideo;
        FenmeLixVideoManager.Instance.CurrentPlayAction = FenmeLixVideoActionType.next;
        LoadPlayPageScene(nextVideo.m_videoId, FenmeLixVideoTransitionType.toDark);
    }

    /// <summary>
    /// Unloads whichever player the current segment type uses; unknown types unload the left
    /// player.
    /// </summary>
    public void UnloadVideo()
    {
        if (FenmeLixVideoManager.Instance.CurrentPlayVideo == null)
        {
            return;
        }

        switch (FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType)
        {
            case FenmeLixVideoType.VOD_QJ:
            case FenmeLixVideoType.VOD_LIVE:
            case FenmeLixVideoType.VOD_DD:
            case FenmeLixVideoType.VOD_COURSE_DD:
            case FenmeLixVideoType.VOD_DOLBY:
                m_pSphere_play.UnLoad();
                break;
            case FenmeLixVideoType.VOD_QJ_3D:
                m_pSphere_play_left.UnLoad();
                break;
            default:
                m_pSphere_play_left.UnLoad();
                break;
        }
    }

    /// <summary>
    /// Resumes through playerCtr, even when ddPlayCtr was the one that showed the panel.
    /// </summary>
    public void UnPausedVideo()
    {
        playerCtr.VRPlay();
    }

    /// <summary>
    /// Returns to the last entry of the manager's history list and removes it: with a history of
    /// [A, B], playback goes to B's page and the list becomes [A]; an empty list does nothing.
    /// </summary>
    public void PlayBackVideo()
    {
        int count = FenmeLixVideoManager.Instance.LinkListPlayPageVideo.Count;
        if (count <= 0)
        {
            if (isShowDebug)
            {
                Debug.Log("Not to return the video.");
            }
            return;
        }
        if (isShowDebug)
        {
            Debug.Log("Start return to the previous video.");
        }
        m_CheckIsHotSpot = false;

        // Resets the actions of the segment being left before it is replaced.
        FenmeLixVideoManager.Instance.CurrentPlayVideo.ResetVideoAction();
        FenmeLixPlayPageData backData = FenmeLixVideoManager.Instance.LinkListPlayPageVideo.Last.Value;
        FenmeLixVideoManager.Instance.CurrentPlayPageData = backData;
        // The segment to play is whichever one the stored page data reports as playing.
        FenmeLixVideoManager.Instance.CurrentPlayVideo = backData.GetPlayingVideo();
        FenmeLixVideoManager.Instance.LinkListPlayPageVideo.RemoveLast();
        FenmeLixVideoManager.Instance.CurrentPlayAction = FenmeLixVideoActionType.back;
        LoadPlayPageScene(FenmeLixVideoManager.Instance.CurrentPlayVideo.m_videoId, FenmeLixVideoTransitionType.toDark);
    }

    /// <summary>
    /// Hands the segment id to the play scene through GlobleData and loads "playScene"; the type
    /// string is the enum name VOD_QJ for every segment.
    /// </summary>
    public void LoadPlayPageScene(long videoId, FenmeLixVideoTransitionType transitionType = FenmeLixVideoTransitionType.toDark)
    {
        VideoItemData item = new VideoItemData
        {
            contentId = Convert.ToString(videoId),
            type = Convert.ToString(FenmeLixVideoType.VOD_QJ),
        };
        GlobleData.GetInstance().m_pDetailItemData = item;
        SceneLoading.GetInstance().ChangeToScene("playScene", transitionType);
    }

    /// <summary>
    /// Non-dialog items and root dialog items are kept, but bubbles of non-root dialogs are not;
    /// the Contains check stops the same item from being listed twice.
    /// </summary>
    void AddHotSpotItemList(FenmeLixHotSpotItemBase item, FenmeLixVideoHotSpotData hotSpotInfo)
    {
        if (hotSpotInfo.m_HotSpotType != FenmeLixHotSpotType.dialog || hotSpotInfo.m_IsRootDialog)
        {
            if (!m_HotSpotItemList.Contains(item))
            {
                m_HotSpotItemList.Add(item);
            }
        }
    }

    /// <summary>
    /// True when any registered item's data asks for its radar to be shown; false for an empty
    /// list.
    /// </summary>
    bool RadarIsShowInHotSpotList()
    {
        return m_HotSpotItemList.Any(t => t.m_HotSpotInfo.m_RadarShow == FenmeLixHotSpotShowType.show);
    }

    /// <summary>
    /// SetParent keeps the world pose by default, so the bubble's local pose is reset here: zero
    /// offsets with anchors from 0 to 1 stretch it over the parent, and last sibling puts it at the
    /// end of the content.
    /// </summary>
    void SetupTransform(RectTransform rectTransform)
    {
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;

        rectTransform.localPosition = Vector3.zero;
        rectTransform.anchoredPosition = Vector2.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.localRotation = Quaternion.identity;

        rectTransform.SetAsLastSibling();
    }

    /// <summary>
    /// Marks the pending skip action as played so SkipOtherVideo lets playback continue, then stops
    /// the previous bubble audio and resets the audio and voice recording state.
    /// </summary>
    void OnVideoPlay()
    {
        if (FenmeLixVideoManager.Instance.CurSkipActionInfo != null)
        {
            FenmeLixVideoManager.Instance.CurSkipActionInfo.m_IsPlay = true;
        }

        FenmeLixHotSpotAudioManager.StopPreMsgBubble();
        FenmeLixHotSpotAudioManager.Reset();
        VoiceRecordManager.Reset();
    }

    void OnVideoPause()
    {
    }

    private void OnDestroy()
    {
        // Coroutines are stopped first so no spawn coroutine resumes on a manager being destroyed.
        StopAllCoroutines();
        UnloadVideo();

        FenmeLixHotSpotAudioManager.Reset();
        VoiceRecordManager.Reset();
        FenmeLixVoiceDataManager.ClearVoiceRecogList();
        FenmeLixVoiceDataManager.ClearVoiceScoreList();

        Client.Instance.VideoPlayCallback -= OnVideoPlay;
        Client.Instance.VideoPauseCallback -= OnVideoPause;
        // Leaves the recorder in Ready for the next scene.
        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.Ready;
    }

    /// <summary>
    /// The stereo form of ShowOrHideHotSpot. Each hotspot has a left object, a right-eye object
    /// (but a button) and a radar, and all are shown, counted down and despawned together.
    /// </summary>
    private void ShowOrHide3DHotSpot(int nSecond, FenmeLixVideoActionData actionInfo)
    {
        // Unlike the mono routine, the right-eye object despawns along with the rest, and a
        // hotspot's right-eye item is registered with the timer alongside the left one.
        IList<FenmeLixVideoHotSpotData> hotSpotList = actionInfo.m_ListHotSpot;

        for (int i = 0; i < hotSpotList.Count; i++)
        {
            if (hotSpotList[i].m_IsShowInScene)
            {
                // The left object and the radar must exist (a button has no right-eye object). As
                // in the mono routine, a missing one skips this hotspot.
                if (hotSpotList[i].m_Object == null || hotSpotList[i].m_RadarObject == null)
                {
                    if (isShowDebug)
                    {
                        Debug.Log("HotSpot or radar object is null.");
                    }
                    continue;
                }

                float countDown = actionInfo.m_ActionTime + hotSpotList[i].m_DurationTime - nSecond;
                FenmeLixHotSpotItemBase item = hotSpotList[i].m_Object.GetComponentInChildren<FenmeLixHotSpotItemBase>();
                FenmeLixHotSpotItemBase right3DItem = hotSpotList[i].m_LayerRightObject == null ? null : hotSpotList[i].m_LayerRightObject.GetComponentInChildren<FenmeLixHotSpotItemBase>();
                FenmeLixHotSpotRadar radar = hotSpotList[i].m_RadarObject.GetComponent<FenmeLixHotSpotRadar>();
                if (item != null && radar != null)
                {
                    if (countDown <= 5 && countDown >= 0)
                    {
                        if (Convert.ToInt32(countDown) == 5)
                        {
                            FenmeLixHotSpotTimeManager.Instance.Add(item);
                            FenmeLixHotSpotTimeManager.Instance.Add(right3DItem);
                        }
                        radar.SetTimer(Convert.ToString(countDown, CultureInfo.CurrentCulture), false);
                    }
                    else
                    {
                        radar.SetTimer(string.Empty, false);
                    }
                }

                // Hide HotSpot.
                if (countDown < 0 || countDown > hotSpotList[i].m_DurationTime)
                {
                    ObjectsPool.Despawn(hotSpotList[i].m_Object);
                    ObjectsPool.Despawn(hotSpotList[i].m_LayerRightObject);
                    ObjectsPool.Despawn(hotSpotList[i].m_RadarObject);
                    if (hotSpotList[i].m_HotSpotAreaObject != null)
                    {
                        Destroy(hotSpotList[i].m_HotSpotAreaObject);
                    }
                    hotSpotList[i].m_Object = null;
                    hotSpotList[i].m_LayerRightObject = null;
                    hotSpotList[i].m_RadarObject = null;
                    hotSpotList[i].m_HotSpotAreaObject = null;
                    hotSpotList[i].m_IsShowInScene = false;
                }
            }
            // Instantiate hot spots object.
            else
            {
                if (nSecond <= actionInfo.m_ActionTime + hotSpotList[i].m_DurationTime &&
                    nSecond >= actionInfo.m_ActionTime)
                {
                    // The right-eye coroutine is started first, so the left one, which runs
                    // straight through to placement for non-dialog types, finds m_LayerRightObject
                    // set and can link it.
                    StartCoroutine(InstantiateRightHotSpot(actionInfo, hotSpotList[i]));
                    StartCoroutine(InstantiateHotSpot(actionInfo, hotSpotList[i]));
                }
            }
        }
    }

    /// <summary>
    /// Right-eye copy for VOD_QJ_3D segments: placed like InstantiateHotSpot's object but at a
    /// longitude shifted by m_Transform.offset and under the right canvas, with no collider, hit
    /// area, radar or Init.
    /// </summary>
    IEnumerator InstantiateRightHotSpot(FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpot)
    {
        GameObject hotSpotObj = null;
        Vector3 hotSpotPosition = FenmeLixUtility.LatLonToWorldPosition(hotSpot.m_Transform.latitude, hotSpot.m_Transform.longitude + hotSpot.m_Transform.offset, m_pSphere_play.gameObject);
        switch (hotSpot.m_HotSpotType)
        {
            case FenmeLixHotSpotType.text:
                hotSpotObj = ObjectsPool.Spawn(m_3dTextObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_3dTextObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.audio:
                hotSpotObj = ObjectsPool.Spawn(m_3dAudioObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_3dAudioObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.video:
                hotSpotObj = ObjectsPool.Spawn(m_3dVideoObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_3dVideoObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            case FenmeLixHotSpotType.image:
                hotSpotObj = ObjectsPool.Spawn(m_3dImageObj, hotSpotPosition, Quaternion.identity) ??
                             Instantiate(m_3dImageObj, hotSpotPosition, Quaternion.identity) as GameObject;
                break;
            // Buttons have no right-eye prefab; hotSpotObj stays null and the coroutine ends
            // below.
            case FenmeLixHotSpotType.button:
                break;
            case FenmeLixHotSpotType.dialog: 
                if (hotSpot.m_IsRootDialog)
                {
                    // Same shift as the mono root dialog.
                    hotSpotPosition = new Vector3(hotSpotPosition.x + 75, hotSpotPosition.y + 82.5f, hotSpotPosition.z);
                    hotSpotObj = ObjectsPool.Spawn(m_Voice3dDlgObj, hotSpotPosition, Quaternion.identity) ??
                                 Instantiate(m_Voice3dDlgObj, hotSpotPosition, Quaternion.identity) as GameObject;
                    Set3DRightRootBubbleTransfrom(hotSpotObj, actionInfo, hotSpot, hotSpotPosition);
                    yield return 0;
                }
                // Every right-eye dialog path also creates the right-eye bubble and skips the
                // placement below.
                Instantiate3DRightBubbleObj(actionInfo, hotSpot);
                yield break;
        }
        if (hotSpotObj == null)
        {
            yield break;
        }

        // Set parent
        hotSpotObj.transform.SetParent(m_ParentRightTrans.transform);
        hotSpotObj.transform.SetAsFirstSibling();

        // Rotate hot spot object.
        HotSpot3dItemBase hotSpotItem = hotSpotObj.GetComponentInChildren<HotSpot3dItemBase>();
        if (hotSpotItem == null)
        {
            Debug.LogError("FenmeLixHotSpotItem Script Is NULL!");
            yield break;
        }

        Vector3 relativePosition = hotSpotItem.transform.InverseTransformPoint(hotSpotObj.transform.position);
        hotSpotObj.transform.position = new Vector3(hotSpotObj.transform.localScale.x * relativePosition.x, hotSpotObj.transform.localScale.y * relativePosition.y, hotSpotObj.transform.localScale.z * relativePosition.z) + hotSpotPosition;
        float offsetLon = Vector3.Angle(hotSpotPosition, new Vector3(hotSpotObj.transform.position.x, hotSpotPosition.y, hotSpotPosition.z));
        hotSpotObj.transform.RotateAround(hotSpotItem.transform.position, Vector3.right, -hotSpot.m_Transform.latitude);
        hotSpotObj.transform.RotateAround(hotSpotItem.transform.position, Vector3.up, hotSpot.m_Transform.longitude + offsetLon);

        FenmeLixHotSpotShapeType shapeType = GetHotSpotShapeType(hotSpot.m_Transform);
        Vector2 hotSpotSize;
        switch (shapeType)
        {
            case FenmeLixHotSpotShapeType.Square:
                hotSpotSize = new Vector2(hotSpot.m_Transform.width, hotSpot.m_Transform.height);
                hotSpotSize = FenmeLixUtility.LocalToWorldRect(hotSpotSize, m_360Sphere);
                GameObject ImageFlowRectangle = FenmeLixUtility.FindGameChildObject(hotSpotObj, "Image_Flow_Rectangle");
                if (ImageFlowRectangle)
                {
                    ImageFlowRectangle.SetActive(true);
                    ImageFlowRectangle.GetComponent<RectTransform>().sizeDelta = new Vector2(hotSpotSize.x, hotSpotSize.y);
                }
                break;
            case FenmeLixHotSpotShapeType.Circle:
                hotSpotSize = new Vector2(hotSpot.m_Transform.radius, hotSpot.m_Transform.radius);
                hotSpotSize = FenmeLixUtility.LocalToWorldRect(hotSpotSize, m_360Sphere);
                GameObject ImageFlowCircle = FenmeLixUtility.FindGameChildObject(hotSpotObj, "Image_Flow_Circle");
                if (ImageFlowCircle)
                {
                    ImageFlowCircle.SetActive(true);
                    ImageFlowCircle.GetComponent<RectTransform>().sizeDelta = new Vector2(hotSpotSize.x * 2, hotSpotSize.x * 2);
                }
                break;
        }

        // The shown flag is shared with the left copy.
        hotSpot.m_IsShowInScene = true;
        hotSpot.m_LayerRightObject = hotSpotObj;
    }

    /// <summary>
    /// Set the root bubble transfrom. <see cref="FenmeLixHotSpotManager.InstantiateRightHotSpot(FenmeLixVideoActionData, FenmeLixVideoHotSpotData)"/>
    /// </summary>
    void Set3DRightRootBubbleTransfrom(GameObject hotSpotObj, FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpot, Vector3 hotSpotPosition)
    {
        if (hotSpotObj == null)
        {
            return;
        }
        // Same as SetRootBubbleTransfrom but on the longitude shifted by m_Transform.offset, under
        // the right canvas and on layer_right.
        Vector3 pos = FenmeLixUtility.LatLonToWorldPosition(hotSpot.m_Transform.latitude, hotSpot.m_Transform.longitude + hotSpot.m_Transform.offset, m_pSphere_play.gameObject);
        hotSpotObj.transform.SetParent(m_ParentRightTrans.transform);
        hotSpotObj.transform.SetAsFirstSibling();

        float latitudeAngle = Vector3.Angle(pos, new Vector3(pos.x, hotSpotPosition.y, pos.z));
        float longtitudeAngle = Vector3.Angle(pos, new Vector3(hotSpotPosition.x, pos.y, pos.z));
        hotSpotObj.transform.RotateAround(pos, Vector3.right, -hotSpot.m_Transform.latitude - latitudeAngle * 0.5f);
        hotSpotObj.transform.RotateAround(pos, Vector3.up, hotSpot.m_Transform.longitude + longtitudeAngle);

        if (FenmeLixVideoManager.Instance.CurrentPlayVideo.m_VideoType == FenmeLixVideoType.VOD_QJ_3D)
        {
            FenmeLixUtility.SetGameObjectLayer(hotSpotObj, "layer_right");
        }

        hotSpot.m_IsShowInScene = true;
        hotSpot.m_LayerRightObject = hotSpotObj;
        // Stored twice: m_LayerRightObject serves bubble parenting and despawning, and
        // m_LayerRightVoiceDlgObj serves the link made in SetRootBubbleTransfrom.
        hotSpot.m_LayerRightVoiceDlgObj = hotSpotObj;
    }

    /// <summary>
    /// Right-eye bubble: it is stored in m_BubbleObj for InstantiateBubbleObj to link, then placed
    /// like the mono bubble but inside right-eye dialog objects.
    /// </summary>
    void Instantiate3DRightBubbleObj(FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpot)
    {
        GameObject hotSpotObj = null;
        if (hotSpot.m_IsMine)
        {
            hotSpotObj = ObjectsPool.Spawn(m_3dBubbleBObj, Vector3.zero, Quaternion.identity) ??
                         Instantiate(m_3dBubbleBObj, Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            hotSpotObj = ObjectsPool.Spawn(m_3dBubbleAObj, Vector3.zero, Quaternion.identity) ??
                         Instantiate(m_3dBubbleAObj, Vector3.zero, Quaternion.identity) as GameObject;
        }

        if (hotSpotObj == null)
        {
            return;
        }

        hotSpot.m_IsShowInScene = true;
        hotSpot.m_BubbleObj = hotSpotObj;

        if (hotSpot.m_extFromNode == -1 || hotSpot.m_extFromObject == -1)
        {
            ScrollRect item = hotSpot.m_LayerRightObject.GetComponent<ScrollRect>();
            if (item == null || item.content == null)
            {
                return;
            }
            hotSpotObj.transform.SetParent(item.content);
            SetupTransform(hotSpotObj.transform as RectTransform);
            return;
        }

        FenmeLixVideoActionData extActionData = FenmeLixVideoManager.Instance.CurrentPlayVideo.GetActionDataById(hotSpot.m_extFromNode);
        if (extActionData == null)
        {
            Debug.LogError(string.Format("No {0} hotspot action.", hotSpot.m_extFromNode));
            return;
        }

        FenmeLixVideoHotSpotData extHotSpot = extActionData.GetHotSpotInfoById(hotSpot.m_extFromObject);
        if (extHotSpot == null)
        {
            Debug.LogError(string.Format("No {0} hotspot ", hotSpot.m_extFromObject));
            return;
        }

        // The external hotspot's right-eye dialog must already exist.
        if (extHotSpot.m_LayerRightObject == null)
        {
            Debug.LogError(string.Format("No {0} hotspot object ", hotSpot.m_extFromObject));
            return;
        }

        ScrollRect scrollRect = extHotSpot.m_LayerRightObject.GetComponent<ScrollRect>();
        if (scrollRect == null || scrollRect.content == null)
        {
            return;
        }
        hotSpotObj.transform.SetParent(scrollRect.content);
        SetupTransform(hotSpotObj.transform as RectTransform);
    }
}
