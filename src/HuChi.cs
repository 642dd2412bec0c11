/*
 * Decides whether hotspot items should be shown. Cheak records whether any linked object is active
 * in the hierarchy and whether any hotspot is marked to show on the radar, and Show then returns
 * true only when a hotspot is showable and no linked object is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[System.Serializable]
public class HuChi
{
    public List<GameObject> m_objList = new List<GameObject>();
    public bool m_HotSpotItemList;
    public bool m_2DTips;
    public HuChi()
    {
        m_HotSpotItemList = false;
        m_2DTips = false;
        
    }
    public bool Show()
    {
        if (m_2DTips)
        {
            return false;
        }
        if (m_HotSpotItemList && m_2DTips == false)
        {
            return true;
        }
        return false;
    }
    public void Cheak(List<FenmeLixHotSpotItemBase> List)
    {
        // Reset before the scan so a tip that has gone inactive no longer blocks showing.
        m_2DTips = false;
        foreach (var item in m_objList)
        {
            if (item.activeInHierarchy)
            {
                m_2DTips = true;
            }
        }
        if (List != null)
        {
            if (List.Any(t => t.m_HotSpotInfo != null && t.m_HotSpotInfo.m_RadarShow == FenmeLixHotSpotShowType.show))
            {
                m_HotSpotItemList = true;
            }
            else
            {
                m_HotSpotItemList = false;
            }
        }
        else
        {
            m_HotSpotItemList = false;
        }
    }
}
