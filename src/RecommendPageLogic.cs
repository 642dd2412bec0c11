/*
 * Fills the page's slots once on Start from RecommendPageDataManger's data, in order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 相关推荐页：显示 RecommendPageDataManger 里的推荐视频，点击播放
/// </summary>
public class RecommendPageLogic : MonoBehaviour
{
    public List<CrossNode> m_crossNodeList = new List<CrossNode>();

    void Start()
    {
        Recommed_ItemData[] data = RecommendPageDataManger.Instance.m_data.data;
        // RecommendPageDataManger.Instance and its m_data must be set before Start. With 3 items
        // and 4 slots the fourth is hidden, and items beyond the slot count are never shown.
        for (int i = 0; i < m_crossNodeList.Count; i++)
        {
            // 推荐少于格子数时，多出的格子隐藏
            if (i < data.Length)
            {
                m_crossNodeList[i].InitData(data[i]);
            }
            else
            {
                m_crossNodeList[i].gameObject.SetActive(false);
            }
        }
    }
}
