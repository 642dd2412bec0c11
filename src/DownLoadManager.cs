using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 下载管理：服务器数据通过 WWW 下载
/// </summary>
public class DownLoadManager : MonoBehaviour
{
    private static DownLoadManager pInstance;

    void Awake()
    {
        pInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static DownLoadManager GetInstance()
    {
        return pInstance;
    }

    public void GetJosnByUrl(string url, JsonDataType type, Action<JsonDataType, WWW> over_CallBack, Action<JsonDataType, WWW> error_CallBack)
    {
        StartCoroutine(LoadJson(url, type, over_CallBack, error_CallBack));
    }

    IEnumerator LoadJson(string url, JsonDataType type, Action<JsonDataType, WWW> over_CallBack, Action<JsonDataType, WWW> error_CallBack)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
            over_CallBack(type, www);
        else
            error_CallBack(type, www);
    }
}
