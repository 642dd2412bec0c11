using UnityEngine;

/// <summary>
/// 语音输入控制：语音评分的提示
/// </summary>
public class VoiceInputController : MonoBehaviour
{
    public static VoiceInputController Instance;
    public GameObject m_ScoreTip;   //评分提示

    void Awake()
    {
        Instance = this;
    }

    public void ShowScoreTip(bool bShow)
    {
        m_ScoreTip.SetActive(bShow);
    }
}
