using UnityEngine;

/// <summary>
/// 自己的录音：录音片段和录音文件的路径
/// </summary>
public static class VoiceRecordManager
{
    public static AudioClip m_AClip;
    public static string m_AudioPath;

    //视频继续播放或离开播放页时丢掉上一段录音
    public static void Reset()
    {
        m_AClip = null;
        m_AudioPath = null;
    }
}
