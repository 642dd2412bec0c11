/*
 * Keeps a static instance that loads a JSON video list from RunApp and deserializes it with
 * Json.NET into VideoList. The count and index lookups read whatever VideoList holds, whether
 * DownLoadLocalData set it or it was assigned directly.
 */
using System;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class LocalVideoDataManger : MonoBehaviour
{
    public static LocalVideoDataManger Instance;

    public LocalVideoData[] VideoList;

    public bool ifSelect = false;

    private LocalVideoData m_curvideo;

    public LocalVideoData CurVideoData
    {
        get 
        {
            return m_curvideo;
        }

        set 
        {
            m_curvideo = value;
            
        }
    }

    private void Awake()
    {
        // Each Awake overwrites Instance, so the last component to wake is the one Instance refers
        // to.
        Instance = this;
    }

    public void DownLoadLocalData(Action<LocalVideoData[]> downOk, Action<string> downError)
    {
        string JsonData = RunApp.UnityGetLocalVideoList();
        if (!string.IsNullOrEmpty(JsonData))
        {
            VideoList = JsonConvert.DeserializeObject<LocalVideoData[]>(JsonData); //读取
            downOk(VideoList);
        }
        else//没得到的情况
        {
            // A null or empty string reaches here, and VideoList keeps its previous value.
            downError("-----------------------------DownLoadLocalData url is null!!!!!!!!");
        }
    }

    /// <summary>
    /// 获得数据量
    /// </summary>
    /// <returns></returns>
    public int GetVideoCount()
    {
        return VideoList.Length;
    }

    public LocalVideoData GetVideoDataByIndex(int index)
    {
        return VideoList[index];
    }
}
