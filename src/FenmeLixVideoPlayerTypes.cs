/// <summary>
/// Enums and plain structs that hold the parsed video description data. FenmeLixVideoSegmentData
/// and FenmeLixVideoHotSpotData match strings such as vodtype and action against these member names
/// exactly, so renaming a member changes which input text parses. CrossNodeType is numbered from 1,
/// so a zero value names no member. D_Video_ActionInfo.additions carries an action's hotspots.
/// </summary>
public enum FenmeLixVideoType
{
    normal, //视频节点，可以理解为普通视频的播放类型
    ctrNode, // 控制节点
    channelNode, // 频道节点
    arrowNode, // 箭头节点
    qrCode, //二维码
    upload, //自拍类型
    VOD_QJ, //全景
    VOD_QJ_3D, //全景3D
    VOD_LIVE, //直播
    VOD_DD, //多段互动
    VOD_COURSE_DD, //课程互动
    VOD_DOLBY, //杜比
}

public enum CrossNodeType
{
    VideoNode = 1, //视频节点
    CtrNode_Quit = 2, //控制节点返回按钮
    CtrNode_Select = 3, //控制节点选取按钮
    ChannelNode = 4, //频道节点
    ArrowNode = 5, //箭头节点
}

public struct D_HotSpotContent
{
    public string title;
    public string displayName;
    public string vodtype;
    public string vid;
    public float time;
    public string action;
    public string target;
    public float node;
    public string ocontent;
    public long extFromNode;
    public long extFromObject;
    public int roleType;
    public bool isSysVoice;
}

public struct D_Longlatitude
{
    public float longitude;
    public float latitude;
    public float radius;
    public float width;
    public float height;
    public float offset;
}

public struct Corner
{
    public string icon;
    public string url;
}

public struct D_Video_ActionInfo
{
    public float time;  //action执行时间
    public string action;//暂停的动作
    public float pause; //暂停的时间
    public string skipTo; //跳转到的node
    #region 附属热点的信息
    public D_HotSpotInfo[] additions;

    #endregion
    public long id; //action的id号
}
