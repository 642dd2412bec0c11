/*
 * Keeps the latest recommendation data in a static Instance, set on Awake, for the recommend page.
 */
using UnityEngine;

/// <summary>
/// 相关推荐数据的管理：播放结束时请求，推荐页显示
/// </summary>
public class RecommendPageDataManger : MonoBehaviour
{
    public static RecommendPageDataManger Instance;
    public static string RecommendLimit = "4";   //请求的推荐条数，与推荐页的格子数相同
    public Recommend_PageData m_data;

    void Awake()
    {
        Instance = this;
    }
}
