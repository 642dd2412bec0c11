// Stand-in for Unity's Instantiate: copies a GameObject hierarchy with its components and their
// serialized fields, pointing references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool wake = true)
        {
            if (original is GameObject || original is Component)
            {
                GameObject src = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<object, object>();
                GameObject copy = CopyTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (var kv in map.ToList())
                    if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                Object result = original is GameObject ? copy : (Object)map[original];
                if (wake) Wake(result);
                return result;
            }
            return (Object)MemberwiseCopy(original);
        }

        internal static void Wake(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go == null) return;
            foreach (Component c in go.GetComponentsInChildren<Component>(true)) Engine.Wake(c);
        }

        static object MemberwiseCopy(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform;
            if (st is RectTransform && !(go.transform is RectTransform))
            {
                go.m_components[0] = new RectTransform { m_gameObject = go };
            }
            CopyFields(st, go.transform, map);
            map[st] = go.transform;
            foreach (Component c in src.m_components.Skip(1))
            {
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                nc.m_gameObject = go;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.m_parent = go.transform;
                go.transform.m_children.Add(cc.transform);
            }
            return go;
        }

        static bool Stub(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (Stub(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                if (!Stub(f.DeclaringType) && !Serializable(f.FieldType)) continue;
                f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Stub(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            // A UnityEvent field gets a new empty event, so listeners set on the original are
            // lost. Unity's Instantiate keeps an event's persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (value is IList l && value.GetType().IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in l) nl.Add(Remap(e, map));
                return nl;
            }
            // An instance of a [Serializable] class comes back as the same object, so the original
            // and the copy share it. Unity's Instantiate gives the copy its own instance.
            return value;
        }
    }
}
