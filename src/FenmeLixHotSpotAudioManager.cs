/*
 * Keeps one static reference to the most recently set hotspot bubble so its audio can be stopped
 * from anywhere; Unity's destroyed-object check guards each use.
 */
using UnityEngine;
/// <summary>
/// FenmeLixHotSpotAudioManager.cs
/// 热点消息泡泡的语音管理，停止其他泡泡的语音播放
/// </summary>
public static class FenmeLixHotSpotAudioManager
{
    private static FenmeLixHotSpotItemBase m_PreMsgBubble;

    public static void SetPreMsgBubble(FenmeLixHotSpotItemBase aBubble)
    {
        m_PreMsgBubble = aBubble;
    }

    public static void StopPreMsgBubble()
    {
        if (m_PreMsgBubble)
        {
            m_PreMsgBubble.StopBubble();
        }
    }

    public static FenmeLixHotSpotItemBase GetPreMsgBubble()
    {
        // Turns a destroyed bubble into a real null for callers.
        return m_PreMsgBubble ? m_PreMsgBubble : null;
    }

    public static void Reset()
    {
        if (m_PreMsgBubble)
        {
            m_PreMsgBubble = null;
        }
    }
}
