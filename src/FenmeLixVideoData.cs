/*
 * Builds an in-memory tree of interactive video content from parsed description structs. A
 * FenmeLixVideoSegmentData holds timed FenmeLixVideoActionData entries, each action holds
 * FenmeLixVideoHotSpotData entries, and each hotspot holds branch segments, which build their own
 * actions in turn. Construction cascades down through the ConvertToThis methods. Resetting
 * cascades the same way: ResetVideoAction calls ResetAction on every action, which calls Reset on
 * every hotspot. Strings become enums only after Enum.IsDefined confirms an exact, case-sensitive
 * member name, so unmatched text leaves the field unchanged, which is the enum default on a new
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One timed entry in a segment's action list, holding its timing, its skip target and the hotspots
/// attached to it. It also carries runtime state (m_IsPlay, m_SeekPosition, m_ActionBar) that
/// conversion does not fill.
/// </summary>
public class FenmeLixVideoActionData
{
    #region public variables
    /// <summary>
    /// Filled by ConvertToThis in the order of the input additions array, and both lookups below
    /// return the first match in that order.
    /// </summary>
    public IList<FenmeLixVideoHotSpotData> m_ListHotSpot = new List<FenmeLixVideoHotSpotData>();
    #endregion

    public FenmeLixVideoActionData()
    {
    }

    /// <summary>
    /// Parsing constructor; videoType is passed on to every hotspot it creates.
    /// </summary>
    public FenmeLixVideoActionData(D_Video_ActionInfo actionInfo, FenmeLixVideoType videoType)
    {
        ConvertToThis(actionInfo, videoType);
    }

    #region variable interface d
    public long m_ActionId { get; set; }

    public FenmeLixVideoActionType m_ActionType { get; set; }

    public float m_ActionTime { get; set; }

    public float m_PausedTime { get; set; }

    public float m_SkipTimeleft { get; set; }

    public long m_SkipTargetId { get; set; }

    public FenmeLixVideoType m_SkipTargetType { get; set; }

    /// <summary>
    /// Elapsed time for this action, set to 0 both by conversion and by ResetAction.
    /// </summary>
    public float m_Timer { get; set; }

    public bool m_IsPlay { get; set; }

    public int m_SeekPosition { get; set; }

    public GameObject m_ActionBar { get; set; }
    #endregion

    #region private function
    public void ConvertToThis(D_Video_ActionInfo actionInfo, FenmeLixVideoType videoType)
    {
        m_ActionId = actionInfo.id;
        // Mathf.Floor drops the fraction so the trigger time is whole seconds: 12.7 becomes 12 and
        // 3.2 becomes 3, while a negative value moves down, so -0.5 becomes -1.
        m_ActionTime = Mathf.Floor(actionInfo.time);
        m_PausedTime = actionInfo.pause;
        // Convert.ToInt64 returns 0 for a null skipTo and throws FormatException for text that is
        // not an integer.
        m_SkipTargetId = System.Convert.ToInt64(actionInfo.skipTo);
        // The countdown starts at the full pause length, so m_SkipTimeleft equals m_PausedTime
        // right after conversion.
        m_SkipTimeleft = actionInfo.pause;
        m_Timer = 0.0f;

        // If action names no member exactly, m_ActionType keeps its current value.
        if (System.Enum.IsDefined(typeof(FenmeLixVideoActionType), actionInfo.action))
        {
            m_ActionType = (FenmeLixVideoActionType)System.Enum.Parse(typeof(FenmeLixVideoActionType), actionInfo.action);
        }

        // No additions means an action without hotspots, and the early return leaves m_ListHotSpot
        // as it was.
        if (actionInfo.additions == null)
        {
            return;
        }

        // Hotspots are appended, not replaced, so calling ConvertToThis again on the same object
        // adds a second set.
        for (int i = 0; i < actionInfo.additions.Length; ++i)
        {
            FenmeLixVideoHotSpotData hotSpotData = new FenmeLixVideoHotSpotData(actionInfo.additions[i], videoType);
            m_ListHotSpot.Add(hotSpotData);
        }
    }

    /// <summary>
    /// Returns the first hotspot whose target id matches, or null when none does or the list is
    /// empty.
    /// </summary>
    public FenmeLixVideoHotSpotData GetHotSpotInfoByTargetId(long id)
    {
        return m_ListHotSpot.FirstOrDefault(t => id == t.m_TargetId);
    }

    public FenmeLixVideoHotSpotData GetHotSpotInfoById(long id)
    {
        return m_ListHotSpot.FirstOrDefault(t => id == t.m_HotSpotId);
    }

    /// <summary>
    /// Clears only the action timer and each hotspot's scene state; m_SkipTimeleft, m_IsPlay and
    /// m_SeekPosition keep their values.
    /// </summary>
    public void ResetAction()
    {
        m_Timer = 0.0f;
        for (int i = 0; i < m_ListHotSpot.Count; ++i)
        {
            m_ListHotSpot[i].Reset();
        }
    }
    #endregion
}

/// <summary>
/// One interactive point attached to an action: where it sits (m_Transform), how it is shown, and
/// what it leads to. It also holds GameObject references that conversion leaves empty.
/// </summary>
public class FenmeLixVideoHotSpotData
{
    public GameObject m_LayerRightVoiceDlgObj = null;

    public List<FenmeLixVideoSegmentData> m_ListBranchVideo = new List<FenmeLixVideoSegmentData>();  //点击热点所携带的分支视频，分支视频1时默认点击热点后跳转到的视频

    public FenmeLixVideoHotSpotData() { }

    public FenmeLixVideoHotSpotData(D_HotSpotInfo hotSpotInfo, FenmeLixVideoType videoType)
    {
        ConvertToThis(hotSpotInfo, videoType);
    }

    #region variable interface
    public long m_HotSpotId { get; set; }

    public FenmeLixHotSpotType m_HotSpotType { get; set; }

    public float m_DurationTime { get; set; }

    public FenmeLixHotSpotShowType m_IsTips { get; set; }

    public FenmeLixHotSpotAutoShowType m_IsAutoShow { get; set; }

    public FenmeLixHotSpotShowType m_RadarShow { get; set; }

    public FenmeLixVideoTransitionType m_TransitionType { get; set; }

    public D_Longlatitude m_Transform { get; set; }

    public FenmeLixVideoActionType m_HotSpotAction { get; set; }

    public long m_TargetId { get; set; }    //targ id

    public long m_BackVideoId { get; set; } //返回的视频点

    public float m_BackVideoSeekPosition { get; set; }  //返回视频的位置

    public FenmeLixVideoType m_TargetVideoType { get; set; }

    public string m_TargetName { get; set; }

    public string m_DisplayName { get; set; }

    public float m_TargetLength { get; set; }

    public string m_TargetDescription { get; set; }

    public bool m_IsShowInScene { get; set; }

    public string m_Url { get; set; }

    /// <summary>
    /// Set to 0 by conversion; Reset does not clear it.
    /// </summary>
    public float m_Timer { get; set; }

    public GameObject m_Object { get; set; }

    public GameObject m_LayerRightObject { get; set; }

    public GameObject m_BubbleObj { get; set; }

    public GameObject m_RadarObject { get; set; }

    public GameObject m_HotSpotAreaObject { get; set; }

    public bool m_IsSpeechRecognition { get; set; }

    public bool m_IsRootDialog { get; set; }

    public long m_extFromNode { get; set; }

    public long m_extFromObject { get; set; }

    public bool m_IsMine { get; set; }

    public bool m_IsSysVoice { get; set; }

    #endregion

    #region function interface
    /// <summary>
    /// m_Url and m_TargetDescription are both copied from content.ocontent, so they hold the same
    /// text after conversion.
    /// </summary>
    public void ConvertToThis(D_HotSpotInfo hotSpotInfo, FenmeLixVideoType videoType)
    {
        m_HotSpotId = hotSpotInfo.id;
        m_DurationTime = hotSpotInfo.time;
        // Same Convert.ToInt64 rules as for actions: a null vid gives 0, and non-numeric text
        // throws after the fields above are already set.
        m_TargetId = System.Convert.ToInt64(hotSpotInfo.content.vid);
        m_TargetName = hotSpotInfo.content.title;
        m_TargetLength = hotSpotInfo.content.time;
        m_TargetDescription = hotSpotInfo.content.ocontent;
        m_IsShowInScene = false;
        m_Timer = 0.0f;
        m_Url = hotSpotInfo.content.ocontent;
        m_BackVideoId = System.Convert.ToInt64(hotSpotInfo.content.target);
        m_BackVideoSeekPosition = hotSpotInfo.content.node;
        m_IsSpeechRecognition = hotSpotInfo.suptVoice;
        m_IsRootDialog = hotSpotInfo.isRootDialog;
        m_extFromNode = hotSpotInfo.content.extFromNode;
        m_extFromObject = hotSpotInfo.content.extFromObject;
        m_IsMine = hotSpotInfo.content.roleType == 2;
        m_IsSysVoice = hotSpotInfo.content.isSysVoice;
        m_Transform = hotSpotInfo.pos;

        // The display name falls back to the title: with an empty displayName and a title of
        // "Intro", m_DisplayName becomes "Intro".
        if (string.IsNullOrEmpty(hotSpotInfo.content.displayName))
        {
            m_DisplayName = m_TargetName;
        }
        else
        {
            m_DisplayName = hotSpotInfo.content.displayName;
        }

        // coordinate takes priority over tips. A non-empty coordinate is the only source, even if
        // it names no member, and in that case m_IsTips stays unchanged.
        if (string.IsNullOrEmpty(hotSpotInfo.coordinate))
        {
            if (System.Enum.IsDefined(typeof(FenmeLixHotSpotShowType), hotSpotInfo.tips))
            {
                m_IsTips = (FenmeLixHotSpotShowType)System.Enum.Parse(typeof(FenmeLixHotSpotShowType), hotSpotInfo.tips);
            }
        }
        else
        {
            if (System.Enum.IsDefined(typeof(FenmeLixHotSpotShowType), hotSpotInfo.coordinate))
            {
                m_IsTips = (FenmeLixHotSpotShowType)System.Enum.Parse(typeof(FenmeLixHotSpotShowType), hotSpotInfo.coordinate);
            }
        }

        // Same priority rule: a non-empty bubble replaces autoShow as the source of m_IsAutoShow.
        if (string.IsNullOrEmpty(hotSpotInfo.bubble))
        {
            if (System.Enum.IsDefined(typeof(FenmeLixHotSpotAutoShowType), hotSpotInfo.autoShow))
            {
                m_IsAutoShow = (FenmeLixHotSpotAutoShowType)System.Enum.Parse(typeof(FenmeLixHotSpotAutoShowType), hotSpotInfo.autoShow);
            }
        }
        else
        {
            if (System.Enum.IsDefined(typeof(FenmeLixHotSpotAutoShowType), hotSpotInfo.bubble))
            {
                m_IsAutoShow = (FenmeLixHotSpotAutoShowType)System.Enum.Parse(typeof(FenmeLixHotSpotAutoShowType), hotSpotInfo.bubble);
            }
        }


        if (System.Enum.IsDefined(typeof(FenmeLixHotSpotType), hotSpotInfo.type))
        {
            m_HotSpotType = (FenmeLixHotSpotType)System.Enum.Parse(typeof(FenmeLixHotSpotType), hotSpotInfo.type);
        }

        // A null orientation skips parsing and leaves m_RadarShow unchanged; the same holds below
        // for vodtype and action.
        if (hotSpotInfo.orientation != null && System.Enum.IsDefined(typeof(FenmeLixHotSpotShowType), hotSpotInfo.orientation))
        {
            m_RadarShow = (FenmeLixHotSpotShowType)System.Enum.Parse(typeof(FenmeLixHotSpotShowType), hotSpotInfo.orientation);
        }

        if (System.Enum.IsDefined(typeof(FenmeLixVideoTransitionType), hotSpotInfo.transition))
        {
            m_TransitionType = (FenmeLixVideoTransitionType)System.Enum.Parse(typeof(FenmeLixVideoTransitionType), hotSpotInfo.transition);
        }

        if (hotSpotInfo.content.vodtype != null && System.Enum.IsDefined(typeof(FenmeLixVideoType), hotSpotInfo.content.vodtype))
        {
            m_TargetVideoType = (FenmeLixVideoType)System.Enum.Parse(typeof(FenmeLixVideoType), hotSpotInfo.content.vodtype);
        }

        if (hotSpotInfo.content.action != null && System.Enum.IsDefined(typeof(FenmeLixVideoActionType), hotSpotInfo.content.action))
        {
            m_HotSpotAction = (FenmeLixVideoActionType)System.Enum.Parse(typeof(FenmeLixVideoActionType), hotSpotInfo.content.action);
        }

        // Each branch node becomes a full segment through the P_VideoSegmentInfo constructor,
        // which builds that segment's actions and their hotspots, so the depth of the tree follows
        // the nesting of the input data.
        for (int i = 0; i < hotSpotInfo.branch_nodes.Length; ++i)
        {
            m_ListBranchVideo.Add(new FenmeLixVideoSegmentData(hotSpotInfo.branch_nodes[i]));
        }
    }

    /// <summary>
    /// Marks the hotspot as not shown and drops three scene references; m_Timer, m_BubbleObj,
    /// m_LayerRightObject and m_LayerRightVoiceDlgObj are left as they are.
    /// </summary>
    public void Reset()
    {
        m_IsShowInScene = false;
        m_Object = null;
        m_RadarObject = null;
        m_HotSpotAreaObject = null;
    }
    #endregion
}

/// <summary>
/// A video with its ordered list of timed actions plus playing state. It is built either from a
/// segment description, which gives actions but no URL, or from a play page response, which gives a
/// URL but no actions.
/// </summary>
public class FenmeLixVideoSegmentData : System.IComparable<FenmeLixVideoSegmentData>
{
    public List<FenmeLixVideoActionData> m_ListVideoAction = new List<FenmeLixVideoActionData>(); // action列表

    public FenmeLixVideoSegmentData() { }

    public FenmeLixVideoSegmentData(P_VideoSegmentInfo vedioInfo)
    {
        ConvertToThis(vedioInfo);
    }

    public FenmeLixVideoSegmentData(Q_PlayPageInfo vedioInfo)
    {
        ConvertToThis(vedioInfo);
    }

    #region variable interface
    public long m_videoId { get; set; }

    public float m_VideoLength { get; set; }

    public string m_VideoName { get; set; }

    public string m_VideoUrl { get; set; }

    public FenmeLixVideoType m_VideoType { get; set; }

    public float m_PlayingProgress { get; set; }

    public bool m_IsPlaying { get; set; }
    #endregion

    #region function interface
    /// <summary>
    /// Leaves m_VideoUrl unset; only the Q_PlayPageInfo conversion fills it.
    /// </summary>
    public void ConvertToThis(P_VideoSegmentInfo videoInfo)
    {
        m_videoId = System.Convert.ToInt64(videoInfo.vid);
        m_VideoLength = videoInfo.time;
        m_VideoName = videoInfo.title;
        
        // The type is parsed before the loop below because every action receives it; if vodtype is
        // null or unknown, the actions get m_VideoType's current value.
        if (videoInfo.vodtype != null && System.Enum.IsDefined(typeof(FenmeLixVideoType), videoInfo.vodtype))
        {
            m_VideoType = (FenmeLixVideoType)System.Enum.Parse(typeof(FenmeLixVideoType), videoInfo.vodtype);
        }
        
        m_IsPlaying = false;
        m_PlayingProgress = 0.0f;

        // Actions keep input order, so for a duplicate id GetActionDataById returns the earliest
        // one.
        for (int i = 0; i < videoInfo.nodes.Length; ++i)
        {
            FenmeLixVideoActionData actionData = new FenmeLixVideoActionData(videoInfo.nodes[i], m_VideoType);
            m_ListVideoAction.Add(actionData);
        }
    }

    /// <summary>
    /// Fills identity, length, name and URL only and does not touch m_ListVideoAction, so a new
    /// segment built this way has no actions and IsContainsEndAction returns false for it.
    /// </summary>
    public void ConvertToThis(Q_PlayPageInfo videoInfo)
    {
        m_videoId = System.Convert.ToInt64(videoInfo.data.videoId);
        m_VideoLength = videoInfo.data.duration;
        m_VideoName = videoInfo.data.name;
        m_VideoUrl = videoInfo.data.playUrl;
        m_IsPlaying = false;
        m_PlayingProgress = 0.0f;

        if (System.Enum.IsDefined(typeof(FenmeLixVideoType), videoInfo.data.type))
        {
            m_VideoType = (FenmeLixVideoType)System.Enum.Parse(typeof(FenmeLixVideoType), videoInfo.data.type);
        }
    }

    public void SetPlayingState(bool isPlaying)
    {
        m_IsPlaying = isPlaying;
    }

    public void SetPlayingProgress(float progress)
    {
        m_PlayingProgress = progress;
    }

    public FenmeLixVideoActionData GetActionDataById(long id)
    { 
        return m_ListVideoAction.FirstOrDefault(t => id == t.m_ActionId);
    }

    /// <summary>
    /// True when at least one action parsed as end; false for an empty list.
    /// </summary>
    public bool IsContainsEndAction()
    {
        return m_ListVideoAction.Any(t => t.m_ActionType == FenmeLixVideoActionType.end);
    }

    public void ResetVideoAction()
    {
        for (int i = 0; i < m_ListVideoAction.Count; ++i)
        {
            m_ListVideoAction[i].ResetAction();
        }
    }

    /// <summary>
    /// Every call throws NotSupportedException, so comparing two segments through IComparable, as a
    /// default sort of two or more segments does, throws.
    /// </summary>
    public int CompareTo(FenmeLixVideoSegmentData other)
    {
        throw new System.NotSupportedException();
    }
    #endregion
}
