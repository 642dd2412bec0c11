using UnityEngine;

/// <summary>
/// 当前 Android Activity；没有 Java 端时为 null
/// </summary>
public class AndroidActivity
{
    public static AndroidJavaObject Current()
    {
        try
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}
