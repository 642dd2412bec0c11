/// <summary>
/// 全局数据：频道、当前播放项和场景之间传递的数据
/// </summary>
public class GlobleData
{
    /// <summary>
    /// Created lazily on the first GetInstance and never replaced, so the fields carry data between
    /// scenes for the whole run.
    /// </summary>
    private static GlobleData pInstance;

    public VideoItemData m_pDetailItemData;                 //当前选中的视频
    public C_ChannelDataInfo m_pChannelListData;            //频道列表
    public C_ChannelCourseDataInfo m_pChannelCourseListData; //课程频道列表
    public C_ChannelData m_pCurChannel;                     //当前频道
    public Q_PlayPageInfo m_pInfo;                          //播放页数据
    public string m_strLastSceneName;                       //返回的场景
    public string m_strLocalFileName;                       //本地视频路径
    public string m_strLocalFileType;                       //本地视频类型 "1".."6"
    public bool m_bIsDubi;

    public static GlobleData GetInstance()
    {
        if (pInstance == null)
            pInstance = new GlobleData();
        return pInstance;
    }

    public C_ChannelData GetChannelDatabyId(string strId)
    {
        if (m_pChannelListData == null || m_pChannelListData.data == null)
            return null;
        // Array.Find returns the first channel whose id matches, or null when none does.
        return System.Array.Find(m_pChannelListData.data, c => c.id == strId);
    }

    public C_ChannelData GetChannelCourseDatabyId(string strId)
    {
        if (m_pChannelCourseListData == null || m_pChannelCourseListData.data == null)
            return null;
        // Course channels are grouped. Groups are scanned in order, groups whose data is null are
        // skipped, and the first matching id in any group is returned.
        foreach (C_ChannelCourseData group in m_pChannelCourseListData.data)
        {
            C_ChannelData data = group.data == null ? null : System.Array.Find(group.data, c => c.id == strId);
            if (data != null)
                return data;
        }
        return null;
    }

    public void SetCurChannelData(C_ChannelData data)
    {
        m_pCurChannel = data;
    }

    public void SetCurChannelDataById(string strId)
    {
        // The plain channel list is tried first, so an id in both lists resolves to the plain
        // channel. If neither list has it, m_pCurChannel becomes null and IsCurChannelRight
        // reports false.
        m_pCurChannel = GetChannelDatabyId(strId) ?? GetChannelCourseDatabyId(strId);
    }

    //当前频道是否有效，无效时返回首页
    public bool IsCurChannelRight()
    {
        return m_pCurChannel != null;
    }
}
