/*
 * Shows one message of a dialogue hotspot. AddListener fills the text from the hotspot info and
 * starts the bubble layout coroutine, and SetVoiceScoreString replaces that text with per-word
 * colored rich text. Each change is mirrored to the right-eye item when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话热点里的一条消息泡泡（A 是对方说的，B 是自己要说的）：显示这句话和自己那句的评分，
/// 3D 视频时右眼的 HotSpotBubble3dItem 跟着显示
/// </summary>
public class FenmeLixHotSpotBubbleItem : FenmeLixHotSpotItemBase
{
    [SerializeField]
    private Text m_TextDescription;
    [SerializeField]
    private FenmeLixTextBubble m_TextBubble;

    public override void AddListener()
    {
        base.AddListener();

        m_TextDescription.text = m_HotSpotInfo.m_TargetName;
        StartCoroutine(m_TextBubble.CalculateLayout());

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnTextBubble(m_HotSpotInfo.m_TargetName);
        }
    }

    //自己那句话的评分：每个词按它的得分上色（score 是每个词的颜色 "RRGGBBAA,RRGGBBAA,"）
    public override void SetVoiceScoreString(string voiceScoreString, string Score)
    {
        string[] words = voiceScoreString.Split(' ');
        // Empty entries are dropped, so the trailing comma adds no color. Words beyond the color
        // count stay plain, e.g. "a b c" with "FF0000FF,00FF00FF," colors only a and b.
        string[] colors = Score.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < words.Length && i < colors.Length; i++)
        {
            words[i] = string.Format("<color=#{0}>{1}</color>", colors[i], words[i]);
        }
        m_TextDescription.text = string.Join(" ", words);

        if (m_RightHotSpot != null)
        {
            m_RightHotSpot.OnTextBubble(m_TextDescription.text);
        }
    }

    public override void RemoveListener()
    {
    }

    public override void ResetData()
    {
        base.ResetData();
        m_TextDescription.text = string.Empty;
    }
}
