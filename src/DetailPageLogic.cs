/*
 * Logs the name of the detail item held in the global data once the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 详情页面逻辑脚本
/// </summary>
public class DetailPageLogic : MonoBehaviour
{
    void Start()
    {
        string title = GlobleData.GetInstance().m_pDetailItemData.name;

        Debug.Log("dddddddddddddddd" + title);
    }

    void Update()
    {
        
    }

	
}
