/*
 * Picks the first scene at startup from data the host app passes in. Start hooks Client's Esc
 * event to the quit path and runs InitAppData. That either opens a local video at once or requests
 * channel data. The channel callback stores its result in GlobleData and, when a user id exists,
 * also requests course channel data; SkipScene then schedules Jump or Self. Jump reads play_type
 * and loads the home, play or local scene, and any failed request runs NetErrorQuit, which shows a
 * tip and then quits.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RootStart : MonoBehaviour {


	/// <summary>
	/// Tip object that NetErrorQuit activates; if it is left unassigned, the coroutine stops at
	/// SetActive and never reaches the quit.
	/// </summary>
	public GameObject m_NetTipObj;

	// Use this for initialization
	void Start () {

		Singleton<Client>.Instance.EscEvent += QuitOnAndriod;
		InitAppData();
	}

    private void OnDestroy()
    {
		// Removes the handler that Start added, so Client's Esc event does not call into a
		// destroyed RootStart.
		Singleton<Client>.Instance.EscEvent -= QuitOnAndriod;
    }


	/// <summary>
	/// 获取本地频道数据
	/// </summary>
	private void InitAppData()
	{
		// The channel request is skipped and the local file opens at once only on Android, when
		// UnityjudgeNetworkType returns 0 and play_type is "3"; off device the platform check
		// already fails.
		if (Application.platform == RuntimePlatform.Android&&RunApp.UnityjudgeNetworkType()==0 &&
            RunApp.GetIntentData("play_type") == "3")
        {
			RunApp.HideLoadingAnimation();
			GlobleData.GetInstance().m_strLastSceneName = "android";
			LocalVideoPlay();
			
		}
		else
		{
			//获取频道数据

			JsonDataManager.GetInstance().GetChannelListData("1", JsonDataType.ChannelData, ChannelJsonDataCallBack, ChannelJsonDataCallBackError);
		}
	}

	/// <summary>
	/// 频道数据接收返回
	/// </summary>
	/// <param name="pData"></param>
	private void ChannelJsonDataCallBack(C_ChannelDataInfo pData)
	{
		GlobleData.GetInstance().m_pChannelListData = pData;

		// A null or empty user id skips the course request, so m_pChannelCourseListData keeps
		// whatever it held before.
		if (String.IsNullOrEmpty(RunApp.GetUserId()))
		{
            SkipScene();
            return;
		}

		//请求课程频道数据
		JsonDataManager.GetInstance().GetFENLETECChannelListData("1", JsonDataType.ChannelCourseData, FenletecChannelJsonDataCallBack, FenletecChannelJsonDataCallBackError);

	}

	/// <summary>
	/// 请求频道数据失败
	/// </summary>
	private void ChannelJsonDataCallBackError()
	{
		StartCoroutine(NetErrorQuit());
	}
	

	private void FenletecChannelJsonDataCallBack(C_ChannelCourseDataInfo pData)
	{
		GlobleData.GetInstance().m_pChannelCourseListData = pData;
		SkipScene();
	}


	private void IosJumpFenletecChannelJsonDataCallBack(C_ChannelCourseDataInfo pData)
	{
        GlobleData.GetInstance().m_pChannelCourseListData = pData;
		Jump();
	}

	private void FenletecChannelJsonDataCallBackError()
	{
		StartCoroutine(NetErrorQuit());
	}



	private void Kill()
	{
		RunApp.RequestUnityCallQuit();
	}





	private void SkipScene()
	{

		if (UnityEngine.Application.platform == RuntimePlatform.Android)
		{
            // Invoke finds methods by name, so renaming Jump or Self breaks this without an error;
            // the 0.1 s delay moves the scene change out of the data callback. On iOS nothing is
            // scheduled here.
            Invoke("Jump", 0.1f);
		}
        else if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Invoke("Self", 0.1f);
        }
	}

	private void Self()
	{
		SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
	}
	public void IosJump()
	{
		// Ends in Jump on every branch: without a user id the course data is set to null,
		// otherwise it is requested and IosJumpFenletecChannelJsonDataCallBack stores it before
		// calling Jump.
		if (String.IsNullOrEmpty(RunApp.GetUserId()))
		{
            GlobleData.GetInstance().m_pChannelCourseListData = null;
			Jump();
			return;
		}	
		JsonDataManager.GetInstance().GetFENLETECChannelListData("1", JsonDataType.ChannelCourseData, IosJumpFenletecChannelJsonDataCallBack, FenletecChannelJsonDataCallBackError);

	}

	public void Jump()
	{ 
		Debug.Log("uuuuuuuuuuuuuuuuuuuuuuuGetType");
		string strType = RunApp.GetIntentData("play_type"); 
		RunApp.HideLoadingAnimation();
		Debug.Log("uuuuuuuuuuuuuuuuuuuuuuu" + strType);
		GlobleData.GetInstance().m_strLastSceneName = "android";
		// Any other value, including the empty string GetIntentData returns off device, matches no
		// case, so no scene loads even though the loading animation was already hidden.
		switch (strType)
		{
			case "1":
				//打开首页
                SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
				break;
			case "2":
				//打开3D视频播放页面
				string id = RunApp.GetIntentData("play_id");
				string playType = RunApp.GetIntentData("play_type_item");
				Debug.Log("strTypestrTypestrType = " + playType);
				var detailData = new VideoItemData();
				detailData.contentId = id;
				detailData.type = playType;

				GlobleData.GetInstance().m_pDetailItemData = detailData;
				string isdubivideo = RunApp.GetIntentData("is_dubi_video");
				if (isdubivideo == "1")
				{
					GlobleData.GetInstance().m_bIsDubi = true;
				}
				else
				{
					GlobleData.GetInstance().m_bIsDubi = false;
				}
				string strID = RunApp.UnityGetChannelId();
				// The current channel changes only when the host supplies an id; otherwise the
				// previous one stays and a log line is written.
				if (!String.IsNullOrEmpty(strID))
				{
					GlobleData.GetInstance().SetCurChannelDataById(strID);
				}
				else
				{
					FenmeLixUtility.LogInfomation("ccccccccccccccccChannel id is null!");
				}

				SceneLoading.GetInstance().ChangeToScene("playScene", FenmeLixVideoTransitionType.toDark);
				break;
			case "3":
				//打开本地视频播放页面
				LocalVideoPlay();
				break;

		}

	}

	private void LocalVideoPlay()
	{
		string strFilePath = RunApp.GetIntentData("local_filepath");
		string strFileType = RunApp.GetIntentData("local_filetype");
		GlobleData.GetInstance().m_strLocalFileName = strFilePath;
		GlobleData.GetInstance().m_strLocalFileType = strFileType;
		string isdubivideo = RunApp.GetIntentData("is_dubi_video");
		if (isdubivideo == "1")
		{
			GlobleData.GetInstance().m_bIsDubi = true;
		}
		else
		{
			GlobleData.GetInstance().m_bIsDubi = false;
		}
		SceneLoading.GetInstance().ChangeToScene("localScene", FenmeLixVideoTransitionType.toDark);
		return;

	}

	private void QuitOnAndriod()
	{

		//处理内存泄漏
		GameObject pCardbord = GameObject.Find("CardboardMain");
		// Both leftover objects are removed before the host is asked to quit; the camera rig's
		// removal is deferred to the end of the frame, while the input manager goes at once.
		if (pCardbord)
		{
			Debug.Log("DestroyDestroyDestroy CardboardMain ");
			UnityEngine.Object.Destroy(pCardbord);
		}

		//处理内存泄漏
		GameObject pInputObj = GameObject.Find("FenmeLixInputManager");
		if (pInputObj)
		{
			DestroyImmediate(pInputObj);
		}

		RunApp.RequestUnityCallQuit();

	}

	/// <summary>
	/// Quitting comes about 7 s after the failure: 2 s before the tip shows, then 5 s more before
	/// QuitOnAndriod runs.
	/// </summary>
	private IEnumerator NetErrorQuit()
	{
		RunApp.HideLoadingAnimation();
		yield return new WaitForSeconds(2f);
		m_NetTipObj.SetActive(true);
		yield return new WaitForSeconds(5f);
		QuitOnAndriod();
	}
}
