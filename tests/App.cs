using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the app in the host, against the content server stand-in on a free port: the
/// host's options, then typed commands and waits.
/// </summary>
public sealed class App
{
    static ContentServer s_server;
    static int s_port;
    public static readonly List<string> Log = new List<string>();

    public static ContentServer Server
    {
        get
        {
            if (s_server == null)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                s_port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                s_server = new ContentServer(s_port);
            }
            return s_server;
        }
    }

    public static string Url { get { return "http://127.0.0.1:" + s_port; } }

    public App(params string[] args)
    {
        Host.Reset();
        lock (Server.Requests) Server.Requests.Clear();
        Log.Clear();
        UnityEngine.Debug.Output = Log.Add;
        PlayerData.m_strServerUrl = Url;
        Host.Configure(args);
        Host.Start();
    }

    public App Wait(float seconds) { Host.Wait(seconds); return this; }

    public App Type(params string[] lines)
    {
        foreach (string line in lines) Host.Command(line);
        return this;
    }

    public string Screen { get { return Host.Screen(); } }
    public string Scene { get { return Engine.ActiveScene; } }

    /// <summary>The requests the server had for a path.</summary>
    public static string[] Requests(string path)
    {
        lock (Server.Requests) return Server.Requests.Where(r => r.StartsWith(path + "?")).ToArray();
    }
}
