/*
 * Stores the play page's current media player, passed in through SetMediaPlay.
 */
using UnityEngine;

/// <summary>
/// 播放数据上报：记下播放页当前使用的播放器
/// </summary>
public class ReportVideoPlayDataLogic : MonoBehaviour
{
    MediaPlayerCtrl m_pMediaPlay;   //当前播放器

    public void SetMediaPlay(MediaPlayerCtrl pMediaPlay)
    {
        m_pMediaPlay = pMediaPlay;
    }
}
