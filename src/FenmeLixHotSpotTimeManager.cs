/*
 * Runs a countdown that feeds progress to playerCtr's pause-timer display and calls
 * playerCtr.VRPlay when it ends. It also fans pause, resume and stop calls out to hotspot hide
 * timers and to a single skip item. The video play callback stops the skip timer and the countdown
 * and resumes hide timers, while the pause callback pauses hide timers. Items join the hide list
 * through Add, which starts their hide timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class FenmeLixHotSpotTimeManager : MonoBehaviour {
    [SerializeField] private PlayerCtr playerCtr;

    [SerializeField] private PlayerCtr ddPlayerCtr;

    /// <summary>
    /// Items whose hide timers are paused, resumed and stopped together; Add keeps each item in it
    /// once.
    /// </summary>
    private List<FenmeLixHotSpotItemBase> m_HotSpotHideList = new List<FenmeLixHotSpotItemBase>();

    private bool m_IsStarTimer = false;

    private float m_fTimer = 0f;

    private int m_TimeTotal = 0;

    /// <summary>
    /// Running state saved by PauseTimer for UnPauseTimer to restore.
    /// </summary>
    private bool m_PreTimerState = false;

    private FenmeLixHotSpotItemBase m_HotSpotSkipItem;

    public static FenmeLixHotSpotTimeManager Instance = null;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Singleton<Client>.Instance.VideoPlayCallback += OnVideoPlay;
        Singleton<Client>.Instance.VideoPauseCallback += OnVideoPause;
    }

    void Update()
    {
        if (m_IsStarTimer)
        {
            // The countdown ends on the first frame where elapsed time exceeds the total, then
            // resets, so each StartTimer leads to one OnTimerEnd.
            if (m_fTimer > m_TimeTotal)
            {
                OnTimerEnd();
                m_IsStarTimer = false;
                m_fTimer = 0f;
                m_TimeTotal = 0;
                return;
            }
            // Progress is elapsed over total: with StartTimer(5), after 2 s the display gets 0.4.
            // It is reported before deltaTime is added, so the first frame reports 0.
            OnTimerLoop(m_fTimer / m_TimeTotal);
            m_fTimer += Time.deltaTime;
        }
    }

    public void StartTimer(int nSecond)
    {
        m_IsStarTimer = true;
        m_TimeTotal = nSecond;
        m_fTimer = 0f;

        // The panel is shown on ddPlayerCtr for joystick input and on playerCtr otherwise, yet
        // progress and the end call always go to playerCtr.
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            ddPlayerCtr.ShowPlayPanel();
        }
        else
        {
            playerCtr.ShowPlayPanel();
        }
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.VideoPlayCallback -= OnVideoPlay;
        Singleton<Client>.Instance.VideoPauseCallback -= OnVideoPause;
        Clear();
    }

    public void Add(FenmeLixHotSpotItemBase item)
    {
        if (item == null)
        {
            return;
        }

        // Duplicate adds are ignored, so a second Add doesn't restart the item's hide timer.
        if (!m_HotSpotHideList.Contains(item))
        {
            m_HotSpotHideList.Add(item);
            item.StartHideTimer();
        }
    }

    public void Remove(FenmeLixHotSpotItemBase item)
    {
        if (item == null)
        {
            return;
        }

        if (m_HotSpotHideList.Contains(item))
        {
            m_HotSpotHideList.Remove(item);
        }
    }

    public void Clear()
    {
        m_HotSpotHideList.Clear();
    }

    public void PauseHideItem()
    {
        for (int i = 0; i < m_HotSpotHideList.Count; i++)
        {
            m_HotSpotHideList[i].PauseHideTimer();
        }
    }

    public void UnPauseHideItem()
    {
        for (int i = 0; i < m_HotSpotHideList.Count; i++)
        {
            m_HotSpotHideList[i].UnPauseHideTimer();
        }
    }

    public void StopHideItem()
    {
        for (int i = 0; i < m_HotSpotHideList.Count; i++)
        {
            m_HotSpotHideList[i].StopHideTimer();
        }
    }

    public void SetSkipItem(FenmeLixHotSpotItemBase item)
    {
        if (item == null)
        {
            return;
        }

        // Replaces any earlier skip item reference and starts the new item's skip timer.
        m_HotSpotSkipItem = item;
        m_HotSpotSkipItem.StartSkipTimer();
    }

    public void PauseSkipItem()
    {
        if (m_HotSpotSkipItem == null)
        {
            return;
        }

        m_HotSpotSkipItem.PauseSkipTimer();
    }

    public void StopSkipItem()
    {
        if (m_HotSpotSkipItem == null)
        {
            return;
        }

        m_HotSpotSkipItem.StopSkipTimer();
    }

    public void UnPauseSkipItem()
    {
        if (m_HotSpotSkipItem == null)
        {
            return;
        }

        m_HotSpotSkipItem.UnPauseSkipTimer();
    }

    public void PauseTimer()
    {
        // A second PauseTimer before UnPauseTimer saves false, and UnPauseTimer would then leave
        // the countdown stopped, so these calls need to pair up.
        m_PreTimerState = m_IsStarTimer;
        m_IsStarTimer = false;
    }

    public void UnPauseTimer()
    {
        m_IsStarTimer = m_PreTimerState;
    }

    public void StopTimer()
    {
        m_IsStarTimer = false;
        m_fTimer = 0f;
        m_TimeTotal = 0;
    }

    public void OnTimerEnd()
    {
        playerCtr.VRPlay(null);
    }

    public void OnTimerLoop(float time)
    {
        playerCtr.PauseTimer(time);
    }

    private void OnVideoPlay()
    {
        // When playback resumes, the skip countdown and the main countdown end and the player's
        // pause-timer display is reset.
        StopSkipItem();
        UnPauseHideItem();
        StopTimer();

        playerCtr.ResetPauseTimer();
    }

    private void OnVideoPause()
    {
        PauseHideItem();
    }
}
