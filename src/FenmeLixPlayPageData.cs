/*
 * Builds one play-page model from one of three sources: a play-page response, a main video info
 * object, or a ready-made segment list. Each response overload copies the error code and message,
 * id, piece count, length and title into the properties and appends segment objects to
 * m_ListVideo. The constructors only call the matching ConvertToThis overload. GetPlayingVideo
 * then picks a segment out of that list.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public class FenmeLixPlayPageData
{
    public long m_VideoId { get; set; }
    public int m_ErrorCode { get; set; }
    public string m_ErrorMsg { get; set; }

    public float m_VideoLength { get; set; }
    public float m_VideoCount { get; set; }//总片数/总集数
    public string m_VideoName { get; set; }

    public string m_VideoType { get; set; }//直播还是点播
    public string m_VideoBriefInfo { get; set; }

    /// <summary>
    /// Created on declaration so the response overloads can append without a null check. Those
    /// overloads add rather than clear, so calling one twice on the same object doubles the
    /// segments. The list overload replaces the list instead.
    /// </summary>
    public IList<FenmeLixVideoSegmentData> m_ListVideo = new List<FenmeLixVideoSegmentData>();//当前片段列表


    public FenmeLixPlayPageData() { }

    public FenmeLixPlayPageData(Q_PlayPageInfo pageInfo)
    {
        this.ConvertToThis(pageInfo);
    }
    public FenmeLixPlayPageData(P_MainVideoInfo vInfo)
    {
        this.ConvertToThis(vInfo);
    }
    public FenmeLixPlayPageData(List<FenmeLixVideoSegmentData> listVideo)
    {
        this.ConvertToThis(listVideo);
    }


    public void ConvertToThis(Q_PlayPageInfo pageInfo)
    {
        // These two type values read the nested ddInfo block, which can hold several pieces. Any
        // other type is treated as one video: the count is forced to 1 and a single segment is
        // built from the whole page info.
        if (pageInfo.data.type == "VOD_DD" || pageInfo.data.type == "VOD_COURSE_DD")
        {
            this.m_ErrorCode = pageInfo.data.ddInfo.api_code;
            this.m_ErrorMsg = pageInfo.data.ddInfo.msg;
            this.m_VideoId = Convert.ToInt64(pageInfo.data.ddInfo.info.id);//使用id而不是vid
            this.m_VideoCount = pageInfo.data.ddInfo.info.pieces;
            this.m_VideoLength = pageInfo.data.ddInfo.info.time;
            this.m_VideoName = pageInfo.data.ddInfo.info.title;
            this.m_VideoBriefInfo = pageInfo.data.ddInfo.info.detail;

            for (int i = 0; i < pageInfo.data.ddInfo.data.Length; ++i)
            {
                var videoData = new FenmeLixVideoSegmentData(pageInfo.data.ddInfo.data[i]);
                this.m_ListVideo.Add(videoData);
            }
        }
        else
        {
            this.m_ErrorCode = pageInfo.errno;
            this.m_ErrorMsg = pageInfo.errmsg;
            this.m_VideoId = Convert.ToInt64(pageInfo.data.videoId);//使用id而不是vid
            this.m_VideoCount = 1;
            this.m_VideoLength = pageInfo.data.duration;
            this.m_VideoName = pageInfo.data.name;

            // Only this branch sets m_VideoType, and only the ddInfo branch sets m_VideoBriefInfo,
            // so the other field keeps its default.
            this.m_VideoType = pageInfo.data.type;//直播还是点播

            var videoData = new FenmeLixVideoSegmentData(pageInfo);
            this.m_ListVideo.Add(videoData);
        }
    }

    public void ConvertToThis(P_MainVideoInfo vInfo)
    {
        this.m_ErrorCode = vInfo.api_code;
        this.m_ErrorMsg = vInfo.msg;
        this.m_VideoId = Convert.ToInt64(vInfo.info.id);//使用id而不是vid
        this.m_VideoCount = vInfo.info.pieces;
        this.m_VideoLength = vInfo.info.time;
        this.m_VideoName = vInfo.info.title;
        this.m_VideoBriefInfo = vInfo.info.detail;

        for (int i = 0; i < vInfo.data.Length; ++i)
        {
            var videoData = new FenmeLixVideoSegmentData(vInfo.data[i]);
            this.m_ListVideo.Add(videoData);
        }
    }

    public void ConvertToThis(List<FenmeLixVideoSegmentData> listVideo)
    {
        // Stores the caller's list itself, so later changes to it show here. All other fields keep
        // their defaults.
        this.m_ListVideo = listVideo;
    }

    public FenmeLixVideoSegmentData GetPlayingVideo()
    {
        // Returns null when the list is empty or no segment has m_IsPlaying set.
        return this.m_ListVideo.FirstOrDefault(t => t.m_IsPlaying);
    }
}
