// The start: does Unity's part for the project's scripts. It builds the first scene, runs frames,
// builds each scene that SceneManager.LoadScene names (Scenes.cs) and takes typed commands: a
// KeyCode name (pressed for one frame), "axis NAME VALUE", "send OBJECT METHOD ARG" (the phone's
// callback), "swipe up|down|forward|back" (the headset's touchpad), "gaze PATH" and "trigger" (the
// head's gaze pointer), "buffer SECONDS" (the video stalls), "wait SECONDS", "screen" and "quit".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static bool Ended;

    static Dictionary<FieldInfo, object> s_initial;

    /// <summary>A fresh player, as a new start of the app: no objects, the scripts' statics as at launch.</summary>
    public static void Reset()
    {
        Engine.Reset();
        if (s_initial == null)
        {
            s_initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(RootStart).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                Type b = t.BaseType;
                foreach (Type s in b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>) ? new[] { t, b } : new[] { t })
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(s.TypeHandle);
                    foreach (FieldInfo f in s.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) s_initial[f] = f.GetValue(null);
                }
            }
        }
        foreach (var kv in s_initial)
            kv.Key.SetValue(null, kv.Value is System.Collections.IList l && !(l is Array) ? Activator.CreateInstance(l.GetType()) : kv.Value);
        DVR.Engine.DvrManager.SDK.Reset();
        Phone.Intent.Clear();
        Phone.Calls.Clear();
        Phone.NetType = 1;
        Phone.Brightness = Phone.Volume = 50;
        Phone.ServerUrl = Phone.UserId = Phone.TagId = Phone.VideosDir = null;
        MediaPlayerCtrl.VideoSeconds = 60f;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Ended = false;
    }

    /// <summary>Options: --server URL --platform NAME --intent key=value --user ID --tag ID --net N
    /// --videos DIR --video-seconds N.</summary>
    public static void Configure(string[] args)
    {
        string server = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string v = args[i + 1];
            switch (args[i])
            {
                case "--server": server = Phone.ServerUrl = v; break;
                case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), v); break;
                case "--intent": Phone.Intent[v.Split('=')[0]] = v.Substring(v.IndexOf('=') + 1); break;
                case "--user": Phone.UserId = v; break;
                case "--tag": Phone.TagId = v; break;
                case "--net": Phone.NetType = int.Parse(v); break;
                case "--videos": Phone.VideosDir = v; break;
                case "--video-seconds": MediaPlayerCtrl.VideoSeconds = float.Parse(v); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        PlayerData.m_strLiveTimeUrl = (server ?? PlayerData.m_strServerUrl) + "/time";
    }

    /// <summary>Loads the first scene, as the player does at launch.</summary>
    public static void Start()
    {
        Phone.Install();
        Phone.Quit = () => Ended = true;
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadNow("rootScene");
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f && !Ended; t += Time.FrameSeconds) Engine.Frame();
    }

    /// <summary>Runs one typed command and gives what it prints.</summary>
    public static string Command(string line)
    {
        string[] parts = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        switch (parts[0])
        {
            case "wait": Wait(float.Parse(parts[1])); return "";
            case "screen": return Screen();
            case "quit": Ended = true; return "";
            case "axis": Input.SetAxis(parts[1], float.Parse(parts[2])); Engine.Frame(); return "";
            case "swipe":
                if (parts.Length < 2 || !DVR.Engine.DvrManager.SDK.Swipe(parts[1])) return "unknown command " + line.Trim();
                Engine.Frame();
                return "";
            case "gaze":
                GameObject gazed = GameObject.Find(parts[1]);
                if (gazed == null) return "no object " + parts[1];
                CardboardHead.Gaze(gazed, CenterCross.Instance.transform);
                Engine.Frame();
                return "";
            case "trigger": CardboardHead.Trigger(); Engine.Frame(); return "";
            case "buffer": MediaPlayerCtrl.Buffer(float.Parse(parts[1])); Engine.Frame(); return "";
            case "send":
                GameObject target = GameObject.Find(parts[1]);
                if (target == null) return "no object " + parts[1];
                target.SendMessage(parts[2], parts.Length > 3 ? parts[3] : "");
                Engine.Frame();
                return "";
        }
        if (!Enum.TryParse(parts[0], out KeyCode key)) return "unknown command " + parts[0];
        Input.Press(key);
        Engine.Frame();
        return "";
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>The renderer's stand-in: each active Text (with its colour where not white) and Image with its path, and the selection.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder("[screen " + Engine.ActiveScene + "]\n");
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(t.text)) sb.AppendLine(Path(t.transform) + ": " + t.text + (t.color != Color.white ? " [color #" + ColorUtility.ToHtmlStringRGBA(t.color) + "]" : ""));
        foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
            if (i.sprite != null) sb.AppendLine(Path(i.transform) + ": [image " + i.sprite.name + (i.fillAmount < 1f ? " fill " + i.fillAmount.ToString("0.00") : "") + "]");
        GameObject sel = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
        if (sel != null) sb.AppendLine("selected: " + Path(sel.transform));
        return sb.ToString();
    }

    static void Main(string[] args)
    {
        Configure(args);
        Start();
        Wait(1f);
        string line;
        while (!Ended && (line = Console.ReadLine()) != null)
        {
            string output = Command(line);
            if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
        }
    }
}
