// Stand-in for the content server (a game's server: not rebuilt). It listens on 127.0.0.1, refuses
// a request whose _sign is not the MD5 of its sorted parameters (the rule NetEncryptManager
// follows), answers each path with a JSON file of stubs/data (data/<path>/<id>.json where the
// request names an id, else data/<path>.json, with $SERVER put for its own address), serves the image and bundle files there as they
// are, and answers /time with the present Unix time (the live-time check).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class ContentServer : IDisposable
{
    public const int DefaultPort = 8930;
    readonly HttpListener m_listener = new HttpListener();
    readonly string m_dataDir;
    /// <summary>Each request as "path?query", in the order they came.</summary>
    public readonly List<string> Requests = new List<string>();

    public ContentServer(int port, string dataDir = null)
    {
        m_dataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "data");
        m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = m_listener.GetContext(); }
            catch (Exception) { return; }
            try { Answer(ctx); }
            catch (Exception e) { Console.WriteLine("[server] " + e.Message); }
            finally { ctx.Response.Close(); }
        }
    }

    void Answer(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
        string query = ctx.Request.Url.Query.TrimStart('?');
        lock (Requests) Requests.Add(path + "?" + query);
        var args = query.Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
        string file = Path.Combine(m_dataDir, path.TrimStart('/'));
        int status = 200;
        byte[] body;
        if (File.Exists(file))
            body = File.ReadAllBytes(file);
        else if (path == "/time")
            body = Encoding.UTF8.GetBytes("{\"time\": " + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}");
        else if (!args.TryGetValue("_sign", out string sign) || sign != Sign(args))
        {
            status = 403;
            body = Encoding.UTF8.GetBytes("{\"errno\":403,\"errmsg\":\"bad sign\"}");
        }
        else
        {
            string id = args.ContainsKey("videoId") ? args["videoId"] : args.ContainsKey("id") ? args["id"] : null;
            string perId = Path.Combine(file, id + ".json");
            if (id != null && File.Exists(perId)) body = File.ReadAllBytes(perId);
            else if (File.Exists(file + ".json")) body = File.ReadAllBytes(file + ".json");
            else
            {
                status = 404;
                body = Encoding.UTF8.GetBytes("{\"errno\":404,\"errmsg\":\"no data\"}");
            }
        }
        if (file.EndsWith(".json") || !File.Exists(file))
            body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace("$SERVER", "http://127.0.0.1:" + ctx.Request.Url.Port));
        Console.WriteLine("[server] " + status + " " + path + "?" + query);
        ctx.Response.StatusCode = status;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
    }

    /// <summary>_sign, sig and plat are added after signing, so they are not signed.</summary>
    static string Sign(Dictionary<string, string> args)
    {
        string signed = string.Join("&", args.Where(kv => kv.Key != "_sign" && kv.Key != "sig" && kv.Key != "plat")
            .OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value));
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(signed)).Select(b => b.ToString("x2")));
    }

    public void Dispose() { m_listener.Close(); }

    static void Main(string[] args)
    {
        int port = DefaultPort;
        string data = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--data") data = args[i + 1];
        }
        using (new ContentServer(port, data))
        {
            Console.WriteLine("[server] listening on http://127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
