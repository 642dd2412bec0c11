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
        int nValue = int.Parse(strValue);
        if (nValue > 0)
            Singleton<Client>.Instance.DoLightAddEvent();
        else if (nValue < 0)
            Singleton<Client>.Instance.DoLightSubEvent();
    }
}
