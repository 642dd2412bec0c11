/*
 * Holds one hotspot shown during a video, converted from a D_HotSpotInfo: its position, timing,
 * display options, the video or link it leads to, and any branch videos. ConvertToThis copies the
 * plain fields and parses string codes into enums when they name a member. It also builds one
 * FenmeLixVideoSegmentData per branch node. The three GameObject properties and m_IsShowInScene
 * are runtime scene state that Reset clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenmeLix
{
    public class FenmeLixVideoHotSpotData
    {
        public FenmeLixVideoHotSpotData()
        {
            
        }
        
        public FenmeLixVideoHotSpotData(D_HotSpotInfo hotSpotInfo)
        {
            this.ConvertToThis(hotSpotInfo);
        }
        
        public long                         m_HotSpotId                 {get;set;}
        public FenmeLixHotSpotType              m_HotSpotType               {get;set;}
        public float                        m_DurationTime              {get;set;}
        public FenmeLixHotSpotShowType          m_IsTips                    {get;set;}
        public FenmeLixHotSpotAutoShowType      m_IsAutoShow                {get;set;}
        public FenmeLixVideoTransitionType      m_TransitionType            {get;set;}
        public D_Longlatitude               m_Transform                 {get;set;}
        public FenmeLixVideoActionType          m_HotSpotAction             {get;set;}
        public long                         m_TargetId                  {get;set;}
        public long                         m_BackVideoId               {get;set;}
        public float                        m_BackVideoSeekPosition     {get;set;}
        public FenmeLixVideoType                m_TargetVideoType           {get;set;}
        public string                       m_TargetName                {get;set;}
        public float                        m_TargetLength              {get;set;}
        public string                       m_TargetDescription         {get;set;}
        public bool                         m_IsShowInScene             {get;set;}
        public string                       m_Url                       {get;set;}
        public float                        m_Timer                     {get;set;}
        /// <summary>
        /// Scene objects attached elsewhere; Reset drops these references without destroying the
        /// objects.
        /// </summary>
        public GameObject                   m_Object                    {get;set;}
        public GameObject                   m_RadarObject               {get;set;}
        public GameObject                   m_HotSpotAreaObject         {get;set;}
        public bool                         m_IsSpeechRecognition       {get;set;}
        public bool                         m_IsRootDialog              {get;set;}
        public long                         m_extFromNode               {get;set;}
        public long                         m_extFromObject             {get;set;}
        public bool                         m_IsMine                    {get;set;}
        public bool                         m_IsSysVoice                {get;set;}
        
        /// <summary>
        /// Filled from branch_nodes in order, and appended to on each conversion.
        /// </summary>
        public List<FenmeLixVideoSegmentData>   m_ListBranchVideo = new List<FenmeLixVideoSegmentData>();

        public void ConvertToThis(D_HotSpotInfo hotSpotInfo)
        {
            m_HotSpotId                 = hotSpotInfo.id;
            m_DurationTime              = hotSpotInfo.time;
            m_Transform                 = hotSpotInfo.pos;
            m_TargetId                  = Convert.ToInt64(hotSpotInfo.content.vid);
            m_TargetName                = hotSpotInfo.content.title;
            m_TargetLength              = hotSpotInfo.content.time;
            // ocontent feeds both m_TargetDescription and m_Url, so the two hold the same string
            // after conversion.
            m_TargetDescription         = hotSpotInfo.content.ocontent;
            // A freshly converted hotspot starts outside the scene with a zero timer.
            m_IsShowInScene             = false;
            m_Timer                     = 0;
            m_Url                       = hotSpotInfo.content.ocontent;
            // content.target becomes m_BackVideoId and content.node becomes
            // m_BackVideoSeekPosition. target must convert to a long, or Convert throws.
            m_BackVideoId               = Convert.ToInt64(hotSpotInfo.content.target);
            m_BackVideoSeekPosition     = hotSpotInfo.content.node;
            m_IsSpeechRecognition       = hotSpotInfo.suptVoice;
            m_IsRootDialog              = hotSpotInfo.isRootDialog;
            m_extFromNode               = hotSpotInfo.content.extFromNode;
            m_extFromObject             = hotSpotInfo.content.extFromObject;
            // True only for roleType 2; any other value, including 0, gives false.
            m_IsMine                    = hotSpotInfo.content.roleType == 2;
            m_IsSysVoice                = hotSpotInfo.content.isSysVoice;

            // Each string code is parsed only if it names a member exactly. An unknown code leaves
            // the property at its prior value, which is the enum's zero value on a new instance.
            if (Enum.IsDefined(typeof(FenmeLixHotSpotShowType), hotSpotInfo.tips))
            {
                m_IsTips                = (FenmeLixHotSpotShowType)Enum.Parse(typeof(FenmeLixHotSpotShowType), hotSpotInfo.tips);
            }
            if (Enum.IsDefined(typeof(FenmeLixHotSpotType), hotSpotInfo.type))
            {
                m_HotSpotType           = (FenmeLixHotSpotType)Enum.Parse(typeof(FenmeLixHotSpotType), hotSpotInfo.type);
            }

            if (Enum.IsDefined(typeof(FenmeLixHotSpotAutoShowType), hotSpotInfo.autoShow))
            {
                m_IsAutoShow            = (FenmeLixHotSpotAutoShowType)Enum.Parse(typeof(FenmeLixHotSpotAutoShowType), hotSpotInfo.autoShow);
            }

            if (Enum.IsDefined(typeof(FenmeLixVideoTransitionType), hotSpotInfo.transition))
            {
                m_TransitionType        = (FenmeLixVideoTransitionType)Enum.Parse(typeof(FenmeLixVideoTransitionType), hotSpotInfo.transition);
            }

            // vodtype and action are tested for null first because Enum.IsDefined throws on a null
            // value. tips, type, autoShow and transition get no such test, so they must be
            // non-null.
            if (hotSpotInfo.content.vodtype != null && Enum.IsDefined(typeof(FenmeLixVideoType), hotSpotInfo.content.vodtype))
            {
                m_TargetVideoType       = (FenmeLixVideoType)Enum.Parse(typeof(FenmeLixVideoType), hotSpotInfo.content.vodtype);
            }

            if (hotSpotInfo.content.action  != null && Enum.IsDefined(typeof(FenmeLixVideoActionType), hotSpotInfo.content.action))
            {
                m_HotSpotAction         = (FenmeLixVideoActionType)Enum.Parse(typeof(FenmeLixVideoActionType), hotSpotInfo.content.action);
            }
            
            // branch_nodes must be non-null because its Length is read without a check, unlike
            // additions in FenmeLixVideoActionData.
            for (int i = 0; i < hotSpotInfo.branch_nodes.Length; i++)
            {
                m_ListBranchVideo.Add(new FenmeLixVideoSegmentData(hotSpotInfo.branch_nodes[i]));
            }
            
        }
        
        /// <summary>
        /// Clears only scene state; m_Timer and the converted fields keep their values.
        /// </summary>
        public void Reset()
        {
            this.m_IsShowInScene        = false;
            this.m_Object               = null;
            this.m_RadarObject          = null;
            this.m_HotSpotAreaObject    = null;
        }
               
    }
}
