/*
 * Shows a default texture on a material, then fetches a JSON description; when its status is 1, it
 * downloads the referenced asset bundle, applies the bundle's first texture and instantiates its
 * GameObjects. Any download error, and quitting the application, put the default texture back.
 */
using Newtonsoft.Json;
using UnityEngine;

public class SceneDecoration : MonoBehaviour
{
    public Material m_material;
    public Texture2D m_DefaultTex;
    // Use this for initialization
    void Start()
    {
        //先放一张默认设计图
        m_material.mainTexture = m_DefaultTex;
        DownLoadManager.GetInstance().GetString(JsonDataManager.GetInstance().GetResourceJsonUrl(), OnTextLoad, OnError);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTextLoad(string text)
    {
        FenmeLixUtility.LogInfomation(text);
        DecorationData decorationData = JsonConvert.DeserializeObject<DecorationData>(text);
        if (decorationData == null)
        {
            FenmeLixUtility.LogInfomation("decorationData is null");
            return;
        }

        // Only status 1 leads to a bundle download; any other status leaves the default texture in
        // place.
        if (decorationData.Status == 1)
        {
            DownLoadManager.GetInstance().GetAssetBundleOrCache(decorationData.Data.GetUnityUrl(), OnAssetBundleLoad, OnError);
        }
        else
        {
            FenmeLixUtility.LogInfomation("decoration resource expiration.");
        }
    }

    private void OnAssetBundleLoad(AssetBundle assetBundle)
    {
        Texture2D[] texArray = assetBundle.LoadAllAssets<Texture2D>();
        if (texArray != null && texArray.Length > 0)
        {
            m_material.mainTexture = texArray[0];
        }

        //加载特效
        GameObject[] AllGoArray = assetBundle.LoadAllAssets<GameObject>();
        for (int i = 0; i < AllGoArray.Length; i++)
        {
            Instantiate(AllGoArray[i], Vector3.zero, Quaternion.identity);
        }

        // Unload(false) frees the bundle itself but keeps the loaded assets, so the applied
        // texture and the spawned objects stay valid.
        assetBundle.Unload(false);
    }

    private void OnError(string error)
    {
        m_material.mainTexture = m_DefaultTex;
        Debug.Log("Download error!");
    }

    //退出程序回归原图
    void OnApplicationQuit()
    {
        m_material.mainTexture = m_DefaultTex;
    }
}
