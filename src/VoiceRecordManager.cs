/*
 * Static holder for the user's own recording: the path the engine reports, and the AudioClip
 * loaded from that path.
 */
using UnityEngine;

/// <summary>
/// 自己的录音：录音文件的路径（语音引擎回调）和读出来的录音片段，有了片段才提示单击回放
/// </summary>
public static class VoiceRecordManager
{
    public static AudioClip m_AClip;
    public static string m_AudioPath;

    //评分之后读取录音文件
    public static void DownloadAudioSource()
    {
        // With no path nothing loads, and m_AClip keeps its previous value.
        if (string.IsNullOrEmpty(m_AudioPath))
            return;
        // Loaded as WAV; m_AClip is set only when the callback runs.
        DownLoadManager.GetInstance().GetAudioClip(m_AudioPath, AudioType.WAV, (clip, url) => m_AClip = clip);
    }

    //视频继续播放或离开播放页时丢掉上一段录音
    public static void Reset()
    {
        m_AClip = null;
        m_AudioPath = null;
    }
}
