/*
 * Gives hotspot items a shared lifecycle. Init runs as a coroutine: it stores the action and
 * hotspot data, applies auto-show, waits 0.1 s, then attaches click handling, applies visibility
 * and fades the parent CanvasGroup in. OnDisable reverses this by removing listeners, resetting
 * data, unsubscribing from video-play callbacks and leaving FenmeLixHotSpotManager's item list. A
 * click pauses the video and the FenmeLixHotSpotTimeManager timers and records in m_MediaIsPaused
 * whether the video was already paused. Update counts the hide timer up to m_HideTimeTotal seconds
 * and drives the m_TimerImageSH fill through OnTimerHideLoop, while SetTimer and OnVideoPlay start
 * coroutines that fill or drain the timer images.
 */
using System;
using System.Collections;
using System.Globalization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace

public abstract class FenmeLixHotSpotItemBase :MonoBehaviour
{
    [SerializeField]
    protected Text m_TimerText;
    [SerializeField]
    protected Image m_TimerImage;
    [SerializeField]
    protected Image m_TimerImageSH;
    /// <summary>
    /// Length of the hide countdown in whole seconds. The hide-timer methods set it back to 5, and
    /// SetTimer compares its incoming string with it.
    /// </summary>
    protected int m_HideTimeTotal = 5;
    [SerializeField]
    protected float m_FadeDuration;
    protected bool m_IsStartHideTimer ;
    /// <summary>
    /// Seconds elapsed on the hide timer, advanced by Update and by FillImage(). The shown fill is
    /// m_fHideTimer / m_HideTimeTotal, for example 2.5 / 5 = 0.5.
    /// </summary>
    protected float m_fHideTimer ;

    /// <summary>
    /// The skip-timer methods set and clear these fields. Of the methods here, only
    /// FillImage(float) advances m_fSkipTimer.
    /// </summary>
    protected bool m_IsStartSkipTimer;
    protected float m_fSkipTimer;
    protected int m_SkipTimeTotal;

    public abstract void RemoveListener();

    public FenmeLixVideoActionData m_ActionInfo
    {
        get; set;
    }

    public FenmeLixVideoHotSpotData m_HotSpotInfo
    {
        get; set;
    }

    public HotSpot3dItemBase m_RightHotSpot
    {
        get; set;
    }

    /// <summary>
    /// True when the video was already paused at click time. Derived items read it to decide
    /// whether closing should resume playback.
    /// </summary>
    public bool m_MediaIsPaused
    {
        get; set;
    }

    public bool m_MediaIsBlur
    {
        get; set;
    }

    // Use this for initialization
    private void Start()
    {
        
    }

    /// <summary>
    /// OnDisable and OnDestroy both remove the item, each guarded by Contains, so the second call
    /// finds nothing to remove.
    /// </summary>
    private void OnDestroy()
    {
        if (FenmeLixHotSpotManager.Instance.m_HotSpotItemList.Contains(this))
        {
            FenmeLixHotSpotManager.Instance.m_HotSpotItemList.Remove(this);
        }
    }

    public virtual void OnEnable()
    {
        // Subscribed only while enabled, so each video-play callback drains the timer image
        // through OnVideoPlay. OnDisable unsubscribes.
        Client.Instance.VideoPlayCallback += OnVideoPlay;
    }

    public virtual void OnDisable()
    {
        // ResetData fades the parent out and removes the item from FenmeLixHotSpotTimeManager
        // before the unsubscribe below.
        RemoveListener();
        ResetData();
        // Stopping by name affects only an Init that was started with the string overload of
        // StartCoroutine.
        StopCoroutine("Init");
        Client.Instance.VideoPlayCallback -= OnVideoPlay;
        if (FenmeLixHotSpotManager.Instance.m_HotSpotItemList.Contains(this))
        {
            FenmeLixHotSpotManager.Instance.m_HotSpotItemList.Remove(this);
        }
    }

