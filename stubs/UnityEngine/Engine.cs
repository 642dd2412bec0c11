// Stand-in for the Unity player loop: it keeps every live GameObject, calls the scripts' messages
// in Unity's order (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy),
// runs Invoke and coroutines, destroys at the end of the frame and loads scenes through the host's
// SceneBuilder. The host calls Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public string m_method; public float m_time; }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static List<Component> s_deferred;
        static string s_pendingScene;

        /// <summary>Builds the named scene's objects (the host's recipes).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Exceptions that the scripts threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static string ActiveScene = "";

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() { return s_objects.Where(g => !g.m_destroyed).ToList(); }

        // ---- messages -------------------------------------------------------------------------
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (s_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            s_methods[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (args != null && ps.Length == 1 && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0]))
                    args = new[] { Convert.ChangeType(args[0], ps[0].ParameterType) };
                return m.Invoke(target, ps.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return null;
        }

        public static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null) Call(mb, m, null);
        }

        // ---- lifecycle ------------------------------------------------------------------------
        internal static void ComponentAdded(Component c)
        {
            if (s_deferred != null) { s_deferred.Add(c); return; }
            Wake(c);
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Message(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) { mb.m_onEnabled = true; Message(mb, "OnEnable"); }
        }

        /// <summary>Objects made between Begin and End wake together, as a loaded scene's do.</summary>
        public static void BeginScene() { s_deferred = new List<Component>(); }
        public static void EndScene()
        {
            List<Component> list = s_deferred;
            s_deferred = null;
            foreach (Component c in list) Wake(c);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (MonoBehaviour mb in Subtree(go.transform, nowActive).OfType<MonoBehaviour>().ToList())
            {
                if (nowActive) Wake(mb);
                else Disable(mb, true);
            }
        }

        static IEnumerable<Component> Subtree(Transform t, bool nowActive)
        {
            foreach (Component c in t.gameObject.m_components.ToList()) yield return c;
            foreach (Transform child in t.m_children.ToList())
                if (child.gameObject.m_activeSelf)
                    foreach (Component c in Subtree(child, nowActive)) yield return c;
        }

        static void Disable(MonoBehaviour mb, bool deactivated)
        {
            if (deactivated) mb.StopAllCoroutines();
            if (mb.m_onEnabled) { mb.m_onEnabled = false; Message(mb, "OnDisable"); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_enabled) Wake(mb);
            else Disable(mb, false);
        }

        internal static void QueueDestroy(Object o) { if (!s_destroyQueue.Contains(o)) s_destroyQueue.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            // Here a Transform destroys its whole GameObject, whereas Unity refuses to destroy a
            // Transform and logs an error.
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToList()) DestroyComponent(c);
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
                go.m_destroyed = true;
                s_objects.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c) { DestroyComponent(c); c.gameObject.m_components.Remove(c); }
            else o.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_onEnabled) { mb.m_onEnabled = false; Message(mb, "OnDisable"); }
                mb.StopAllCoroutines();
                mb.m_invokes.Clear();
                if (mb.m_awoken) Message(mb, "OnDestroy");
            }
            c.m_destroyed = true;
        }

        // ---- coroutines -----------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.m_done = true;
                return c;
            }
            owner.m_coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c, string phase)
        {
            object w = c.m_wait;
            if (w is WaitForEndOfFrame) return phase == "end";
            if (w is WaitForFixedUpdate) return phase == "fixed";
            if (phase != "update") return false;
            if (w == null) return true;
            if (w is WaitForSeconds s) return Time.time >= c.m_waitUntil - 1e-4f;
            if (w is Coroutine other) return other.m_done;
            if (w is WWW www) return www.isDone;
            return true;
        }

        static void Step(Coroutine c)
        {
            while (c.m_stack.Count > 0)
            {
                if (c.m_stopped || c.m_owner.m_destroyed) { c.m_done = true; return; }
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.m_done = true; return; }
                if (!more) { c.m_stack.Pop(); continue; }
                object w = top.Current;
                if (w is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                c.m_wait = w;
                if (w is WaitForSeconds s) c.m_waitUntil = Time.time + s.m_seconds;
                c.m_frame = Time.frameCount;
                return;
            }
            c.m_done = true;
        }

        static void RunCoroutines(string phase)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Coroutine c in mb.m_coroutines.ToList())
                {
                    if (c.m_stopped || c.m_done) continue;
                    if (c.m_frame == Time.frameCount && phase == "update") continue;
                    if (Ready(c, phase)) Step(c);
                }
                mb.m_coroutines.RemoveAll(c => c.m_done || c.m_stopped);
            }
        }

        // ---- the frame ------------------------------------------------------------------------
        static List<MonoBehaviour> Behaviours()
        {
            return s_objects.Where(g => !g.m_destroyed).SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToList();
        }

        static void Each(string message, Func<MonoBehaviour, bool> when)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.m_destroyed && mb.isActiveAndEnabled && when(mb)) Message(mb, message);
        }

        public static void Frame()
        {
            Time.Advance();
            WWW.DeliverAll();
            Input.BeginFrame();
            // FixedUpdate runs exactly once per frame here, whatever time has passed. Unity runs
            // it zero or more times per frame to keep pace with its fixed timestep.
            Each("FixedUpdate", mb => mb.m_started);
            RunCoroutines("fixed");
            // Start runs after this frame's FixedUpdate, so a script that starts this frame misses
            // FixedUpdate until the next frame. Unity calls Start before a script's first
            // FixedUpdate.
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.m_destroyed && !mb.m_started && mb.isActiveAndEnabled && mb.m_awoken) { mb.m_started = true; Message(mb, "Start"); }
            Each("Update", mb => mb.m_started);
            RunInvokes();
            RunCoroutines("update");
            Each("LateUpdate", mb => mb.m_started);
            RunCoroutines("end");
            EndOfFrame();
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Invocation inv in mb.m_invokes.ToList())
                {
                    if (mb.m_destroyed || Time.time < inv.m_time - 1e-4f || !mb.m_invokes.Contains(inv)) continue;
                    mb.m_invokes.Remove(inv);
                    MethodInfo m = FindMethod(mb.GetType(), inv.m_method);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.m_method + " couldn't be called.");
                    else Call(mb, m, null);
                }
            }
        }

        static void EndOfFrame()
        {
            while (s_destroyQueue.Count > 0)
            {
                Object o = s_destroyQueue[0];
                s_destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (s_pendingScene != null)
            {
                string scene = s_pendingScene;
                s_pendingScene = null;
                LoadNow(scene);
            }
        }

        internal static void RequestScene(string name) { s_pendingScene = name; }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void LoadNow(string name)
        {
            foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null && !g.m_dontDestroy)) DestroyNow(go);
            ActiveScene = name;
            Debug.Log("[scene] " + name);
            BeginScene();
            SceneBuilder?.Invoke(name);
            EndScene();
        }

        /// <summary>Forgets every object and the time: a fresh player for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear(); s_destroyQueue.Clear();
            s_pendingScene = null; s_deferred = null; ActiveScene = "";
            Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            WWW.Reset();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal float m_waitUntil;
        internal int m_frame;
        internal bool m_stopped, m_done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
