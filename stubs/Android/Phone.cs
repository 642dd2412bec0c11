// Stand-in for the phone app's Java side that the scripts reach through AndroidJavaObject: the
// Activity behind com.unity3d.player.UnityPlayer.currentActivity. It answers from the host's
// settings (intent extras, network type, server, user, tag), keeps brightness and volume, prints
// the reports and ends the host on UnityCallQuit. The movie plug-in's Java object
// (com.EasyMovieTexture.EasyMovieTexture) records the Dolby mode and the system player it is told.
// The speech engine (com.chivox.android.VoiceRecognition) keeps the phrases it is given and prints
// its calls; its results are the phone's callbacks, which the host's `send` types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Android
{
    public static class Phone
    {
        public static readonly Dictionary<string, string> Intent = new Dictionary<string, string>();
        public static int NetType = 1;
        public static string ServerUrl, UserId, TagId, VideosDir;
        public static int Brightness = 50, Volume = 50;
        public static Action Quit;
        /// <summary>Every call the scripts made on the Java side, as "name(args)".</summary>
        public static readonly List<string> Calls = new List<string>();

        public static void Install()
        {
            AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", () => new UnityPlayer());
            AndroidJavaObject.Register("com.EasyMovieTexture.EasyMovieTexture", () => new EasyMovieTexture());
            AndroidJavaObject.Register("com.chivox.android.VoiceRecognition", () => new VoiceRecognition());
        }

        internal static int Report(string name, params object[] args)
        {
            string call = name + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("[phone] " + call);
            return 0;
        }
    }

    public class UnityPlayer
    {
        public static readonly PhoneActivity Activity = new PhoneActivity();
        public PhoneActivity currentActivity { get { return Activity; } }
    }

    public class PhoneActivity
    {
        public string getStringExtra(string key) { return Phone.Intent.TryGetValue(key, out string v) ? v : null; }
        public int judgeNetworkType() { return Phone.NetType; }
        public string getServerBaseUrl() { return Phone.ServerUrl; }
        public string getUserId() { return Phone.UserId; }
        public string getTagId() { return Phone.TagId; }
        public void setLoadingStop() { Phone.Report("setLoadingStop"); }
        public void UnityCallQuit() { Phone.Report("UnityCallQuit"); Phone.Quit?.Invoke(); }
        public int playReport() { return Phone.Report("playReport"); }
        public int playFinishReport(string id, float time) { return Phone.Report("playFinishReport", id, time); }
        public int SetVideoProcess(string id, string name, float cur, float all) { return Phone.Report("SetVideoProcess", id, name, cur, all); }
        public int setBrightness(int value) { Phone.Brightness = value; return Phone.Report("setBrightness", value); }
        public int setSystemCurrVolume(int value) { Phone.Volume = value; return Phone.Report("setSystemCurrVolume", value); }
        public int getCurrSysBrightness() { return Phone.Brightness; }
        public int getSysVolume() { return Phone.Volume; }
        /// <summary>
        /// The video files of the host's --videos folder (none without it), as the JSON list of the
        /// phone's local videos: id, title, path, mimeType and localPath, the thumbnail (a .png of the
        /// same name beside the video, when there is one).
        /// </summary>
        public string getLocalVideoList()
        {
            var list = new List<Dictionary<string, object>>();
            foreach (string file in Phone.VideosDir == null ? new string[0] : Directory.GetFiles(Path.GetFullPath(Phone.VideosDir)).OrderBy(f => f, StringComparer.Ordinal).ToArray())
            {
                if (!s_videoTypes.TryGetValue(Path.GetExtension(file).ToLowerInvariant(), out string mimeType)) continue;
                string thumb = Path.ChangeExtension(file, ".png");
                list.Add(new Dictionary<string, object> { { "id", list.Count + 1 }, { "title", Path.GetFileNameWithoutExtension(file) },
                    { "path", file }, { "mimeType", mimeType }, { "localPath", File.Exists(thumb) ? thumb : "" } });
            }
            return JsonSerializer.Serialize(list);
        }

        static readonly Dictionary<string, string> s_videoTypes = new Dictionary<string, string>
        {
            { ".mp4", "video/mp4" }, { ".mkv", "video/x-matroska" }, { ".avi", "video/x-msvideo" }, { ".mov", "video/quicktime" }, { ".3gp", "video/3gpp" },
        };

        public int sendClickActionData(int page, int itemId) { return Phone.Report("sendClickActionData", page, itemId); }
        public int sendFenletecData(string clickType, string vid, string equipment) { return Phone.Report("sendFenletecData", clickType, vid, equipment); }
        public int sendPlayActionData(string appName, string appVersion, int ipt, string type, string steam, int networkType, string url, string vid, string liveId, int length, int heartbeat, int props, int act_name, int from_type, int moveStart, int moveEnd, string category, string interaction_id)
        {
            return Phone.Report("sendPlayActionData", appName, appVersion, ipt, type, steam, networkType, url, vid, liveId, length, heartbeat, props, act_name, from_type, moveStart, moveEnd, category, interaction_id);
        }
    }

    /// <summary>The movie plug-in's Java object: records the Dolby mode and the system player it is told.</summary>
    public class EasyMovieTexture
    {
        public void SetVideoDolbyType(bool on) { Phone.Report("SetVideoDolbyType", on); }
        public void SetSysPlayerOn(bool on) { Phone.Report("SetSysPlayerOn", on); }
    }

    /// <summary>
    /// The speech engine: keeps the phrases (the choices, or the line to score) and prints what it
    /// is told, starting with them; the recognition result is a callback typed into the host.
    /// </summary>
    public class VoiceRecognition
    {
        string[] m_Phrases = new string[0];

        public void init(PhoneActivity activity) { Phone.Report("VoiceRecognition.init"); }
        public void setData(string[] phrases, int count, bool isScore, object extra) { m_Phrases = phrases; Phone.Report("VoiceRecognition.setData", count, isScore); }
        public void start() { Phone.Report("VoiceRecognition.start", string.Join(" | ", m_Phrases)); }
        public void stop() { Phone.Report("VoiceRecognition.stop"); }
        public void playback(string path) { Phone.Report("VoiceRecognition.playback", path); }
        public void destory() { Phone.Report("VoiceRecognition.destory"); }
    }
}
