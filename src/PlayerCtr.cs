/*
 * Base for the play page's control panels: it holds the current player, tells Client when video is
 * paused or played, shows tip text, and handles leaving the play page. SendToAndroid picks one of
 * three paths. On the local scene it reports the end, then opens the channel or start scene. With
 * linked play-page videos and a hotspot manager it steps back to the earlier video and reports
 * nothing. Otherwise it resets hotspot data, reports progress and end, and returns by the last
 * scene name. Both report methods read m_pSpherePlayerCtrl_left, so SetMediaPlay must come first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 播放控制面板的基类：头控 PlayControlLogic、摇杆 INVRPlayerCtr、互动视频 HotSpotPlayerCtr。
/// 持有播放页当前的播放器；暂停和播放时通知 Client（热点管理等着这两个事件）；返回键上报后离开播放页。
/// </summary>
public class PlayerCtr : MonoBehaviour
{
    /// <summary>
    /// Read by SendPlayCountToAndriod and SendEndToAndriod for position and duration.
    /// </summary>
    public MediaPlayerCtrl m_pSpherePlayerCtrl_left;   //当前播放器
    public Canvas m_uiCanvas;                          //面板所在的 Canvas

    public void SetMediaPlay(MediaPlayerCtrl pMediaPlay)
    {
        m_pSpherePlayerCtrl_left = pMediaPlay;
    }

    /// <summary>
    /// Subclasses override this; pSender is not used by the base version.
    /// </summary>
    public virtual void VRPause(GameObject pSender = null)
    {
        Singleton<Client>.Instance.DoVideoPause();
    }

    public virtual void VRPlay(GameObject pSender = null)
    {
        Singleton<Client>.Instance.DoVideoPlay();
    }

    //热点暂停的倒计时进度（0-1）
    public virtual void PauseTimer(float time)
    {
    }

    /// <summary>
    /// Empty hook; subclasses with a pause countdown override it.
    /// </summary>
    public virtual void ResetPauseTimer()
    {
    }

    //显示播放面板
    public virtual void ShowPlayPanel()
    {
    }

    //Client.TipsEvent 的提示文字
    public void ShowTips(string content, bool show)
    {
        // Found by full hierarchy path on each call, so this object must exist in the loaded
        // scene.
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        // Hiding clears the text and leaves the object active.
        pTextTip.text = show ? content : string.Empty;
    }

    //返回：上报后回到上一个场景
    public void SendToAndroid()
    {
        //判断是不是从本地视频播放页面推送过来的
        if (SceneManager.GetActiveScene().name == "localScene")
        {
            // Only the end is reported for local videos; progress is not.
            SendEndToAndriod();
            // ifSelect picks channelScene; otherwise startnew.
            if (LocalVideoDataManger.Instance.ifSelect)
            {
                SceneLoading.GetInstance().ChangeToScene("channelScene", FenmeLixVideoTransitionType.toDark);
            }
            else
            {
                SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
            }
        }
        else
        {
            // Back steps to the previous linked video only when the list is non-empty and a
            // hotspot manager exists.
            if (Singleton<FenmeLixVideoManager>.Instance.LinkListPlayPageVideo.Count > 0 && FenmeLixHotSpotManager.Instance != null)
            {
                FenmeLixHotSpotManager.Instance.PlayBackVideo();
            }
            else
            {
                Singleton<FenmeLixVideoManager>.Instance.RestHotSpotVideoData();

                SendPlayCountToAndriod();

                // Both android and RecommendScene route by IsCurChannelRight; any other last scene
                // is loaded again by its name.
                if (GlobleData.GetInstance().m_strLastSceneName == "android")
                {
                    SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().IsCurChannelRight() ? "channelScene" : "startnew", FenmeLixVideoTransitionType.toDark);
                }
                else if (GlobleData.GetInstance().m_strLastSceneName == "RecommendScene")
                {
                    SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().IsCurChannelRight() ? "channelScene" : "startnew", FenmeLixVideoTransitionType.toDark);
                }
                else
                {
                    SceneLoading.GetInstance().ChangeToScene(GlobleData.GetInstance().m_strLastSceneName, FenmeLixVideoTransitionType.toDark);
                }
            }
        }
    }

    //上报观看进度（直播和课程不报）和播放结束
    public void SendPlayCountToAndriod()
    {
        Q_PlayPageInfo pInfo = GlobleData.GetInstance().m_pInfo;
        // Player values are divided by 1000 before reporting.
        float pNowTime = m_pSpherePlayerCtrl_left.GetSeekPosition() / 1000;
        float pTotalTime = m_pSpherePlayerCtrl_left.GetDuration() / 1000;
        // Live and course types skip progress, checked on the detail item, while SendEndToAndriod
        // checks m_pInfo's type.
        if (GlobleData.GetInstance().m_pDetailItemData.type != "VOD_LIVE" &&
            GlobleData.GetInstance().m_pDetailItemData.type != "VOD_COURSE_DD")
        {
            RunApp.UnitySetVideoProcess(pInfo.data.videoId, pInfo.data.name, pNowTime, pTotalTime);
        }
        SendEndToAndriod();
    }

    //上报播放结束：在线视频报视频 id（课程不报），本地视频报文件名
    public void SendEndToAndriod()
    {
        float pNowTime = m_pSpherePlayerCtrl_left.GetSeekPosition() / 1000;
        if (SceneManager.GetActiveScene().name == "localScene")
        {
            // The report keeps the part after the last '/': "a/b/clip.mp4" gives "clip.mp4"; with
            // no '/' the whole name is sent.
            string[] nameArray = GlobleData.GetInstance().m_strLocalFileName.Split('/');
            RunApp.endReport(nameArray[nameArray.Length - 1], pNowTime);
        }
        else if (GlobleData.GetInstance().m_pInfo.data.type != "VOD_COURSE_DD")
        {
            RunApp.endReport(GlobleData.GetInstance().m_pInfo.data.videoId, pNowTime);
        }
    }
}
