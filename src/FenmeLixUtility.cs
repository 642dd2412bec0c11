using UnityEngine;

/// <summary>
/// 通用工具
/// </summary>
public static class FenmeLixUtility
{
    public static void LogInfomation(string strInfo)
    {
        Debug.Log(strInfo);
    }
}
