/*
 * Static helpers for logging, recursive hierarchy search, time formatting, counting CJK
 * characters, placing points on a sphere and setting colliders and layers on object trees.
 */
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
        // The search is depth first: a child's whole subtree is searched before its next sibling,
        // the first match in that order wins, and parent itself is never compared.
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
        // Example: 3,725,000 ms is 3725 s, giving "01:02:05". Hours are not wrapped, so 100 hours
        // or more print more digits.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", nSeconds / 3600, nSeconds / 60 % 60, nSeconds % 60);
    }

    public static string FromMilliseconds(int ms)
    {
        return FormatIntToTimeStr(ms);
    }

    //字符串里汉字的个数
    public static int GetHanNumFromString(string str)
    {
        // The range is the basic CJK Unified Ideographs block, and a null str throws.
        return Regex.Matches(str, "[\u4e00-\u9fa5]").Count;
    }

    //秒转成 分:秒
    public static string FormatFromMinutes(float seconds)
    {
        int nSeconds = (int)seconds;
        // Fractional seconds are truncated, so 125.9 gives "02:05". Minutes are not wrapped into
        // hours.
        return string.Format("{0:D2}:{1:D2}", nSeconds / 60, nSeconds % 60);
    }

    //球面上纬度、经度处的世界坐标：纬度向上为正，经度绕 y 轴；球的半径是 0.5 乘它的缩放
    public static Vector3 LatLonToWorldPosition(float latitude, float longitude, GameObject sphere)
    {
        // Latitude is negated because a positive x rotation tips forward downward in Unity.
        // Latitude 0, longitude 0 points along world +z, and the sphere's own rotation is not
        // applied.
        Vector3 dir = Quaternion.Euler(-latitude, longitude, 0) * Vector3.forward;
        return sphere.transform.position + dir * (sphere.transform.lossyScale.x * 0.5f);
    }

    //球的本地大小换成世界大小
    public static Vector2 LocalToWorldRect(Vector2 size, GameObject sphere)
    {
        Vector3 scale = sphere.transform.lossyScale;
        return new Vector2(size.x * scale.x, size.y * scale.y);
    }

    //按钮能不能点：打开或关闭它接收注视点击的碰撞体（摇杆的选中不变）
    public static void SetButtonInteractable(GameObject go, bool interactable)
    {
        foreach (Collider collider in go.GetComponents<Collider>())
            collider.enabled = interactable;
    }

    //物体和它所有子物体放到同一层
    public static void SetGameObjectLayer(GameObject go, string layer)
    {
        go.layer = LayerMask.NameToLayer(layer);
        foreach (Transform child in go.transform)
            SetGameObjectLayer(child.gameObject, layer);
    }
}
