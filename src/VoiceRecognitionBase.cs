/*
 * Base for voice recognition components. Start initializes the speech engine and OnDestroy
 * destroys it. StartVoice hands over the words and marks recording; StopVoice stops, marks
 * RecordEnd, shows the scoring tip and tells Client.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 语音识别的基类：把要说的文本交给手机的语音引擎，开始和结束录音；结果由语音引擎回调
/// </summary>
public class VoiceRecognitionBase : MonoBehaviour
{
    public Text m_TipText;      //录音提示

    /// <summary>
    /// An override that skips base.Start leaves the engine uninitialized.
    /// </summary>
    public virtual void Start()
    {
        FenmeLixVoiceRecognition.InitRecognition();
    }

    public virtual void Update()
    {
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    /// <summary>
    /// An override must call this, or the engine is not destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
        FenmeLixVoiceRecognition.Destroy();
    }

    /// <summary>
    /// 开始录音：isScore 为 true 时给这句话评分，否则识别说的是其中哪一个
    /// </summary>
    public void StartVoice(string[] words, bool isScore)
    {
        FenmeLixVoiceRecognition.StartRecognition(words, isScore);
        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.Recording;
        // Unlike ShowTextTip, this uses m_TipText without a null check, so it must be assigned
        // before StartVoice.
        m_TipText.gameObject.SetActive(true);
    }

    /// <summary>
    /// 结束录音，等语音引擎的结果
    /// </summary>
    public void StopVoice()
    {
        FenmeLixVoiceRecognition.StopRecognition();
        FenmeLixVoiceDataManager.m_RecrodState = FenmeLixVoiceDataManager.RecordState.RecordEnd;
        // Virtual, so subclasses can show their own text while waiting for the result.
        ShowTextTip();
        Client.Instance.DoEarphoneStopRecord();
    }

    public virtual void ShowTextTip()
    {
        if (m_TipText != null)
            m_TipText.text = "正在评分";
    }
}
