/*
 * Reuses instances per prefab. Spawn pops a stored instance or instantiates a new one, and records
 * which prefab it came from. Despawn uses that record to deactivate the object and push it back
 * onto that prefab's list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按预制体缓存回收的对象，取出时激活
/// </summary>
public static class ObjectsPool
{
    //预制体 -> 回收的对象
    static Dictionary<GameObject, List<GameObject>> m_pool = new Dictionary<GameObject, List<GameObject>>();
    //取出的对象 -> 它的预制体
    static Dictionary<GameObject, GameObject> m_spawned = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// 取出一个对象，池中没有就新建；预制体为空时返回 null
    /// </summary>
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null)
            return null;
        List<GameObject> list;
        GameObject obj = null;
        if (m_pool.TryGetValue(prefab, out list))
        {
            // 切换场景时已被销毁的对象跳过
            while (obj == null && list.Count > 0)
            {
                obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        // This mapping lets Despawn return the object to the right list, and Despawn removes it
        // again.
        m_spawned[obj] = prefab;
        return obj;
    }

    /// <summary>
    /// 回收：隐藏并放回它的预制体的池；不是池里取出的对象直接销毁
    /// </summary>
    public static void Despawn(GameObject obj)
    {
        if (obj == null)
            return;
        GameObject prefab;
        if (!m_spawned.TryGetValue(obj, out prefab))
        {
            // The object is destroyed rather than pooled because, with no recorded prefab, there
            // is no list to put it in.
            Object.Destroy(obj);
            return;
        }
        m_spawned.Remove(obj);
        obj.SetActive(false);
        if (!m_pool.ContainsKey(prefab))
            m_pool[prefab] = new List<GameObject>();
        m_pool[prefab].Add(obj);
    }
}
