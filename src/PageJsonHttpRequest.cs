/*
 * Json.NET models for a decoration response: a status plus data holding a color, begin and end
 * values, and a list of packages, each with type, URL and md5.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class DecorationData
{
    [JsonProperty("status")]
    public int Status { get; set; }
    [JsonProperty("data")]
    public DecorationInfo Data { get; set; }
}

public class DecorationInfo
{
    [JsonProperty("id")]
    public int Id { get; set; }
    [JsonProperty("color")]
    public string Color { get; set; }
    [JsonProperty("begin_at")]
    public int BeginAt { get; set; }
    [JsonProperty("end_at")]
    public int EndAt { get; set; }
    [JsonProperty("packages")]
    public List<Package> Packages { get; set; }

    /// <summary>
    /// Scans Packages in order and returns the URL of the first one whose type is
    /// Platform.Unity_Android, or an empty string when none matches.
    /// </summary>
    public string GetUnityUrl()
    {
        for (int i = 0; i < Packages.Count; i++)
        {
            if (Packages[i].Type == Platform.Unity_Android)
            {
                return Packages[i].Url;
            }
        }
        return string.Empty;
    }
}

public class Package
{
    [JsonProperty("type")]
    public Platform Type { get; set; }
    [JsonProperty("url")]
    public string Url { get; set; }
    [JsonProperty("md5")]
    public string Md5 { get; set; }
}
