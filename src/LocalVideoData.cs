/*
 * Serializable record of one local video: names, paths, MIME type, duration, size and id.
 */
using System;

[Serializable]
public class LocalVideoData
{
    public string displayName;
    public string mPinyinDisplayName;
    public string localPath;
    public string mimeType;
    public string path;
    public string title;

    public long duration;
    public long size;
    public int id;
}