    /// <summary>
    /// OnTimerHideLoop runs before deltaTime is added, so the fill shows the previous frame's
    /// value. The end fires on the first frame where elapsed time exceeds the total, then the timer
    /// stops and resets. At 60 fps with a total of 5, that is about 300 frames.
    /// </summary>
    public virtual void Update()
    {
        if (m_IsStartHideTimer)
        {
            if (m_fHideTimer > m_HideTimeTotal)
            {
                OnTimerHideEnd();
                m_IsStartHideTimer = false;
                m_fHideTimer = 0;
            }
            else
            {
                OnTimerHideLoop();
                m_fHideTimer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Assignment replaces any earlier onClick handler on this object.
    /// </summary>
    public virtual void AddListener()
    {
        EventTriggerListener.Get(gameObject).onClick = OnPointerDown;
    }

    public virtual void JudgeAutoShow()
    {
    }

    /// <summary>
    /// Unknown values do nothing. Hide leaves the object active and makes its Image fully
    /// transparent at once with a zero-duration tween, whereas show activates the parent.
    /// </summary>
    public virtual void JudgeActiveSelf()
    {
        switch (m_HotSpotInfo.m_IsTips)
        {
            case FenmeLixHotSpotShowType.show:
                transform.parent.gameObject.SetActive(true);
                if(m_RightHotSpot != null)
                {
                    m_RightHotSpot.OnItemIsShow(true);
                }
                break;
            case FenmeLixHotSpotShowType.hide:
                var image = GetComponent<Image>();
                if (image != null)
                {
                    image.DOColor(new Color(1f,1f,1f,0f),0);
                }
                if (m_RightHotSpot != null)
                {
                    m_RightHotSpot.OnItemIsShow(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// PAUSED means the video was paused before the click, so it is left alone and the flag is set.
    /// Every other listed state clears the flag and pauses the video permanently. An unlisted state
    /// changes neither.
    /// </summary>
    public virtual void OnPointerDown(GameObject go)
    {
        switch (FenmeLixHotSpotManager.Instance.GetMediaplayerState())
        {
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED:
                m_MediaIsPaused = true;
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.READY:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.END:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR:
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.BUFFER:
                m_MediaIsPaused = false;
                FenmeLixHotSpotManager.Instance.PausedVideoPermanently();
                break;
            default:
                break;
        }
        // Pauses the skip, hide and global timers. Derived close paths resume them.
        if (FenmeLixHotSpotTimeManager.Instance != null)
        {
            FenmeLixHotSpotTimeManager.Instance.PauseSkipItem();
            FenmeLixHotSpotTimeManager.Instance.PauseHideItem();
            FenmeLixHotSpotTimeManager.Instance.PauseTimer();
        }

        Client.Instance.DoHotSpotClick();
        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnPointerDown();
        }

     }

    public virtual IEnumerator Init(FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpotInfo)
    {
        // With null data, the coroutine ends at once and the item keeps its old data and gets no
        // listeners.
        if (actionInfo != null && hotSpotInfo != null)
        {
            m_ActionInfo = actionInfo;
            m_HotSpotInfo = hotSpotInfo;
            JudgeAutoShow();
            // Auto-show runs before this wait, but listeners and visibility come after it, so
            // clicks go unhandled for the first 0.1 s.
            yield return new WaitForSeconds(0.1f);
            AddListener();
            JudgeActiveSelf();
            if (transform.parent != null)
            {
                var canvasGroup = transform.parent.GetComponent<CanvasGroup>();
                if (canvasGroup)
                {
                    // Fades the parent in over m_FadeDuration. ResetData fades it back out over
                    // the same time.
                    canvasGroup.DOFade(1, m_FadeDuration);
                }
            }
        }
    }

    public virtual void ResetData()
    {
        if (m_TimerText != null)
        {
            m_TimerText.text = string.Empty;
        }
        
        gameObject.layer = LayerMask.NameToLayer("UI");
        // Text and layer are reset first. An item with no parent returns before the timer fill,
        // the fade-out and the FenmeLixHotSpotTimeManager removal.
        if (transform.parent == null)
        {
            return;
        }
        if (m_TimerImage != null)
        {
            m_TimerImage.fillAmount = 0;
        }
        var canvasGroup = transform.parent.GetComponent<CanvasGroup>();
        if (canvasGroup)
        {
            canvasGroup.DOFade(0, m_FadeDuration);
        }
        FenmeLixHotSpotTimeManager.Instance.Remove(this);
    }

    /// <summary>
    /// Does not zero m_fHideTimer, so a countdown paused earlier continues from its elapsed time.
    /// StopHideTimer is what resets it.
    /// </summary>
    public virtual void StartHideTimer()
    {
        m_HideTimeTotal = 5;
        m_IsStartHideTimer = true;
    }

    public virtual void StopHideTimer()
    {
        m_IsStartHideTimer = false ;
        m_fHideTimer = 0;
        m_HideTimeTotal = 5;
    }

    public virtual void PauseHideTimer()
    {
        m_IsStartHideTimer = false;
    }

    public virtual void UnPauseHideTimer()
    {
        m_IsStartHideTimer = true;
    }

    public virtual void StartSkipTimer()
    {
        if (String.IsNullOrEmpty(m_ActionInfo.m_SkipTimeleft.ToString(CultureInfo.InvariantCulture)))
        {
            return;
        }
        // If m_SkipTimeleft is fractional, Convert.ToInt32 rounds it to the nearest integer with
        // halves going to even, so 3.5 gives 4 and 2.5 gives 2.
        m_SkipTimeTotal = Convert.ToInt32(m_ActionInfo.m_SkipTimeleft);
        m_IsStartSkipTimer = true;
    }

    public virtual void StopSkipTimer()
    {
        m_IsStartSkipTimer = false;
        m_fSkipTimer = 0;
        m_SkipTimeTotal = 0;
    }

    public virtual void PauseSkipTimer()
    {
        m_IsStartSkipTimer = false;
    }

    public virtual void UnPauseSkipTimer()
    {
        m_IsStartSkipTimer = true;
    }

    public virtual void SetTimer(string strTime, bool isForward)
    {
        if (String.IsNullOrEmpty(strTime))
        {
            return;
        }
        // Convert.ToInt32 runs before isForward is checked, so strTime must be an integer string:
        // "2.5" throws FormatException. When not forward, only a value equal to m_HideTimeTotal,
        // such as "5", starts the hide fill. When forward, any value starts a skip fill lasting
        // that many seconds.
        if (Convert.ToInt32(strTime) == m_HideTimeTotal && !isForward)
        {
            StartCoroutine(FillImage());
        }
        else if (isForward)
        {
            StartCoroutine(FillImage(float.Parse(strTime)));
        }
    }

    public IEnumerator FillImage()
    {
        if (m_TimerImageSH == null)
        {
            yield break;
        }
        m_TimerImageSH.fillAmount = 0;
        // Advances the same m_fHideTimer as Update, so both add time on frames where the hide
        // timer also runs. With a total of 5, the fill is 0.2 after one second. The loop stops
        // just below 1 and does not set 1 at the end.
        while (m_fHideTimer < m_HideTimeTotal)
        {
            m_TimerImageSH.fillAmount = m_fHideTimer / m_HideTimeTotal;
            m_fHideTimer += Time.deltaTime;
            yield return null;
        }

    }

    public IEnumerator FillImage(float skipTime)
    {
        if (m_TimerImage == null)
        {
            yield break;
        }
        m_TimerImage.fillAmount = 0;
        // m_fSkipTimer is not reset here, so the fill resumes from earlier progress: with 4 s
        // elapsed and skipTime 10, the first frame shows 0.4. A skipTime of 0 or less skips the
        // loop and leaves the fill at 0.
        while (m_fSkipTimer < skipTime)
        {
            m_TimerImage.fillAmount = m_fSkipTimer / skipTime;
            m_fSkipTimer += Time.deltaTime;
            yield return null;
        }
    }

    public virtual void StopBubble()
    {
    }

    public virtual void SetVoiceScoreString(string voiceScoreString,string Score)
    {
       
    }

    /// <summary>
    /// Called from Update while the hide timer runs, and passes the same fraction to the 3D
    /// hotspot.
    /// </summary>
    public virtual void OnTimerHideLoop()
    {
        if (m_TimerImageSH != null)
        {
            m_TimerImageSH.fillAmount = m_fHideTimer/ m_HideTimeTotal;
            if(m_RightHotSpot != null)
            {
                m_RightHotSpot.OnTimerSHLoop(m_TimerImageSH.fillAmount);
            }
        }
    }

    public virtual void OnTimerHideEnd()
    {
        
    }

    public virtual void OnVideoPlay()
    {
        // StartCoroutine fails on an inactive GameObject, so items in a hidden hierarchy skip the
        // drain.
        if (gameObject != null && gameObject.activeInHierarchy)
        {
            StartCoroutine(TimerFadeOut());
        }
    }

    public IEnumerator TimerFadeOut()
    {
        float time = 0;
        if (m_TimerImage != null)
        {
            float preFill = m_TimerImage.fillAmount;
            float totalTime = 1;
            while (time < totalTime)
            {
                // Drains linearly over one second from the current fill. With preFill 0.8, after
                // 0.25 s the fill is 0.75 × 0.8 = 0.6. The assignment after the loop clears what
                // the last frame's time step left over.
                m_TimerImage.fillAmount = (totalTime - time) * preFill / totalTime;
                if (m_RightHotSpot != null)
                {
                    m_RightHotSpot.OnTimerLoop(m_TimerImage.fillAmount);
                }
                time += Time.deltaTime;
                yield return null;
            }
            m_TimerImage.fillAmount = 0;
        }
    }
}
