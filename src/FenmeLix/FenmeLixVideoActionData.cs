/*
 * Turns a D_Video_ActionInfo into an action at a point in a video, with its timing, skip target
 * and a list of hotspots built from the info's additions. Lookups find a hotspot by its own id or
 * by its target id. ResetAction clears the timer and each hotspot's scene state.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace FenmeLix
{
    public class FenmeLixVideoActionData
    {
        public FenmeLixVideoActionData()
        {
            
        }
        
        public FenmeLixVideoActionData(D_Video_ActionInfo actionInfo)
        {
            this.ConvertToThis(actionInfo);
        }

        public long                         m_ActionId                  {get;set;}
        public FenmeLixVideoActionType          m_ActionType                {get;set;}
        public float                        m_ActionTime                {get;set;}
        public float                        m_PausedTime                {get;set;}
        public float                        m_SkipTimeleft              {get;set;}
        public long                         m_SkipTargetId              {get;set;}
        public FenmeLixVideoType                m_SkipTargetType            {get;set;}
        public float                        m_Timer                     {get;set;}
        public bool                         m_IsPlay                    {get;set;}
        public int                          m_SeekPosition              {get;set;}
        public IList<FenmeLixVideoHotSpotData>  m_ListHotSpot = new List<FenmeLixVideoHotSpotData>();
        
        public void ConvertToThis(D_Video_ActionInfo actionInfo)
        {
            m_ActionId              = actionInfo.id;
            // Floored to a whole number, so 12.7 becomes 12.
            m_ActionTime            = Mathf.Floor(actionInfo.time);
            m_PausedTime            = actionInfo.pause;
            m_SkipTargetId          = Convert.ToInt64(actionInfo.skipTo);
            // Starts at the same pause value as m_PausedTime; ResetAction does not restore it.
            m_SkipTimeleft          = actionInfo.pause;
            m_Timer                 = 0;
            // Parses only an exact, case-sensitive name match. Otherwise m_ActionType keeps its
            // previous value, which is the enum's zero value on a new instance.
            if (Enum.IsDefined(typeof(FenmeLixVideoActionType), actionInfo.action))
            {
                m_ActionType = (FenmeLixVideoActionType)Enum.Parse(typeof(FenmeLixVideoActionType), actionInfo.action);
            }
            
            
            // A null additions array leaves the action with no hotspots instead of failing.
            if (actionInfo.additions == null)
                return;
            
            for (int i = 0; i < actionInfo.additions.Length; i++)
            {
                FenmeLixVideoHotSpotData tempData = new FenmeLixVideoHotSpotData(actionInfo.additions[i]);
                this.m_ListHotSpot.Add(tempData);
            }

        }

        public FenmeLixVideoHotSpotData GetHotSpotInfoByTargetId(long id)
        {
            // Matches on the hotspot's target id. Returns null when none matches, and only the
            // first of several matches.
            return this.m_ListHotSpot.FirstOrDefault(t => id == t.m_TargetId);
        }
        
        public FenmeLixVideoHotSpotData GetHotSpotInfoById(long id)
        {
            return this.m_ListHotSpot.FirstOrDefault(t => id == t.m_HotSpotId);
        }


        /// <summary>
        /// Resets m_Timer and every hotspot, leaving m_SkipTimeleft and the parsed fields
        /// untouched.
        /// </summary>
        public void ResetAction()
        {
            this.m_Timer = 0;
            for (int i = 0; i < this.m_ListHotSpot.Count; i++)
            {
                this.m_ListHotSpot[i].Reset();
            }
        }

    }
}
