/*
 * Holds a status-wrapped response whose data groups C_ChannelData arrays under a type string.
 */
using System;

public class C_ChannelCourseDataInfo
{
    public int status;
    public C_ChannelCourseData[] data;
    public int errno;
    public string errmsg;
}


public class C_ChannelCourseData
{
    public string type;
    public C_ChannelData[] data;
}
