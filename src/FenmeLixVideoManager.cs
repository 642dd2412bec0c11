/*
 * Holds the shared playback state for interactive video: the current page with its ordered segment
 * list, the segment playing, the last action, and a linked list used as a history stack of pages.
 * InitPlayPageData rebuilds the page from server data when the action is play, pause_play or end.
 * For next, back or skip it only replaces the current segment's URL, so CurrentPlayAction must be
 * set before that call. SaveVideoInfo sets the action to skip and pushes the page,
 * SetCurrentVideoByHotSpotInfo swaps in a branch page, and RestHotSpotVideoData resets everything
 * to play.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VR Video 播放管理器
/// </summary>
public class FenmeLixVideoManager : Singleton<FenmeLixVideoManager>
{
    public LinkedList<FenmeLixPlayPageData> LinkListPlayPageVideo = new LinkedList<FenmeLixPlayPageData>();  //播放历史栈
    public long MainVideoId;
    public FenmeLixVideoType CurVideoType;
    public FenmeLixPlayPageData CurrentPlayPageData;
    public FenmeLixVideoSegmentData CurrentPlayVideo;
    public FenmeLixVideoActionData CurSkipActionInfo;
    public FenmeLixVideoActionType CurrentPlayAction;

    public FenmeLixVideoSegmentData GetNextVideo(FenmeLixVideoSegmentData videoInfo)
    {
        // Linear scan using ==; returns the segment after videoInfo, or null if it is last or not
        // on the page. Example: with [A, B, C], A gives B and C gives null. CurrentPlayPageData
        // must be non-null.
        for (int i = 0; i < CurrentPlayPageData.m_ListVideo.Count; i++)
        {
            if (CurrentPlayPageData.m_ListVideo[i] == videoInfo)
            {
                return i == CurrentPlayPageData.m_ListVideo.Count - 1 ? null : CurrentPlayPageData.m_ListVideo[i + 1];
            }
        }

        return null;
    }

    public void AddVideoToLinkList()
    {
        if (CurrentPlayPageData != null)
        {
            // A null page is skipped rather than pushed.
            LinkListPlayPageVideo.AddLast(CurrentPlayPageData);
        }
    }

    //保存视频播放状态
    public void SaveVideoInfo(bool isPlaying,int seekPosition)
    {
        // Marks skip so the next InitPlayPageData keeps the current page and only updates the URL.
        CurrentPlayAction = FenmeLixVideoActionType.skip;

        if (CurrentPlayVideo != null)
        {
            CurrentPlayVideo.SetPlayingState(isPlaying);
            CurrentPlayVideo.SetPlayingProgress(seekPosition);
        }
        Debug.Log("此时的播放进度-----------:>" + seekPosition);
        if (CurrentPlayPageData != null)
        {
            LinkListPlayPageVideo.AddLast(CurrentPlayPageData);
        }
    }

    public void SetCurrentVideoByHotSpotInfo(FenmeLixVideoHotSpotData hotSpotInfo)
    {
        if (hotSpotInfo == null || hotSpotInfo.m_ListBranchVideo.Count <= 0)
        {
            Debug.Log("No Branch Video Exit!");
            return;
        }

        //插入一个支线剧情
        CurrentPlayVideo = hotSpotInfo.m_ListBranchVideo[0];
        // The branch page replaces the current page entirely; the previous page survives only if
        // it was pushed to the history list first.
        CurrentPlayPageData = new FenmeLixPlayPageData(hotSpotInfo.m_ListBranchVideo);
    }

    public void InitPlayPageData(Q_PlayPageInfo pageInfo)
    {
        // VOD_LIVE pages leave all playback state unchanged.
        if (pageInfo.data.type != Convert.ToString(FenmeLixVideoType.VOD_LIVE))
        {
        switch (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayAction)
        {
            case FenmeLixVideoActionType.play:
            case FenmeLixVideoActionType.pause_play:
            case FenmeLixVideoActionType.end:

                Singleton<FenmeLixVideoManager>.Instance.CurrentPlayPageData = new FenmeLixPlayPageData(pageInfo);

                if (Singleton<FenmeLixVideoManager>.Instance.CurrentPlayPageData.m_ListVideo.Count > 0)
                {
                    Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo = Singleton<FenmeLixVideoManager>.Instance.CurrentPlayPageData.m_ListVideo[0];
                }
                // Set even when the list is empty, in which case CurrentPlayVideo keeps its
                // previous value.
                MainVideoId = CurrentPlayPageData.m_VideoId;
                // Enum.Parse throws if the type string is not a member name of FenmeLixVideoType.
                CurVideoType = (FenmeLixVideoType)System.Enum.Parse(typeof(FenmeLixVideoType), pageInfo.data.type);
                break;
            case FenmeLixVideoActionType.next:
            case FenmeLixVideoActionType.back:
            case FenmeLixVideoActionType.skip:
                // Rewrites the incoming type to VOD_DD without touching CurVideoType;
                // CurrentPlayVideo must be non-null here.
                pageInfo.data.type = Convert.ToString(FenmeLixVideoType.VOD_DD);
                Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo.m_VideoUrl = pageInfo.data.playUrl;
                break;
        }
        }
    }

    public void RestHotSpotVideoData()
    {
        this.LinkListPlayPageVideo.Clear();
        this.CurrentPlayPageData = null;
        this.CurrentPlayVideo = null;
        // play makes the next InitPlayPageData build a fresh page.
        this.CurrentPlayAction = FenmeLixVideoActionType.play;
    }
}
