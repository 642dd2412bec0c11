using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话热点里的一条消息泡泡（A 是对方说的，B 是自己要说的）：显示这句话，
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

    public override void RemoveListener()
    {
    }

    public override void ResetData()
    {
        base.ResetData();
        m_TextDescription.text = string.Empty;
    }
}
