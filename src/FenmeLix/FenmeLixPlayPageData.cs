/*
 * Builds a page-level video description from one of three sources: a Q_PlayPageInfo response, a
 * P_MainVideoInfo, or a ready list of segments. Each constructor hands its argument to the
 * matching ConvertToThis overload. That overload fills the header fields and turns the source's
 * entries into FenmeLixVideoSegmentData items in m_ListVideo. GetPlayingVideo later finds the
 * current segment in that list through the m_IsPlaying flag each segment carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace FenmeLix
{
    public class FenmeLixPlayPageData
    {
        public FenmeLixPlayPageData()
        {
            
        }
        
        public FenmeLixPlayPageData(Q_PlayPageInfo pageInfo)
        {
            this.ConvertToThis(pageInfo);
        }
        
        public FenmeLixPlayPageData(P_MainVideoInfo vInfo)
        {
            this.ConvertToThis(vInfo);
        }
        
        /// <summary>
        /// Keeps the caller's list itself rather than a copy, because ConvertToThis only assigns
        /// the reference.
        /// </summary>
        public FenmeLixPlayPageData(List<FenmeLixVideoSegmentData> listVideo)
        {
            this.ConvertToThis(listVideo);
        }
        
        public long                     m_VideoId                   {get;set;}
        public int                      m_ErrorCode                 {get;set;}
        public string                   m_ErrorMsg                  {get;set;}
        public float                    m_VideoLength               {get;set;}
        public float                    m_VideoCount                {get;set;}
        public string                   m_VideoName                 {get;set;}
        public string                   m_VideoType                 {get;set;}
        public string                   m_VideoBriefInfo            {get;set;}

        /// <summary>
        /// Starts empty. The Q_PlayPageInfo and P_MainVideoInfo conversions append to it, while the
        /// list overload swaps it out entirely.
        /// </summary>
        public IList<FenmeLixVideoSegmentData> m_ListVideo = new List<FenmeLixVideoSegmentData>();

        /// <summary>
        /// Chooses the layout by data.type. The "VOD_DD" case reads the nested ddInfo block with
        /// many segments; any other type reads the flat fields as one video.
        /// </summary>
        public void ConvertToThis(Q_PlayPageInfo pageInfo)
        {
            if(pageInfo.data.type == "VOD_DD")
            {
                m_ErrorCode             = pageInfo.data.ddInfo.api_code;
                m_ErrorMsg              = pageInfo.data.ddInfo.msg;
                // The id must convert to a long, or Convert.ToInt64 throws and the object is left
                // with only the error fields filled.
                m_VideoId               = Convert.ToInt64(pageInfo.data.ddInfo.info.id);
                m_VideoCount            = pageInfo.data.ddInfo.info.pieces;
                m_VideoLength           = pageInfo.data.ddInfo.info.time;
                m_VideoName             = pageInfo.data.ddInfo.info.title;
                m_VideoBriefInfo        = pageInfo.data.ddInfo.info.detail;

                // Segments are appended, not replaced, so converting twice into one instance
                // doubles the list.
                for (int i = 0; i < pageInfo.data.ddInfo.data.Length; i++)
                {
                    FenmeLixVideoSegmentData tempData = new FenmeLixVideoSegmentData(pageInfo.data.ddInfo.data[i]);
                    this.m_ListVideo.Add(tempData);
                }
            }
            else
            {
                m_ErrorCode             = pageInfo.errno;
                m_ErrorMsg              = pageInfo.errmsg;
                m_VideoId               = Convert.ToInt64(pageInfo.data.videoId);
                // A non-VOD_DD page is one video, so the count is fixed at 1 and the whole page
                // becomes its single segment, which also carries the play URL. m_VideoBriefInfo
                // stays unset on this path, and m_VideoType is set only here.
                m_VideoCount            = 1;
                m_VideoLength           = pageInfo.data.duration;
                m_VideoName             = pageInfo.data.name;
                m_VideoType             = pageInfo.data.type;
                FenmeLixVideoSegmentData tempData = new FenmeLixVideoSegmentData(pageInfo);
                this.m_ListVideo.Add(tempData);
            }
        }


        /// <summary>
        /// Reads the same fields as the VOD_DD branch, but from a P_MainVideoInfo directly.
        /// m_VideoType stays unset, and data must be non-null because its Length is read.
        /// </summary>
        public void ConvertToThis(P_MainVideoInfo vInfo)
        {
            m_ErrorCode             = vInfo.api_code;
            m_ErrorMsg              = vInfo.msg;
            m_VideoId               = Convert.ToInt64(vInfo.info.id);
            m_VideoCount            = vInfo.info.pieces;
            m_VideoLength           = vInfo.info.time;
            m_VideoName             = vInfo.info.title;
            m_VideoBriefInfo        = vInfo.info.detail;

            for (int i = 0; i < vInfo.data.Length; i++)
            {
                FenmeLixVideoSegmentData tempData = new FenmeLixVideoSegmentData(vInfo.data[i]);
                this.m_ListVideo.Add(tempData);
            }
        }


        /// <summary>
        /// Only the list is replaced; the header fields keep whatever values they had, which are
        /// defaults on a fresh instance.
        /// </summary>
        public void ConvertToThis(List<FenmeLixVideoSegmentData> listVideo)
        {
            this.m_ListVideo = listVideo;
        }

        /// <summary>
        /// Returns the first segment whose m_IsPlaying is set, or null when none is.
        /// </summary>
        public FenmeLixVideoSegmentData GetPlayingVideo()
        {
            return m_ListVideo.FirstOrDefault(t => t.m_IsPlaying);
        }
      
    }
}
