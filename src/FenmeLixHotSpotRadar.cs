/*
 * Hotspot variant that shows or hides a MeshRenderer according to m_RadarShow, and sets its
 * Animator's IsPlay flag when SetTimer receives a non-empty time. It replaces the base lifecycle:
 * it has no click handling, no hide timer and no video-play subscription, and disabling only turns
 * IsPlay off.
 */
using System;
using System.Collections;
using UnityEngine;


public class FenmeLixHotSpotRadar : FenmeLixHotSpotItemBase
{

    private bool m_IsShow ;
    public Animator m_Animator;
    void Start()
    {
        
    }

    public override void Update()
    {

    }

    public override void OnEnable()
    {
    }

    /// <summary>
    /// Ends after the 0.1 s wait, so none of the base steps that follow it run: no listeners, no
    /// visibility pass and no fade-in.
    /// </summary>
    public override IEnumerator Init(FenmeLixVideoActionData actionInfo, FenmeLixVideoHotSpotData hotSpotInfo)
    {
        if (actionInfo != null && hotSpotInfo != null)
        {
            m_ActionInfo = actionInfo;
            m_HotSpotInfo = hotSpotInfo;
            JudgeAutoShow();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override void OnDisable()
    {
        if (m_Animator)
        {
            m_Animator.SetBool("IsPlay", false);
        }
    }

    public override void JudgeAutoShow()
    {
        // Any value other than show or hide throws ArgumentOutOfRangeException.
        switch (m_HotSpotInfo.m_RadarShow)
        {
            case FenmeLixHotSpotShowType.show:
                SetEnabled(true);
                break;
            case FenmeLixHotSpotShowType.hide:
                SetEnabled(false);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void RemoveListener()
    {
     
    }

    public override void SetTimer(string strTime, bool isForward)
    {
        if (string.IsNullOrEmpty(strTime))
        {
            return;
        }

        if (m_Animator)
        {
            m_Animator.SetBool("IsPlay", true);
        }
    }

    private void SetEnabled(bool enable)
    {
        // Only the first active MeshRenderer found, on this object before its children, is
        // toggled.
        var renderer = GetComponentInChildren<MeshRenderer>();
        if (renderer != null)
        {
            renderer.enabled = enable;
        }
    }
}
