/// <summary>
/// Enums here are parsed from server strings by name, so renaming a member breaks parsing of
/// existing data.
/// </summary>
public enum FenmeLixVideoType
{
    normal, //视频节点，可以理解为普通视频的播放类型
    ctrNode, // 控制节点
    channelNode, // 频道节点
    arrowNode, // 箭头节点
    qrCode, //二维码
    upload, //自拍类型
}

/// <summary>
/// Starts at 1, so default(CrossNodeType) names no node.
/// </summary>
public enum CrossNodeType
{
    VideoNode = 1, //视频节点
    CtrNode_Quit = 2, //控制节点返回按钮
    CtrNode_Select = 3, //控制节点选取按钮
    ChannelNode = 4, //频道节点
    ArrowNode = 5, //箭头节点
}

/// <summary>
/// Values match the numbered list above, but names, not numbers, are parsed from the server.
/// </summary>
public enum FenmeLixVideoActionType
{
    //0为不带任何附加动作,
    //1盒子项目用  视频暂停3秒
    //2：视频节点-暂停视频
    //3：控制节点-视频转移，跳转到点击热点中指定的视频点
    //4：频道节点-视频转移
    //5：箭头节点-视频自动转移
    //6：音乐节点-音乐跳转
    //7：静止节点-跳转指定的视频点
    //8：控制节点-暂停后等待
    //9：批量打开快捷键
    //10：快捷键-暂停3秒控制结点
    //11：问答节点
    //12：打开热点
    //13：多选热点
    //14：镜头旋转
    none = 0,
    wait3s = 1, //项目-操控提示
    pause = 2, //暂停暂停
    trans = 3,
    tian = 4,
    right = 5, //暂停右键
    music = 6,
    ani = 7,
    wait = 8,
    key = 9,
    keyPause = 10,
    question = 11, //项目-操控提示
    openHotSpot = 12, //项目-时间到自动打开
    Choose = 13,
    rotation = 14, //项目-运镜模式
    auto = 15, //项目--自动打开热点
    over = 16, //结束
    end = 17 //结束

}

public enum FenmeLixVideoTransitionType
{
    directly, //直接跳转
    effect, //有过渡效果跳转
    sceneSwitch // 通过按钮，跳转到指定的场景、指定的视频
}

public enum FenmeLixHotSpotType
{
    multi, //默认，单独节点，即带选取的控制节点（可以一次指向多个热点） type:
    single, //带附加小左按钮控制热点（一个小左热点执行一个动作，一个动作对应另外一个热点，每个热点处于不同的水平位置不能重叠）
    turn, //频道控制节点（可以执行频道转移跳转到新的视频）
    /// <summary>
    /// 点击事件对话框
    /// </summary>
    eventdlg,
    /// <summary>
    /// 用户语音引导对话框
    /// </summary>
    userdlg,
    /// <summary>
    /// 系统语音引导对话框
    /// </summary>
    sysdlg,
    /// <summary>
    /// 设置命令语音类型
    /// </summary>
    cmddlg

}

public enum FenmeLixHotSpotAutoShowType
{
    none, //默认不能在无附属热点时被点击进入下一视频
    click //默认可以在无附属热点时被点击进入下一视频
}

public enum FenmeLixHotSpotShowType
{
    no, //不显示
    yes //显示(仅对引导的对话框类型无效)
}


/// <summary>
/// Filled from server data. extFromNode and extFromObject are copied unchanged into the hotspot.
/// </summary>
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

/// <summary>
/// Value type, so copies are independent.
/// </summary>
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
