using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 下载管理：服务器数据、图片和资源包都通过 WWW 下载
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

    void SetSprite(Image image, Texture2D tex)
    {
        // 下载期间离开了场景
        if (image == null)
            return;
        image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    IEnumerator Load(string url, Action<WWW> over_CallBack, Action<WWW> error_CallBack)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
            over_CallBack(www);
        else
            error_CallBack(www);
    }
}
