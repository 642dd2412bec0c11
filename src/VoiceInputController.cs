/*
 * Tracks whether earphones are connected, using Client's EarphoneConnectedCallback, and passes
 * each change on to the registered IVoiceRecognition listeners. It also shows or hides the score
 * tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 语音输入控制：耳机是否插着（手机的回调），告诉各个语音输入；语音评分的提示
/// </summary>
public class VoiceInputController : MonoBehaviour
{
    public enum VoiceInput
    {
        NoEarphone,     //没有耳机
        Earphone,       //耳机
    }

    public static VoiceInputController Instance;
    public GameObject m_ScoreTip;   //评分提示
    /// <summary>
    /// Stays NoEarphone until the first callback arrives.
    /// </summary>
    public VoiceInput m_VoiceInput = VoiceInput.NoEarphone;

    private List<IVoiceRecognition> m_Listeners = new List<IVoiceRecognition>();

    void Awake()
    {
        Instance = this;
        // Subscribed here and removed in OnDestroy, so Client.Instance must exist at both points.
        Client.Instance.EarphoneConnectedCallback += OnEarphoneConnected;
    }

    void OnDestroy()
    {
        Client.Instance.EarphoneConnectedCallback -= OnEarphoneConnected;
    }

    public void AddListener(IVoiceRecognition listener)
    {
        // Duplicates are ignored, so each listener hears a change once.
        if (!m_Listeners.Contains(listener))
            m_Listeners.Add(listener);
    }

    public void RemoveListener(IVoiceRecognition listener)
    {
        // Removing a listener that was never added does nothing.
        m_Listeners.Remove(listener);
    }

    void OnEarphoneConnected(bool isConnected)
    {
        m_VoiceInput = isConnected ? VoiceInput.Earphone : VoiceInput.NoEarphone;
        for (int i = 0; i < m_Listeners.Count; i++)
        {
            m_Listeners[i].OnEarphoneConnected(isConnected);
        }
    }

    public void ShowScoreTip(bool bShow)
    {
        m_ScoreTip.SetActive(bShow);
    }
}
