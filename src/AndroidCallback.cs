/*
 * Receives string messages that the Android side sends by method name to the object holding this
 * component, and turns each into a Client event. GetInstance returns the instance whose Awake ran
 * last.
 */
using UnityEngine;

/// <summary>
/// 接收手机端的回调（UnitySendMessage），转成 Client 的事件
/// </summary>
public class AndroidCallback : MonoBehaviour
{
    private static AndroidCallback pInstance;

    void Awake()
    {
        pInstance = this;
    }

    public static AndroidCallback GetInstance()
    {
        return pInstance;
    }

    //亮度键："1" 调亮，"-1" 调暗，"0" 不变
    public void LightChangeCallback(string strValue)
    {
        // Parse throws on text that is not an integer, such as an empty string. Only the sign is
        // used, so "2" also raises a brighten event, and "0" raises nothing.
        int nValue = int.Parse(strValue);
        if (nValue > 0)
            Singleton<Client>.Instance.DoLightAddEvent();
        else if (nValue < 0)
            Singleton<Client>.Instance.DoLightSubEvent();
    }

    //耳机插拔："1" 插上，"0" 拔出
    public void EarphoneConnectCallback(string strValue)
    {
        Singleton<Client>.Instance.DoEarphoneConnected(strValue == "1");
    }

    //耳机按键双击：开始录音，录音中再双击结束
    public void EarphoneDoubleClickCallback(string strValue)
    {
        Singleton<Client>.Instance.DoEarphoneStartRecord();
    }

    //网络状态变化："1" 有网络，"0" 无网络
    public void NetStateCallback(string strValue)
    {
        Singleton<Client>.Instance.DonetStateEvent(strValue == "1");
    }

    //耳机按键单击：回放录音
    public void EarphoneClickCallback(string strValue)
    {
        Singleton<Client>.Instance.DoEarphonePlayRecord();
    }
}
