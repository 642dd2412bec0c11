/*
 * Represents one playable video segment. It is built either from a P_VideoSegmentInfo, which
 * brings a list of timed actions, or from a Q_PlayPageInfo, which brings a play URL and type.
 * Callers set the playing state and progress, and FenmeLixPlayPageData.GetPlayingVideo reads
 * m_IsPlaying to find the current segment. Actions can be looked up by id, checked for an end
 * action, and reset together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenmeLix
{
    public class FenmeLixVideoSegmentData
    {
        public long                             m_videoId                   {get;set;}
        public float                            m_VideoLength               {get;set;}
        public string                           m_VideoName                 {get;set;}
        public string                           m_VideoUrl                  {get;set;}
        public FenmeLixVideoType                    m_VideoType                 {get;set;}
        public float                            m_PlayingProgress           {get;set;}
        public bool                             m_IsPlaying                 {get;set;}

        public List<FenmeLixVideoActionData>        m_ListVideoAction = new List<FenmeLixVideoActionData>();

        public FenmeLixVideoSegmentData()
        {
            
        }
        
        public FenmeLixVideoSegmentData(P_VideoSegmentInfo vedioInfo)
        {
            this.ConvertToThis(vedioInfo);
        }

        public FenmeLixVideoSegmentData(Q_PlayPageInfo vedioInfo)
        {
            this.ConvertToThis(vedioInfo);
        }
        
        public void ConvertToThis(P_VideoSegmentInfo videoInfo)
        {
            m_videoId                   = Convert.ToInt64(videoInfo.vid);
            m_VideoLength               = videoInfo.time;
            m_VideoName                 = videoInfo.title;
            // This source carries no type or URL, so the type is fixed to VOD_DD and m_VideoUrl
            // stays null.
            m_VideoType                 = FenmeLixVideoType.VOD_DD;
            
            m_IsPlaying                 = false;
            m_PlayingProgress           = 0;

            // nodes must be non-null; each node becomes an action appended to m_ListVideoAction.
            for (int i = 0; i < videoInfo.nodes.Length; i++)
            {
                FenmeLixVideoActionData tempData = new FenmeLixVideoActionData(videoInfo.nodes[i]);
                this.m_ListVideoAction.Add(tempData);
            }
        }

        public void ConvertToThis(Q_PlayPageInfo videoInfo)
        {
            m_videoId                   = Convert.ToInt64(videoInfo.data.videoId);
            m_VideoLength               = videoInfo.data.duration;
            m_VideoName                 = videoInfo.data.name;
            m_VideoUrl                  = videoInfo.data.playUrl;
            
            m_IsPlaying                 = false;
            m_PlayingProgress           = 0;

            // An unknown type string leaves m_VideoType at its prior value, the zero member on a
            // new instance. This path adds no actions.
            if (Enum.IsDefined(typeof(FenmeLixVideoType), videoInfo.data.type))
            {
                m_VideoType             = (FenmeLixVideoType)Enum.Parse(typeof(FenmeLixVideoType), videoInfo.data.type);
            }
        }

        public void SetPlayingState(bool isPlaying)
        {
            this.m_IsPlaying = isPlaying;
        }

        public void SetPlayingProgress(float progress)
        {
            this.m_PlayingProgress = progress;
        }
        
        public FenmeLixVideoActionData GetActionDataById(long id)
        {
            // Returns null when no action has this id.
            return this.m_ListVideoAction.FirstOrDefault(t => id == t.m_ActionId);
        }

        public bool IsContainsEndAction()
        {
            // True if at least one action is of type end; false for an empty list.
            return this.m_ListVideoAction.Any(t => t.m_ActionType == FenmeLixVideoActionType.end);
        }

        /// <summary>
        /// Resets each action's timer and hotspots, leaving playing state and progress as they are.
        /// </summary>
        public void ResetVideoAction()
        {
            for (int i = 0; i < m_ListVideoAction.Count; i++)
            {
                this.m_ListVideoAction[i].ResetAction();
            }
        }
    }
}
