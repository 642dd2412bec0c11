using System.Text.RegularExpressions;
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

    //在 parent 的子孙里按名字查找；parent 为空时返回 null
    public static GameObject FindGameChildObject(GameObject parent, string name)
    {
        if (parent == null)
            return null;
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = FindGameChildObject(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }

    //毫秒转成 时:分:秒
    public static string FormatIntToTimeStr(int ms)
    {
        int nSeconds = ms / 1000;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", nSeconds / 3600, nSeconds / 60 % 60, nSeconds % 60);
    }

    public static string FromMilliseconds(int ms)
    {
        return FormatIntToTimeStr(ms);
    }

    //字符串里汉字的个数
    public static int GetHanNumFromString(string str)
    {
        return Regex.Matches(str, "[\u4e00-\u9fa5]").Count;
    }
}
