/*
 * A singleton that survives scene loads, switches scenes and shows or hides a loading animation.
 * Any scene except playScene loads at once. playScene first fetches the play data for GlobleData's
 * current detail item and stores it in m_pInfo. Only then is the scene loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景切换和缓冲动画。进入播放页前先请求当前视频的播放数据。
/// </summary>
public class SceneLoading : MonoBehaviour
{
    private static SceneLoading pInstance;
    public GameObject m_pLoadingAnimation; //缓冲动画

    void Awake()
    {
        // GetInstance returns whichever SceneLoading woke last.
        pInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static SceneLoading GetInstance()
    {
        return pInstance;
    }

    public void ChangeToScene(string strScene, FenmeLixVideoTransitionType transitionType)
    {
        if (strScene != "playScene")
        {
            SceneManager.LoadScene(strScene);
            return;
        }
        VideoItemData item = GlobleData.GetInstance().m_pDetailItemData;
        // The play page loads only after its data arrives. On failure the error is logged and the
        // current scene stays.
        JsonDataManager.GetInstance().GetPlayPageData(item.contentId, item.type, JsonDataType.PlayPage, pInfo =>
        {
            GlobleData.GetInstance().m_pInfo = pInfo;
            SceneManager.LoadScene(strScene);
        }, () => FenmeLixUtility.LogInfomation("play data error: " + item.contentId));
    }

    public void PlayLoadAnimation()
    {
        m_pLoadingAnimation.SetActive(true);
    }

    public void StopLoadAnimation()
    {
        m_pLoadingAnimation.SetActive(false);
    }
}
