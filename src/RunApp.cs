/*
 * Static bridge between Unity and the native host app. On iOS each call goes to a C function
 * linked into the player through "__Internal"; on Android it calls a Java method on the object
 * from AndroidActivity.Current(). On other platforms most methods fall back to a fixed value
 * (empty string, null, 0 or 1) or do nothing. The getters for intent data, user id and channel id
 * feed RootStart's startup choices, while the report and setting methods forward playback and
 * device values. A group of Android-only calls skip the platform check and guard instead with a
 * null activity test and a try/catch.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;


public class RunApp : MonoBehaviour
{

	#region dll

	/// <summary>
	/// These entry points are bound from code linked into the player binary itself, as iOS native
	/// plugins are; each call to one of them in this class sits behind an IPhonePlayer check.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "getStringExtra")]
	private static extern string getStringExtra(string key);


	[DllImport("__Internal", EntryPoint = "UnityCallQuit")]
	private static  extern void UnityCallQuit();


	[DllImport("__Internal", EntryPoint = "initApiForUnity")]
	private static extern void initApiForUnity();

	[DllImport("__Internal", EntryPoint = "SetVideoProcess")]
	private static extern int SetVideoProcess(string strId, string strName, float fCur, float fAll);

	[DllImport("__Internal", EntryPoint = "judgeNetworkType")]
	private static extern int judgeNetworkType();

	[DllImport("__Internal", EntryPoint = "setBrightness")]
	private static extern int setBrightness(int nValue);

	[DllImport("__Internal", EntryPoint = "setSystemCurrVolume")]
	private static extern int setSystemCurrVolume(int nValue);

	[DllImport("__Internal", EntryPoint = "getCurrSysBrightness")]
	private static extern int getCurrSysBrightness();

	[DllImport("__Internal", EntryPoint = "getSysVolume")]
	private static extern int getSysVolume();

	[DllImport("__Internal", EntryPoint = "getServerBaseUrl")]
	private static extern string getServerBaseUrl();

	[DllImport("__Internal", EntryPoint = "GetLocalVideoList")]
	private static extern string GetLocalVideoList();

	//上报点击事件
	[DllImport("__Internal", EntryPoint = "sendClickActionData")]
	private static extern int sendClickActionData(int page,int itemID);

	[DllImport("__Internal", EntryPoint = "getChannelID")]
    private static extern string getChannelID();

    [DllImport("__Internal", EntryPoint = "unityWillPlay")]
    private static extern void unityWillPlay();

	[DllImport("__Internal", EntryPoint = "getUserId")]
	private static extern string getUserId();

	[DllImport("__Internal", EntryPoint = "sendFenletecData")]
	private static extern int sendFenletecData(string clickType, string vid, string equipment);

    //上报播放事件


    [DllImport("__Internal", EntryPoint = "sendPlayActionData")]
    private static extern int sendPlayActionData(string appName, string appVersion,int ipt,string type, string steam,int networkType,string url,string vid,string liveId,int length,int heartbeat,int props,int act_name,int from_type,int moveStart,int moveEnd, string category, string interaction_id);

	#endregion
	//iOS 界面要求只调用
	private static bool m_bIOSInit = false;
	//通知主界面退出
	public static void RequestUnityCallQuit()
	{
		//通知ios
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			UnityCallQuit();
			
		}
		//通知android
		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			// The Java method is looked up by name; on any platform other than iOS and Android
			// neither branch runs, so a quit request in the editor returns without closing
			// anything.
			AndroidJavaObject jo = AndroidActivity.Current();
			jo.Call("UnityCallQuit");
		}
    }

    //通知安卓隐藏加载页面动画
    public static void HideLoadingAnimation()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The same step has a differently named native call on each platform: unityWillPlay on
            // iOS, setLoadingStop on Android.
            unityWillPlay();
        }
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaObject jo = AndroidActivity.Current();
			jo.Call("setLoadingStop");
		}
    }

	public static void playReport()
	{
		// Only Android sends the start and finish reports; iOS returns early, and the int the Java
		// call returns is dropped.
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return;
		}

		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("playReportplayReport start");
			AndroidActivity.Current().Call<int>("playReport");
			Debug.Log("playReportplayReport end");

		}
	}

	public static void endReport(string id,float time)
	{
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return;
		}

		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("playFinishReport start");
			// The array fills Call's params argument list, so Java receives id and time as two
			// separate arguments, with time as a float.
			AndroidActivity.Current().Call<int>("playFinishReport",new object[] { id,time });
			Debug.Log("playFinishReport end");

		}
	}

	/// <summary>
	/// 获取从安卓上一个界面传递的数据
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string GetIntentData(string key)
	{
		//调用iOS 传递参数
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// initApiForUnity runs once, before the first getStringExtra on iOS; the static flag
			// keeps later reads from running it again.
			if (!m_bIOSInit)
			{
				initApiForUnity();
				m_bIOSInit = true;
			}
			string strGetData = getStringExtra(key);
			Debug.Log("GetIntentData = " + key + strGetData);
			return strGetData;
		}
		//调用安卓传递方法
		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			
			// A missing activity gives an empty string, as does any other platform, so a caller
			// comparing the result with a literal such as "3" sees no match.
			if (AndroidActivity.Current() == null)
			{
				Debug.Log("AndroidActivity.Current() = null");
				return string.Empty;
			}
			string str = AndroidActivity.Current().Call<string>("getStringExtra", key);
			return str;
		}
		return string.Empty;
	}
    /// <summary>
    /// 播放进度统一调用
    /// </summary>
    /// <param name="strID"></param>
    /// <param name="strName"></param>
    /// <param name="fCur"></param>
    /// <param name="fAll"></param>
    public static void UnitySetVideoProcess(string strID, string strName, float fCur, float fAll)
    {
        //调用安卓传递方法
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            int errorCode = AndroidActivity.Current().Call<int>("SetVideoProcess", strID, strName, fCur, fAll);
        }
        //调用iOS 传递参数
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            SetVideoProcess(strID, strName, fCur, fAll);
        }
    }
    /// <summary>
    /// 当前网
    /// </summary>
    /// <returns></returns>
    public static int UnityjudgeNetworkType()
    {
        //调用安卓传递方法
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            return AndroidActivity.Current().Call<int>("judgeNetworkType");
        }
        //调用iOS 传递参数
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return judgeNetworkType();
        }
        // Off device this returns 1; RootStart compares the result with 0.
        return 1;
    }

    /// <summary>
    /// 设置系统亮度
    /// </summary>
    /// <param name="nValue"></param>
    public static void UnitysetBrightness(int nValue)
	{
		//调用安卓传递方法
		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			// No range check happens here; nValue reaches the native setter exactly as given.
			AndroidActivity.Current().Call<int>("setBrightness", nValue);
		}
		//调用iOS 传递参数
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			setBrightness(nValue);
		}
	}

    //调整媒体音量
    public static void UnitysetSystemCurrVolume(int nValue)
	{
		//调用安卓传递方法
		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			AndroidActivity.Current().Call<int>("setSystemCurrVolume", nValue);
		}
		//调用iOS 传递参数
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			setSystemCurrVolume(nValue);
		}
	}
    /// <summary>
    /// 当前程序的亮度
    /// </summary>
    /// <returns></returns>
    public static int UnitygetCurrSysBrightness()
    {
        //调用安卓传递方法
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            return AndroidActivity.Current().Call<int>("getCurrSysBrightness");
        }
        //调用iOS 传递参数
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return getCurrSysBrightness();
        }
        // Off device this returns 0, the same as UnitygetSysVolume, so a caller cannot tell a real
        // zero from the fallback.
        return 0;
    }
    /// <summary>
    /// 获取系统音量
    /// </summary>
    /// <returns></returns>
    public static int UnitygetSysVolume()
    {
        //调用安卓传递方法
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            return AndroidActivity.Current().Call<int>("getSysVolume");
        }
        //调用iOS 传递参数
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return getSysVolume();
        }
        return 0;
    }

	/// <summary>
	/// 上报播放事件
	/// </summary>
	/// <param name="Data"></param>
	/// <returns></returns>
	public static int UnitySendPlayActionData(ActionData Data)
	{
		// Any exception from either native call is logged, and the method then returns 0, the same
		// value it returns off device.
		try {
         
			if (UnityEngine.Application.platform == RuntimePlatform.Android)
			{
                
				// AndroidJavaObject.Call picks the Java method by name and by argument types, so
				// these 18 fields must keep this order and their C# types to match the Java
				// sendPlayActionData; the iOS call below passes the same order to the extern.
				return AndroidActivity.Current().Call<int>("sendPlayActionData", Data.app_name,Data.app_version,Data.ipt,Data.type,Data.steam,Data.network_type,Data.url,Data.vid,Data.live_id,Data.length,Data.heartbeat,Data.props,Data.act_name,Data.from_type,Data.moveStart,Data.moveEnd,Data.category,Data.interaction_id);
			}
			//调用iOS 传递参数
			if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return sendPlayActionData(Data.app_name, Data.app_version, Data.ipt, Data.type, Data.steam, Data.network_type, Data.url, Data.vid, Data.live_id, Data.length, Data.heartbeat, Data.props, Data.act_name, Data.from_type, Data.moveStart, Data.moveEnd, Data.category, Data.interaction_id);
			}
		}
		catch(System.Exception e){ 
			Debug.Log (e.Message);
		}
		return 0;
	}

	/// <summary>
	/// 上报点击事件
	/// </summary>
	/// <param name="PageId"></param>
	/// <param name="itemId"></param>
	/// <returns></returns>
	public static int UnitySendClickActionData(int PageId,int itemId)
	{
		// No platform check is made here; a null activity or any exception ends in a return value
		// of 0.
		try {
			AndroidJavaObject jo = AndroidActivity.Current();
			if (jo != null)
			{
				return jo.Call<int>("sendClickActionData", PageId, itemId);
			}
		}
		catch(System.Exception e){ 
			Debug.Log (e.Message);
		}
		return 0;
	}

	/// <summary>
	/// 获取本地视频数据
	/// </summary>
	/// <returns></returns>
	public static string UnityGetLocalVideoList()
	{
		//调用iOS 传递参数
		if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetLocalVideoList();
		}
		//调用安卓传递方法
		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			string str = AndroidActivity.Current().Call<string>("getLocalVideoList");
			return str;
		}
		// Off device there is no list; the caller takes an empty one as its error.
		return null;
	}

	/// <summary>
	/// 获取服务器地址
	/// </summary>
	/// <returns></returns>
	public static string UnitygetServerBaseUrl()
	{
		// Unlike the neighbouring getters, this catch rethrows, so a failed Java call reaches the
		// caller instead of becoming null; null comes back only when there is no activity.
		try {
            
			AndroidJavaObject jo = AndroidActivity.Current();
			if (jo != null)
			{
				return jo.Call<string>("getServerBaseUrl");
			}
		}

		catch(System.Exception){ 
			throw;
		}
		return null;
	}

	/// <summary>
	/// 获取频道号
	/// </summary>
	/// <returns></returns>
	public static string UnityGetChannelId()
	{
		try
		{
			AndroidJavaObject jo = AndroidActivity.Current();
			if (jo != null)
			{
				// The channel id is read through the Java method getTagId; no activity or a logged
				// exception gives null, which RootStart's IsNullOrEmpty check treats as no
				// channel.
				return jo.Call<string>("getTagId");
			}
            
		}
		catch (Exception err)
		{
			Debug.Log(err);
		}
		return null;
	}

	public static int SendFenletecData(string clickType, string vid, string equipment)
	{
		try
		{
			AndroidJavaObject jo = AndroidActivity.Current();
			if (jo != null)
			{
				// Returns the Java result, or 0 when there is no activity or the call throws.
				return jo.Call<int>("sendFenletecData", clickType, vid, equipment);
			}

		}
		catch (Exception err)
		{
			Debug.Log(err);
		}
		return 0;
	}

	public static string GetUserId()
	{
		try
		{
			AndroidJavaObject jo = AndroidActivity.Current();
			if (jo != null)
			{
				// A null result, from no activity or a logged failure, is what RootStart treats as
				// having no user id, which makes it skip the course data request.
				return jo.Call<string>("getUserId");
			}

		}
		catch (Exception err)
		{
			Debug.Log(err);
		}
		return null;
	}
}
