using System;

/// <summary>
/// Server reply wrapper; data holds course groups keyed by type.
/// </summary>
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

/// <summary>
/// Query carrying the URL, success and failure callbacks, and the parsed reply.
/// </summary>
public class C_ListCourse_QueryData: QueryData
{
    public string m_strUrl;
    public Action<C_ChannelCourseDataInfo> over_CallBack;
    public Action error_CallBack;
    public C_ChannelCourseDataInfo m_dataPageInfo;
}
