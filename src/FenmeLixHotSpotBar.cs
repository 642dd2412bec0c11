/*
 * Places a marker on a timeline bar for each action in the current video segment and colours the
 * markers by playback progress. ShowBar walks the segment's actions in order and stops at the
 * first end, back or next action. On its first visit to an action it creates and positions that
 * action's marker, and on later visits it sets the marker white or blue. After a full pass,
 * ShowBar schedules itself again one second later, and Update also schedules it.
 */
using System.Collections.Generic;
using HotSpot;
using UnityEngine;
using UnityEngine.UI;

public class FenmeLixHotSpotBar : MonoBehaviour 
{
    public GameObject m_SpotBar;
    public Sprite m_WhiteSprite;
    public Sprite m_BlueSprite;
    public float m_MinPosX = 1;
    public float m_MaxPosX = 49;
    void Start () 
	{

    }
	
	void Update () 
    {
	    Invoke("ShowBar",1F);
	}

    public void ShowBar()
    {
        FenmeLixVideoSegmentData m_CurrentVideoSegment = Singleton<FenmeLixVideoManager>.Instance.CurrentPlayVideo;
        if (m_CurrentVideoSegment == null)
        {
            return;
        }

        List<FenmeLixVideoActionData> m_Items = m_CurrentVideoSegment.m_ListVideoAction;
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i].m_ActionType == FenmeLixVideoActionType.end ||
                m_Items[i].m_ActionType == FenmeLixVideoActionType.back ||
                m_Items[i].m_ActionType == FenmeLixVideoActionType.next)
            {
                // Returning here also skips the rescheduling call at the end of ShowBar.
                return;
            }
            else
            {
                // The position is the action's share of the segment length scaled to 50 and
                // clamped to the min and max. For example, an action at 30 in a 120-long segment
                // gives 12.5, and an action at 0 gives 0, which clamps to 1.
                var width = 50*m_Items[i].m_ActionTime/m_CurrentVideoSegment.m_VideoLength;
                var posX = Mathf.Clamp(width, m_MinPosX, m_MaxPosX);
                var target = new Vector3(posX, -2.1f, 0);
                if (m_Items[i].m_ActionBar == null)
                {
                    // A newly created marker is positioned now but gets its sprite only on a later
                    // pass.
                    m_Items[i].m_ActionBar = Instantiate(m_SpotBar, Vector3.zero, Quaternion.identity) as GameObject;
                    m_Items[i].m_ActionBar.transform.SetParent(transform);
                    var transComp = m_Items[i].m_ActionBar.transform as RectTransform;
                    SetupTransform(transComp);
                    transComp.anchoredPosition3D = target;
                }
                else if (0.001f*m_Items[i].m_SeekPosition >= m_Items[i].m_ActionTime)
                {
                    // White means 0.001 times m_SeekPosition has reached m_ActionTime; for
                    // example, 45000 against 45 is white. Blue means the action is still ahead.
                    m_Items[i].m_ActionBar.GetComponent<Image>().sprite = m_WhiteSprite;
                }
                else
                {
                    m_Items[i].m_ActionBar.GetComponent<Image>().sprite = m_BlueSprite;
                }
            }
        }

        Invoke("ShowBar", 1F);
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="rectTransform">RectTransform.</param>
    void SetupTransform(RectTransform rectTransform)
    {
        // This resets the marker's local transform under its new parent. The caller sets
        // anchoredPosition3D afterwards, so this zeroing does not override the final position.
        rectTransform.localPosition = Vector3.zero;
        rectTransform.anchoredPosition = Vector2.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.localRotation = Quaternion.identity;
        // Moving the marker to the last sibling draws it above the bar's earlier children.
        rectTransform.SetAsLastSibling();
    }
}
