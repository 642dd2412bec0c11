/// <summary>
/// 全局设置：服务器地址和接口路径。每个路径以 ? 结尾，后面接签名后的参数串。
/// </summary>
public static class PlayerData
{
    // 默认指向本机的内容服务器；JsonDataManager.Awake 用手机给的地址替换它
    public static string m_strServerUrl = "http://127.0.0.1:8930";
    /// <summary>
    /// These paths carry no host and must be joined to m_strServerUrl, so replacing the server
    /// address moves every request built from them.
    /// </summary>
    public static string m_strVideoUrl = "/page/list?";          //首页、频道页
    public static string m_strChannelUrl = "/channel/list?";     //频道列表
    public static string m_strCourseList = "/course/list?";      //课程频道列表
    public static string m_strDetailUrl = "/video/detail?";      //详情页
    public static string m_strPlayUrl = "/video/play?";          //播放页
    public static string m_strRecomvideoUrl = "/video/recommend?"; //相关推荐
    public static string m_strResourceUrl = "/resource/list?";   //场景装饰资源
    /// <summary>
    /// A full address, so it does not follow m_strServerUrl when that is replaced.
    /// </summary>
    public static string m_strLiveTimeUrl = "http://api.videoservice.example/time"; //直播校时

    public static string channelLocalIcon = "ChannelIcon/";      //本地频道图标 Resources 路径前缀
    public static bool m_bHeadLock = false;
    public static InputType CurInputType = InputType.HeadCtrl;   //当前输入方式
}
