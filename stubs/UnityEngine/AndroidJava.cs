// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): each Java class name is
// served by a C# stand-in that the host registers (stubs/Android); a call reaches the stand-in's
// method of the same name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, Func<object>> s_classes = new Dictionary<string, Func<object>>();
        internal object m_target;

        /// <summary>The stand-in that serves a Java class name.</summary>
        public static void Register(string className, Func<object> make) { s_classes[className] = make; }

        internal AndroidJavaObject(object target) { m_target = target; }
        public AndroidJavaObject(string className, params object[] args)
        {
            // A class name that was never registered throws a plain Exception here, where Unity
            // throws an AndroidJavaException.
            if (!s_classes.TryGetValue(className, out Func<object> make))
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            m_target = make();
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }
        public T GetStatic<T>(string fieldName)
        {
            Type t = m_target.GetType();
            object v = t.GetProperty(fieldName)?.GetValue(m_target) ?? t.GetField(fieldName)?.GetValue(m_target);
            return Wrap<T>(v);
        }

        static T Wrap<T>(object v)
        {
            if (v == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(v is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(v);
            return (T)Convert.ChangeType(v, typeof(T));
        }

        object Invoke(string methodName, object[] args)
        {
            args = (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.m_target : a).ToArray();
            // This picks the first method with a matching name and argument count. Unity's bridge
            // instead builds a Java signature from the arguments' types.
            MethodInfo m = m_target.GetType().GetMethods().FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
            try { return m.Invoke(m_target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
