/*
 * Builds signed request URLs for the content server, starts JSON downloads through DownLoadManager
 * and routes each reply to the caller that asked for it. Each public Get...Data method creates a
 * request object tagged with a JsonDataType and holding callbacks, starts the download and appends
 * the object to pQueryList. On success or failure for a type, the handlers take the earliest
 * queued entry with that tag, deserialize the reply with Json.NET where needed, call the callback
 * and drop the entry. Every URL builder fills a parameter dictionary, turns it into a query string
 * with ksort and appends the GetMd5 result of that string as _sign.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// Tags each request and its reply; the reply handlers pick both the queued entry and the class to
/// cast it to from this value, so each value must pair with one request class.
/// </summary>
public enum JsonDataType
{
    FirstPage,          	//首页
	ChannelData,			//频道数据
    ChannelPage,        	//频道页
    DetailPage,         	//详情页
    PlayPage,           	//播放页
    RecommendPage,			//相关推荐
    ChannelCourseData,
}


public class JsonDataManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake; GetInstance returns null until some JsonDataManager has woken, and a later
    /// instance replaces an earlier one.
    /// </summary>
    private static JsonDataManager pInstance;
    /// <summary>
    /// Pending requests in the order they were issued; entries are QueryData subclasses, removed
    /// once their reply or error arrives, and replies are matched to them by JsonDataType alone.
    /// </summary>
    ArrayList pQueryList = new ArrayList();

    /// <summary>
    /// Scratch parameter set rebuilt by each URL builder that uses it; it is replaced on every
    /// call, so nothing carries over between requests.
    /// </summary>
    private Dictionary<string, string> m_diction;


	void Awake()
	{
		pInstance = this;
		// A non-empty base URL from RunApp overrides PlayerData.m_strServerUrl; an empty or null
		// result leaves the existing value in place.
		string getServerUrl = RunApp.UnitygetServerBaseUrl();
		if(string.IsNullOrEmpty(getServerUrl)==false)
		{
			PlayerData.m_strServerUrl = getServerUrl;
		}
	}

    public static JsonDataManager GetInstance()
    {
        return pInstance;
    }

    //获取首页URL
    string GetFirstJsonUrl(string strId)
    {
        // For GetFirstJsonUrl("37") the parameters are _ak, _time, page 1, limit 50 and id 37, and
        // the signed string is appended to the server and video paths. Dictionary.Add throws on a
        // repeated key, so the keys in paragma must not be any of the four already added.
        string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
        m_diction = new Dictionary<string, string>();
        m_diction.Add("_ak", "YOUR_APP_KEY");
        m_diction.Add("_time", timestamp);
        m_diction.Add("page", "1");
		m_diction.Add("limit", "50");
        string[,] paragma = { { "id", strId} };
        if (paragma != null)
        {
            for (int i = 0; i < paragma.GetLength(0); i++)
            {
                m_diction.Add(paragma[i, 0], paragma[i, 1]);
            }
        }
        // The ksort string is both sent as the query and fed to GetMd5, and _sign is appended
        // after it, so the signature never covers itself.
        string encryptStr = NetEncryptManager.GetInstance().ksort(m_diction);
        string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
        string url = PlayerData.m_strServerUrl + PlayerData.m_strVideoUrl  + encryptStr + "&_sign=" + encryptMd5;
        return url;
    }

	//获取频道列表数据URL
	public string GetChannelListJsonUrl(string strId)
	{
		// Same signing as GetFirstJsonUrl but without page and limit, aimed at m_strChannelUrl.
		string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
		m_diction = new Dictionary<string, string>();
		m_diction.Add("_ak", "YOUR_APP_KEY");
		m_diction.Add("_time", timestamp);
		string[,] paragma = { { "id", strId} };
		if (paragma != null)
		{
			for (int i = 0; i < paragma.GetLength(0); i++)
			{
				m_diction.Add(paragma[i, 0], paragma[i, 1]);
			}
		}
		string encryptStr = NetEncryptManager.GetInstance().ksort(m_diction);
		string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
		string url = PlayerData.m_strServerUrl + PlayerData.m_strChannelUrl  + encryptStr + "&_sign=" + encryptMd5;	
		return url;
	}

    string GetChannelCourseListJsonUrl(string strId)
    {
        string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
        m_diction = new Dictionary<string, string>();
        m_diction.Add("_ak", "YOUR_APP_KEY");
        m_diction.Add("_time", timestamp);
        // Adds the current user id from RunApp to the signed parameters, so the course list
        // request differs per user.
        m_diction.Add("user_id", RunApp.GetUserId());
        string[,] paragma = { { "id", strId } };
        if (paragma != null)
        {
            for (int i = 0; i < paragma.GetLength(0); i++)
            {
                m_diction.Add(paragma[i, 0], paragma[i, 1]);
            }
        }
        string encryptStr = NetEncryptManager.GetInstance().ksort(m_diction);
        string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
        string url = PlayerData.m_strServerUrl + PlayerData.m_strCourseList + encryptStr + "&_sign=" + encryptMd5;
        return url;
    }

    //获取详情页URL
    string GetDetailJsonUrl(string strId)
    {
        string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
        m_diction = new Dictionary<string, string>();
        m_diction.Add("_ak", "YOUR_APP_KEY");
        m_diction.Add("_time", timestamp);
        string[,] paragma = { { "id", strId} };
        if (paragma != null)
        {
            for (int i = 0; i < paragma.GetLength(0); i++)
            {
                m_diction.Add(paragma[i, 0], paragma[i, 1]);
            }
        }
        string encryptStr = NetEncryptManager.GetInstance().ksort(m_diction);
        string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
        string url = PlayerData.m_strServerUrl + PlayerData.m_strDetailUrl + encryptStr + "&_sign=" + encryptMd5;
        return url;
    }

    //获取播放页URL
	string GetPlayJSonUrl(string strId, string strType)
    {
		string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
        m_diction = new Dictionary<string, string>();
        m_diction.Add("_ak", "YOUR_APP_KEY");
        m_diction.Add("_time", timestamp);
		// The timestamp goes in twice, under _time and timestamp, and the video id is sent as
		// videoId rather than id; rand is the fixed string 19.
		m_diction.Add("timestamp", timestamp);
		m_diction.Add("rand", "19");
		m_diction.Add("type", strType);
        string[,] paragma = { { "videoId", strId} };
        if (paragma != null)
        {
            for (int i = 0; i < paragma.GetLength(0); i++)
            {
                m_diction.Add(paragma[i, 0], paragma[i, 1]);
            }
        }
        string encryptStr = NetEncryptManager.GetInstance().ksort(m_diction);
        string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
        string url = string.Empty;
        // Only the suffix changes by platform: iOS adds plat=ios, Android adds nothing, and every
        // other platform including the editor adds plat=pc; all three repeat the signature as sig
        // after _sign.
        switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			url = PlayerData.m_strServerUrl + PlayerData.m_strPlayUrl + encryptStr + "&_sign=" + encryptMd5 + "&sig=" + encryptMd5+"&plat=ios";
            break;
		case RuntimePlatform.Android:
			url = PlayerData.m_strServerUrl + PlayerData.m_strPlayUrl + encryptStr + "&_sign=" + encryptMd5 + "&sig=" + encryptMd5;
			break;
        default:
			url = PlayerData.m_strServerUrl + PlayerData.m_strPlayUrl + encryptStr + "&_sign=" + encryptMd5+ "&sig=" + encryptMd5+"&plat=pc";
            break;
        }
		return url;
    }

    //获取相关推荐URL
    string GetRecommendJSonUrl(string strid, string limit)
    {
        string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
        // Uses a local dictionary rather than m_diction; limit comes from the caller as a string,
        // e.g. "6" gives limit=6 in both the query and the signed text.
        Dictionary<string, string> diction = new Dictionary<string, string>();
        diction.Add("_ak", "YOUR_APP_KEY");
        diction.Add("_time", timestamp);
        diction.Add("id", strid);
        diction.Add("limit",limit);
        string encryptStr = NetEncryptManager.GetInstance().ksort(diction);
        string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
        string url = PlayerData.m_strServerUrl + PlayerData.m_strRecomvideoUrl + encryptStr + "&_sign=" + encryptMd5;
        return url;
    }

	//获取频道资源URL
	public string GetResourceJsonUrl()
	{
		string timestamp = NetEncryptManager.GetInstance().GetTimeStamp();
		Dictionary<string, string> diction = new Dictionary<string, string>();
		diction.Add("_ak", "YOUR_APP_KEY");
		diction.Add("_time", timestamp);
		string encryptStr = NetEncryptManager.GetInstance().ksort(diction);
		string encryptMd5 = NetEncryptManager.GetInstance().GetMd5(encryptStr);
		string url = PlayerData.m_strServerUrl + PlayerData.m_strResourceUrl+ encryptStr + "&_sign=" + encryptMd5;
		Debug.Log("get resource url = "+url);
		return url;
	}

    //产生首页数据
	public void GetFirstData(JsonDataType type, System.Action<PageDataInfo> over_CallBack, System.Action error_CallBack)
    {
        // Always requests id 37 via GetFirstJsonUrl. The type passed must be FirstPage: the reply
        // handler casts any entry tagged FirstPage to PageDataInfo, and an entry with another tag
        // would be cast to some other class and throw InvalidCastException.
        PageDataInfo pageInfo = new PageDataInfo();
        string url = GetFirstJsonUrl("37");
        pageInfo.m_nType = type;
        pageInfo.over_CallBack = over_CallBack;
        pageInfo.error_CallBack = error_CallBack;
        DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack,JsonDownCallBackError);
        Debug.Log("get url = " + url);
        // The entry has to be in pQueryList when DownLoadManager calls back, since an unmatched
        // reply is ignored and its callback never runs.
        pQueryList.Add(pageInfo);
    }

	//产生列表页数据
	public void GetChannelListData(string strId, JsonDataType type, System.Action<C_ChannelDataInfo> over_CallBack, System.Action error_CallBack)
	{
		// Unlike the first-page request this entry keeps its URL in m_strUrl; type must be
		// ChannelData to be cast back to C_List_QueryData.
		C_List_QueryData pageInfo = new C_List_QueryData();
		string url = GetChannelListJsonUrl(strId);
		pageInfo.m_strUrl = url;
		pageInfo.m_nType = type;
		pageInfo.over_CallBack = over_CallBack;
		pageInfo.error_CallBack = error_CallBack;
		DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack,JsonDownCallBackError);
		Debug.Log("get url = " + url);
		pQueryList.Add(pageInfo);
	}

    public void GetFENLETECChannelListData(string strId, JsonDataType type, System.Action<C_ChannelCourseDataInfo> over_CallBack, System.Action error_CallBack)
    {
        // Pair with ChannelCourseData; the URL carries the user id, see
        // GetChannelCourseListJsonUrl.
        C_ListCourse_QueryData pageInfo = new C_ListCourse_QueryData();
        string url = GetChannelCourseListJsonUrl(strId);
        pageInfo.m_strUrl = url;
        pageInfo.m_nType = type;
        pageInfo.over_CallBack = over_CallBack;
        pageInfo.error_CallBack = error_CallBack;
        DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack, JsonDownCallBackError);
        Debug.Log("get url = " + url);
        pQueryList.Add(pageInfo);
    }

    //产生频道页数据
    public void GetChannelPageData(string strId, JsonDataType type, System.Action<C_ChannelPageInfo> over_CallBack,System.Action error_CallBack)
    {
        C_ChannelPageInfo pageInfo = new C_ChannelPageInfo();
        // Reuses the first-page URL builder with the given id, so channel pages hit m_strVideoUrl
        // with page 1 and limit 50; type must be ChannelPage.
        string url = GetFirstJsonUrl(strId);
        pageInfo.m_nType = type;
        pageInfo.over_CallBack = over_CallBack;
        pageInfo.error_CallBack = error_CallBack;
        DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack,JsonDownCallBackError);
        Debug.Log("get url = " + url);
        pQueryList.Add(pageInfo);
    }


    //产生详情数据
	public void GetDetailPageData(string strId, JsonDataType type, System.Action<Q_DetailPageInfo> over_CallBack)
    {
        // Takes no error callback: on failure the error handler only drops this entry, so the
        // caller gets no signal at all.
        D_QueryData pageInfo = new D_QueryData();
        string url = GetDetailJsonUrl(strId);
        pageInfo.m_strUrl = url;
        pageInfo.m_nType = type;
        pageInfo.over_CallBack = over_CallBack;
        DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack,JsonDownCallBackError);
        Debug.Log("get url = " + url);
        pQueryList.Add(pageInfo);
    }

    //产生播放页数据
    public void GetPlayPageData(string strId,	string strType,	JsonDataType type, System.Action<Q_PlayPageInfo> over_CallBack, System.Action over_error_CallBack)
    {
		
        P_QueryData pageInfo = new P_QueryData();
        // Type must be PlayPage; on success the reply also goes to FenmeLixVideoManager before the
        // caller's callback runs.
        string url = GetPlayJSonUrl(strId,strType);
        pageInfo.m_strUrl = url;
        pageInfo.m_nType = type;
        pageInfo.over_CallBack = over_CallBack;
        pageInfo.over_error_CallBack = over_error_CallBack;
        DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack,JsonDownCallBackError);
        Debug.Log("get url = " + url);
        pQueryList.Add(pageInfo);
    }

    //产生推荐数据
    public void GetRecommednPageData(string strId,string limit, JsonDataType type, System.Action<Recommend_PageData> over_CallBack, System.Action error_CallBack)
    {
        Recommend_PageData pageInfo = new Recommend_PageData();
        string url = GetRecommendJSonUrl(strId,limit);
        pageInfo.m_nType = type;
        pageInfo.over_CallBack = over_CallBack;
        pageInfo.error_CallBack = error_CallBack;
        DownLoadManager.GetInstance().GetJosnByUrl(url, type, JsonDownCallBack, JsonDownCallBackError);
        FenmeLixUtility.LogInfomation("get url = " + url);
        pQueryList.Add(pageInfo);
    }

    void JsonDownCallBack(JsonDataType nType, WWW www)
    {
        // Scans from the front, so with two pending requests of the same type the first reply to
        // arrive goes to the one queued first, even if its URL belonged to the other.
        for (int i = 0; i < pQueryList.Count; i++)
        {
            QueryData data = (QueryData)pQueryList[i];
            if (data.m_nType == nType)
            {
                FenmeLixUtility.LogInfomation("服务器返回数据类型为" + nType + "内容为：" + www.text);
                // Every case passes a freshly deserialized object to the queued entry's callback,
                // then removes the entry and returns, so at most one entry is served per reply. If
                // DeserializeObject throws, the exception leaves before Remove and the entry stays
                // queued.
                switch (nType)
                {
                    case JsonDataType.FirstPage:
                        // The deserialized PageDataInfo is a new object whose callback fields are
                        // null; only the queued entry's callback is invoked.
                        PageDataInfo pageObjec = JsonConvert.DeserializeObject<PageDataInfo>(www.text);
                        ((PageDataInfo)pQueryList[i]).over_CallBack(pageObjec);
                        // ArrayList.Remove drops the first element equal to this one; these
                        // classes use reference equality, so exactly this entry goes.
                        pQueryList.Remove(pQueryList[i]);
                        return;
					// Channel list and detail replies are also stored on the entry's
					// m_dataPageInfo before the callback gets them.
					case JsonDataType.ChannelData:
						((C_List_QueryData)pQueryList[i]).m_dataPageInfo = JsonConvert.DeserializeObject<C_ChannelDataInfo>(www.text);
						((C_List_QueryData)pQueryList[i]).over_CallBack(((C_List_QueryData)pQueryList[i]).m_dataPageInfo);
						pQueryList.Remove(pQueryList[i]);
						return;
                    case JsonDataType.ChannelCourseData:
                        ((C_ListCourse_QueryData)pQueryList[i]).m_dataPageInfo = JsonConvert.DeserializeObject<C_ChannelCourseDataInfo>(www.text);
                        ((C_ListCourse_QueryData)pQueryList[i]).over_CallBack(((C_ListCourse_QueryData)pQueryList[i]).m_dataPageInfo);
                        pQueryList.Remove(pQueryList[i]);
                        return;
                    case JsonDataType.ChannelPage:
                        // A reply whose text contains "data":false is reported as null instead of
                        // being deserialized; this is a plain substring check, so spacing such as
                        // "data": false would not match.
                        if (www.text.Contains("\"data\":false"))
                        {
                            ((C_ChannelPageInfo)pQueryList[i]).over_CallBack(null);
                            pQueryList.Remove(pQueryList[i]);
                            return;
                        }
                        C_ChannelPageInfo channelObj = JsonConvert.DeserializeObject<C_ChannelPageInfo>(www.text);
                        ((C_ChannelPageInfo)pQueryList[i]).over_CallBack(channelObj);
                        pQueryList.Remove(pQueryList[i]);
                        return;
                    case JsonDataType.DetailPage:
						((D_QueryData)pQueryList[i]).m_dataPageInfo = JsonConvert.DeserializeObject<Q_DetailPageInfo>(www.text);
						((D_QueryData)pQueryList[i]).over_CallBack(((D_QueryData)pQueryList[i]).m_dataPageInfo);
						pQueryList.Remove(pQueryList[i]);
                        return;
                    case JsonDataType.PlayPage:
						Debug.Log(www.text);
						Q_PlayPageInfo playPageInfo = JsonConvert.DeserializeObject<Q_PlayPageInfo>(www.text);
						// The video manager gets the play data first, then the caller's callback
						// runs with the same object.
						Singleton<FenmeLixVideoManager>.Instance.InitPlayPageData(playPageInfo);
                        ((P_QueryData)pQueryList[i]).over_CallBack(playPageInfo);
                        pQueryList.Remove(pQueryList[i]);
                        return;
                    case JsonDataType.RecommendPage:
                        Recommend_PageData recommendObj = JsonConvert.DeserializeObject<Recommend_PageData>(www.text);
                        FenmeLixUtility.LogInfomation("pageInfo.type====================================="+recommendObj.m_nType);
                        ((Recommend_PageData)pQueryList[i]).over_CallBack(recommendObj);
                        pQueryList.Remove(pQueryList[i]);
                        return;
                }
             }
        }
    }

    /// <summary>
    /// Calls the error callback of the first queued request of this type, then removes that entry
    /// whatever the type.
    /// </summary>
    void JsonDownCallBackError(JsonDataType nType, WWW www)
    {
        for (int i = 0; i < pQueryList.Count; i++)
        {
            QueryData data = (QueryData)pQueryList[i];
            if (data.m_nType == nType)
            {
				FenmeLixUtility.LogInfomation("Query data error: " + www.error);
                // DetailPage has no error callback, so that case only falls through to the removal
                // below.
                switch (nType)
                {
                    case JsonDataType.FirstPage:
                        ((PageDataInfo)pQueryList[i]).error_CallBack();
                        break;
				case JsonDataType.ChannelData:
					((C_List_QueryData)pQueryList[i]).error_CallBack();
					break;
            	case JsonDataType.ChannelPage:
					((C_ChannelPageInfo)pQueryList[i]).error_CallBack();
					break;
                case JsonDataType.ChannelCourseData:
                    ((C_ListCourse_QueryData)pQueryList[i]).error_CallBack();
                    break;
                case JsonDataType.DetailPage:
                    break;
                case JsonDataType.PlayPage:
					((P_QueryData)pQueryList[i]).over_error_CallBack();
					break;
                case JsonDataType.RecommendPage:
                    ((Recommend_PageData)pQueryList[i]).error_CallBack();
                    break;
                }
                // Removal runs for every matched type, so a failed request never stays queued.
                pQueryList.Remove(pQueryList[i]);
                return;
            }
        }
    }
}

//频道页数据信息
public class QueryData
{
	/// <summary>
	/// Filled only by the channel list, course list, detail and play requests; the other request
	/// methods leave it null.
	/// </summary>
	public string m_strUrl;							//访问地址
	/// <summary>
	/// Set from the caller's JsonDataType argument; the reply and error handlers match and cast
	/// entries by this value.
	/// </summary>
	public JsonDataType m_nType;                    //数据类型

}

//首页数据请求信息
public class PageDataInfo : QueryData
{
    /// <summary>
    /// Filled from the reply JSON when this class is the deserialization target; a queued request
    /// entry keeps it null.
    /// </summary>
    public PageDataGroup[] data;
    public System.Action<PageDataInfo> over_CallBack;   //回调
    public System.Action error_CallBack;   								//回调
}



//频道页数据请求
public class C_QueryData : QueryData
{
    public System.Action<C_ChannelPageInfo> over_CallBack;   //回调
	public System.Action error_CallBack;   //回调
}

//频道列表数据请求
public class C_List_QueryData : QueryData
{
	/// <summary>
	/// Set by the reply handler just before over_CallBack receives the same object.
	/// </summary>
	public C_ChannelDataInfo m_dataPageInfo;
	public System.Action<C_ChannelDataInfo> over_CallBack;   //回调
	public System.Action error_CallBack;   								//回调
}

//课程列表数据请求
public class C_ListCourse_QueryData : QueryData
{
    public C_ChannelCourseDataInfo m_dataPageInfo;
    public System.Action<C_ChannelCourseDataInfo> over_CallBack;   //回调
    public System.Action error_CallBack;                                //回调
}

//详情页数据请求
public class D_QueryData : QueryData
{
	public Q_DetailPageInfo m_dataPageInfo;
	public System.Action<Q_DetailPageInfo> over_CallBack; 		
}

//播放页请求
public class P_QueryData : QueryData
{
	/// <summary>
	/// The PlayPage reply case passes its parsed object straight to the callback and leaves this
	/// field null.
	/// </summary>
	public Q_PlayPageInfo m_dataPageInfo;
    public System.Action<Q_PlayPageInfo> over_CallBack;   //回调
    public System.Action over_error_CallBack;     //回调
}

//推荐页请求
public class Recommend_PageData : QueryData
{
    /// <summary>
    /// status and data come from the reply JSON; the callbacks are used only on the queued request
    /// entry.
    /// </summary>
    public int status;
    public Recommed_ItemData[] data;
    public System.Action<Recommend_PageData> over_CallBack;   //回调
    public System.Action error_CallBack;   //回调
}
