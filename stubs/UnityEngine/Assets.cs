// Stand-in for Unity's WWW (real HTTP and file:// URLs; a request is delivered on the frame after
// its answer arrives) and the asset types, kept as plain holders: a texture keeps its bytes and the size read
// from its PNG header, an audio clip its length from its WAV header; nothing is decoded, drawn or heard.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> s_pending = new List<WWW>();
        readonly Task<HttpResponseMessage> m_task;

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(2, 2) { name = url.Substring(url.LastIndexOf('/') + 1) }; t.LoadImage(bytes); return t; } }
        public AssetBundle assetBundle { get { return AssetBundle.LoadFromMemory(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                string path = url.Substring(7);
                if (System.IO.File.Exists(path)) bytes = System.IO.File.ReadAllBytes(path);
                else error = "Couldn't open file " + path;
            }
            else try { m_task = s_client.GetAsync(url); }
            catch (Exception e) { error = e.Message; }
            s_pending.Add(this);
        }

        internal static void DeliverAll()
        {
            foreach (WWW w in s_pending.ToArray()) w.Deliver();
            s_pending.Clear();
        }
        internal static void Reset() { s_pending.Clear(); }

        void Deliver()
        {
            if (m_task != null)
            {
                try
                {
                    HttpResponseMessage r = m_task.GetAwaiter().GetResult();
                    bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
            }
            isDone = true;
        }

        /// <summary>A WAV file's clip gets its length from its header: the data bytes over the byte rate.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            bool wav = bytes.Length >= 44 && bytes[0] == 'R' && bytes[8] == 'W';
            return new AudioClip { name = url, length = wav ? BitConverter.ToInt32(bytes, 40) / (float)BitConverter.ToInt32(bytes, 28) : 0f };
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public byte[] m_bytes = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the bytes and reads the size from a PNG header.</summary>
        public bool LoadImage(byte[] data)
        {
            m_bytes = data ?? new byte[0];
            if (m_bytes.Length < 24 || m_bytes[1] != 'P' || m_bytes[2] != 'N' || m_bytes[3] != 'G')
            {
                width = height = 8; // Unity shows a red question mark of 8x8 for bytes it cannot read
                return false;
            }
            width = m_bytes[16] << 24 | m_bytes[17] << 16 | m_bytes[18] << 8 | m_bytes[19];
            height = m_bytes[20] << 24 | m_bytes[21] << 16 | m_bytes[22] << 8 | m_bytes[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public enum AudioType { MPEG = 13, WAV = 20 }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Stand-in for an asset bundle. Its file is the plainest format that holds named objects: lines
    /// of "Texture2D name base64-of-the-PNG" or "GameObject name".
    /// </summary>
    public class AssetBundle : Object
    {
        readonly List<Object> m_assets = new List<Object>();

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            var bundle = new AssetBundle();
            foreach (string line in System.Text.Encoding.UTF8.GetString(binary).Split('\n'))
            {
                string[] parts = line.Trim().Split(' ');
                if (parts.Length < 2) continue;
                if (parts[0] == "Texture2D")
                {
                    var t = new Texture2D(1, 1) { name = parts[1] };
                    if (parts.Length > 2) t.LoadImage(Convert.FromBase64String(parts[2]));
                    bundle.m_assets.Add(t);
                }
                else if (parts[0] == "GameObject")
                {
                    var go = new GameObject(parts[1]);
                    go.SetActive(false);
                    bundle.m_assets.Add(go);
                }
            }
            return bundle;
        }

        public T[] LoadAllAssets<T>() where T : Object { return m_assets.FindAll(a => a is T).ConvertAll(a => (T)a).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
