/*
 * Runs each download as a coroutine on one persistent object. Every public method wraps Load,
 * which waits for a WWW request and then calls the success or the error callback, adapting the WWW
 * to the caller's types. FenmeLixDownload.DownloadManager.HTTP returns this same instance, so
 * calls made before Awake get null. The texture and audio helpers put the result on a UI Image or
 * pass it back with its URL, and their failures are only logged.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 下载管理：服务器数据、图片、音频和资源包都通过 WWW 下载
/// </summary>
public class DownLoadManager : MonoBehaviour
{
    private static DownLoadManager pInstance;

    void Awake()
    {
        pInstance = this;
        // Kept across scene loads so that coroutines in flight are not stopped when a scene
        // changes.
        DontDestroyOnLoad(gameObject);
    }

    public static DownLoadManager GetInstance()
    {
        return pInstance;
    }

    public void GetJosnByUrl(string url, JsonDataType type, Action<JsonDataType, WWW> over_CallBack, Action<JsonDataType, WWW> error_CallBack)
    {
        // The type argument is captured, so both callbacks tell the caller which kind of request
        // finished.
        StartCoroutine(Load(url, www => over_CallBack(type, www), www => error_CallBack(type, www)));
    }

    public void GetString(string url, Action<string> over_CallBack, Action<string> error_CallBack)
    {
        StartCoroutine(Load(url, www => over_CallBack(www.text), www => error_CallBack(www.error)));
    }

    public void GetAssetBundleOrCache(string url, Action<AssetBundle> over_CallBack, Action<string> error_CallBack)
    {
        StartCoroutine(Load(url, www => over_CallBack(www.assetBundle), www => error_CallBack(www.error)));
    }

    //网络图片显示到 Image 上
    public void Download_Texture2D(string url, Image image)
    {
        StartCoroutine(Load(url, www => SetSprite(image, www.texture), www => FenmeLixUtility.LogInfomation("image error: " + url)));
    }

    //本地图片显示到 Image 上
    public void DownLoad_Texture2DLocal(string path, Image image)
    {
        Download_Texture2D("file://" + path, image);
    }

    //热点的图片（FenmeLixDownload.DownloadManager.HTTP）：回调图片和它的地址；出错、进度和优先级热点都不用
    public void GetTexture(string url, Action<Texture2D, string> over_CallBack, Action<string, string> error_CallBack, Action<float, string> progress_CallBack, int priority)
    {
        StartCoroutine(Load(url, www => over_CallBack(www.texture, url), www => FenmeLixUtility.LogInfomation("image error: " + url)));
    }

    //热点的音频：回调音频和它的地址
    public void GetAudioClip(string url, AudioType audioType, Action<AudioClip, string> over_CallBack)
    {
        StartCoroutine(Load(url, www => over_CallBack(www.GetAudioClip(false, false, audioType), url), www => FenmeLixUtility.LogInfomation("audio error: " + url)));
    }

    void SetSprite(Image image, Texture2D tex)
    {
        // 下载期间离开了场景
        if (image == null)
            return;
        // The sprite spans the whole texture with a centered pivot, e.g. a 640x370 texture gives
        // Rect(0,0,640,370).
        image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    IEnumerator Load(string url, Action<WWW> over_CallBack, Action<WWW> error_CallBack)
    {
        WWW www = new WWW(url);
        yield return www;
        // A null or empty error string counts as success, and exactly one of the two callbacks
        // runs per request.
        if (string.IsNullOrEmpty(www.error))
            over_CallBack(www);
        else
            error_CallBack(www);
    }
}

namespace FenmeLixDownload
{
    /// <summary>
    /// 热点下载图片和音频的入口：HTTP 就是 DownLoadManager
    /// </summary>
    public static class DownloadManager
    {
        public static DownLoadManager HTTP
        {
            get { return DownLoadManager.GetInstance(); }
        }
    }
}
