/// <summary>
/// 服务器返回的 JSON 数据
/// </summary>
public enum Platform
{
    /// <summary>
    /// No explicit values are given, so the members take 0 and 1 in declaration order.
    /// </summary>
    Unity_Android,
    Unity_IOS,
}

//频道列表
public class C_ChannelDataInfo
{
    public int status;
    public C_ChannelData[] data;
}

public class C_ChannelData
{
    public string id;
    public string name;
    public string url;  //频道图标地址
    public string icon; //本地图标名
}

public class ImagesData
{
    public string img_640_370;
    public string img_210_280;
}

//首页一组
public class PageDataGroup
{
    public PageDataDetail[] data;
}

public class PageDataDetail
{
    public string title;
    public string contentId;
    public string type;
    public int begin_time;
    public int end_time;
    public ImagesData images;
}

//频道页
public class C_ChannelPageInfo : C_QueryData
{
    /// <summary>
    /// The response wraps its data twice: the outer data holds an object whose own data is the
    /// detail array, so entries are read as info.data.data.
    /// </summary>
    public C_ChannelPageData data;
}

public class C_ChannelPageData
{
    public C_PageDataDetail[] data;
}

/// <summary>
/// Adds no fields, so it has exactly the same shape as PageDataDetail.
/// </summary>
public class C_PageDataDetail : PageDataDetail
{
}

//详情页
public class Q_DetailPageInfo
{
    public Q_DetailPageData data;
}

public class Q_DetailPageData
{
    public string title;
    public string contentId;
    public string type;
    public string description;
    public int vv;
    public ImagesData images;
}

//播放页
public class Q_PlayPageInfo
{
    public int errno;
    public string errmsg;
    public Q_PlayPageData data;
}

public class Q_PlayPageData
{
    public string type;
    public string playUrl;
    public string videoId;
    public string name;
    public float duration;
    public D_Hotspot[] hotspot;
    /// <summary>
    /// Holds the segmented interactive video alongside the single playUrl and the timed hotspot
    /// array.
    /// </summary>
    public P_MainVideoInfo ddInfo; //多段互动视频
}

//普通视频的定时热点
public class D_Hotspot
{
    public string id;
    public string title;
    /// <summary>
    /// Hotspot times and positions arrive as strings, so they must be parsed into numbers before
    /// any use.
    /// </summary>
    public string time;
    public string time_end;
    public string posX;
    public string posY;
    public string posW;
    public string posH;
}

public class P_MainVideoInfo
{
    /// <summary>
    /// api_code and msg give P_MainVideoInfo its own status envelope, nested inside Q_PlayPageData.
    /// </summary>
    public int api_code;
    public string msg;
    public P_MainVideoBrief info;
    public P_VideoSegmentInfo[] data;
}

public class P_MainVideoBrief
{
    public string id;
    public float pieces;
    public float time;
    public string title;
    public string detail;
}

public class P_VideoSegmentInfo
{
    public string vid;
    public float time;
    public string title;
    public string vodtype;
    /// <summary>
    /// Each segment carries its own array of D_Video_ActionInfo nodes, next to its vid and time.
    /// </summary>
    public D_Video_ActionInfo[] nodes;
}

//相关推荐
public class Recommed_ItemData
{
    public string title;
    public string contentId;
    public string type;
    public ImagesData images;
}

//场景之间传递的视频项
public class VideoItemData
{
    /// <summary>
    /// This is the type of GlobleData.m_pDetailItemData, so a selected video passes between scenes
    /// in this shape.
    /// </summary>
    public string name;
    public string contentId;
    public string type;
    public int begin_time;
    public int end_time;
}
