/*
 * Keeps the last-awoken instance in a static field and returns entries from m_data by two nested
 * indexes, without bounds checks.
 */
using UnityEngine;
/// <summary>
/// 首页数据的管理
/// </summary>
public class FirstPageDataManger : MonoBehaviour {

    public static FirstPageDataManger Instance;
    public PageDataInfo m_data;
    // Use this for initialization
    private void Awake()
    {
        Instance = this;
    }


    public PageDataDetail GetDataByIndex(int index1,int index2)
    {
        return m_data.data[index1].data[index2];
    }
}
