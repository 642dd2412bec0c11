/*
 * Builds the start page: Start requests the first-page data and the channel list from
 * JsonDataManager, and when the page data arrives JsonDataCallBack fills eleven fixed tiles on
 * m_uiCanvas. Each tile gets a title, an image handed to DownLoadManager, a CrossNode holding its
 * VideoItemData, and ItemClick as its click handler. A click copies that tile's data into
 * GlobleData and switches to the play scene. If a request fails, a tip fades in on the loading
 * canvas and fades out again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FirstPageUI : MonoBehaviour
{
	/// <summary>
	/// Canvas whose "Panel" child holds every tile, and every path in JsonDataCallBack is relative
	/// to its transform. It must be assigned before the first-page data arrives.
	/// </summary>
	public Canvas m_uiCanvas;
	// Use this for initialization
	void Start ()
	{
		JsonDataManager.GetInstance().GetFirstData(JsonDataType.FirstPage,JsonDataCallBack, JsonDataErrorCallBack);

        // Both requests are sent back to back and share the same error callback. The page fill
        // does not wait for the channel list.
        JsonDataManager.GetInstance().GetChannelListData("1", JsonDataType.ChannelData, ChannelJsonDataCallBack, JsonDataErrorCallBack);


		// Invoke looks the method up by its name string, so renaming ResetLigit would stop this
		// call without a compile error.
		Invoke ("ResetLigit", 0.5f);
	}

    /// <summary>
    /// Both requests use this handler, and it only shows the tip without retrying anything.
    /// </summary>
    void JsonDataErrorCallBack()
    {
        ShowTip("没有网络，请返回并连接网络再试。");
    }

    void ResetLigit()
    {
        AndroidCallback.GetInstance().LightChangeCallback("0");
    }

    void ShowTip(string str)
    {
        // These paths must match the scene hierarchy exactly, because GameObject.Find searches by
        // full path. The background may be hidden, so it is found under its canvas, which
        // GameObject.Find would not do for an inactive object.
        Image pTipBg = GameObject.Find("CardboardMain/Head/Canvas_Loading").transform.Find("Image_Tip").GetComponent<Image>();
        if (pTipBg)
        {
            pTipBg.gameObject.SetActive(true);
        }

        // Unlike the background, the text is found by its full path, so Text_tip has to be active
        // for this lookup to succeed.
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = str;
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // DOFade animates only the alpha from its current value to 1 over 1.5 seconds.
        pTextTip.DOFade(1, 1.5f).OnComplete(() =>
        {

        });

        // HideTip starts 2 seconds after this call. The text finishes fading in at 1.5 s, stays
        // fully visible until 2 s, and has faded out with the background hidden at about 3.5 s.
        // Like ResetLigit, it is called by its name string.
        Invoke("HideTip", 2);
    }

    void HideTip()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // The background is hidden only when the 1.5-second fade-out finishes, so it stays behind
        // the text while it fades.
        pTextTip.DOFade(0, 1.5f).OnComplete(() =>
        {
            // GameObject.Find finds Image_Tip by this path only while it is active, which ShowTip
            // made it before scheduling this method.
            Image pTipBg = GameObject.Find("CardboardMain/Head/Canvas_Loading/Image_Tip").GetComponent<Image>();
            if (pTipBg)
            {
                pTipBg.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Copies the title, contentId and type of one page entry into a new VideoItemData, so no two
    /// tiles share a data object. The Image must already carry a CrossNode, because none is added
    /// here.
    /// </summary>
    void SetItemData(Image pBig,PageDataDetail pData)
    {
        CrossNode pCross = pBig.GetComponent<CrossNode>();
        VideoItemData data = new VideoItemData();
        data.name = pData.title;
        data.contentId = pData.contentId;
        data.type = pData.type;
        pCross.SetVideoItemData(data);
    }

    /// <summary>
    /// The channel list is only stored in GlobleData, and nothing on this page reads it.
    /// </summary>
    void ChannelJsonDataCallBack(C_ChannelDataInfo pData)
    {
        GlobleData.GetInstance().m_pChannelListData = pData;
    }

	/// <summary>
	/// Fills the tiles in a fixed order from two lists. The large tile takes data[0].data[0], and
	/// the ten small tiles take data[1].data[0] through data[1].data[10].
	/// </summary>
	void JsonDataCallBack(PageDataInfo pData)
	{
        Debug.Log("ssss");
		Text pTextBig = m_uiCanvas.transform.FindChild ("Panel/Image_big/Image_text/Text").GetComponent<Text>();
		// If an entry or a child path is missing, this throws, and every tile after that point is
		// left unfilled.
		pTextBig.text = pData.data[0].data[0].title;
		Image pBig = m_uiCanvas.transform.FindChild ("Panel/Image_big").GetComponent<Image>();
		EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_big").gameObject).onClick = ItemClick;
        SetItemData(pBig, pData.data[0].data[0]);
		// The target Image is passed in, so the 640x370 image is applied to that Image by
		// DownLoadManager and not returned here.
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [0].data [0].images.img_640_370, pBig);

		// The small tiles follow data[1].data in order: indices 0–4 go to Image_s_01..05, 5–7 to
		// Image_left_01..03, and 8–10 to Image_right_01..03. So data[1].data needs at least eleven
		// entries.
		Text pTextS1 = m_uiCanvas.transform.FindChild ("Panel/Image_s_01/Image_text/Text").GetComponent<Text>();
		pTextS1.text = pData.data[1].data[0].title;
		Image pImageS1 = m_uiCanvas.transform.FindChild ("Panel/Image_s_01").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_s_01").gameObject).onClick = ItemClick;
        SetItemData(pImageS1, pData.data[1].data[0]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [0].images.img_640_370, pImageS1);

		Text pTextS2 = m_uiCanvas.transform.FindChild ("Panel/Image_s_02/Image_text/Text").GetComponent<Text>();
		pTextS2.text = pData.data[1].data[1].title;
		Image pImageS2 = m_uiCanvas.transform.FindChild ("Panel/Image_s_02").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_s_02").gameObject).onClick = ItemClick;
        SetItemData(pImageS2, pData.data[1].data[1]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [1].images.img_640_370, pImageS2);

		Text pTextS3 = m_uiCanvas.transform.FindChild ("Panel/Image_s_03/Image_text/Text").GetComponent<Text>();
		pTextS3.text = pData.data[1].data[2].title;
		Image pImageS3 = m_uiCanvas.transform.FindChild ("Panel/Image_s_03").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_s_03").gameObject).onClick = ItemClick;
        SetItemData(pImageS3, pData.data[1].data[2]);
        DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [2].images.img_640_370, pImageS3);

		Text pTextS4 = m_uiCanvas.transform.FindChild ("Panel/Image_s_04/Image_text/Text").GetComponent<Text>();
		pTextS4.text = pData.data[1].data[3].title;
		Image pImageS4 = m_uiCanvas.transform.FindChild ("Panel/Image_s_04").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_s_04").gameObject).onClick = ItemClick;
        SetItemData(pImageS4, pData.data[1].data[3]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [3].images.img_640_370, pImageS4);

		Text pTextS5 = m_uiCanvas.transform.FindChild ("Panel/Image_s_05/Image_text/Text").GetComponent<Text>();
		pTextS5.text = pData.data[1].data[4].title;
		Image pImageS5 = m_uiCanvas.transform.FindChild ("Panel/Image_s_05").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_s_05").gameObject).onClick = ItemClick;
        SetItemData(pImageS5, pData.data[1].data[4]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [4].images.img_640_370, pImageS5);

		// Left column, starting at index 5.
		Text pTextL1 = m_uiCanvas.transform.FindChild ("Panel/Image_left_01/Image_text/Text").GetComponent<Text>();
		pTextL1.text = pData.data[1].data[5].title;
		Image pImageL1 = m_uiCanvas.transform.FindChild ("Panel/Image_left_01").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_left_01").gameObject).onClick = ItemClick;
        SetItemData(pImageL1, pData.data[1].data[5]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [5].images.img_640_370, pImageL1);

		Text pTextL2 = m_uiCanvas.transform.FindChild ("Panel/Image_left_02/Image_text/Text").GetComponent<Text>();
		pTextL2.text = pData.data[1].data[6].title;
		Image pImageL2 = m_uiCanvas.transform.FindChild ("Panel/Image_left_02").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_left_02").gameObject).onClick = ItemClick;
        SetItemData(pImageL2, pData.data[1].data[6]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [6].images.img_640_370, pImageL2);

		Text pTextL3 = m_uiCanvas.transform.FindChild ("Panel/Image_left_03/Image_text/Text").GetComponent<Text>();
		pTextL3.text = pData.data[1].data[7].title;
		Image pImageL3 = m_uiCanvas.transform.FindChild ("Panel/Image_left_03").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_left_03").gameObject).onClick = ItemClick;
        SetItemData(pImageL3, pData.data[1].data[7]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [7].images.img_640_370, pImageL3);

		// Right column, starting at index 8. Index 10 on Image_right_03 is the highest index read.
		Text pTextR1 = m_uiCanvas.transform.FindChild ("Panel/Image_right_01/Image_text/Text").GetComponent<Text>();
		pTextR1.text = pData.data[1].data[8].title;
		Image pImageR1 = m_uiCanvas.transform.FindChild ("Panel/Image_right_01").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_right_01").gameObject).onClick = ItemClick;
        SetItemData(pImageR1, pData.data[1].data[8]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [8].images.img_640_370, pImageR1);

		Text pTextR2 = m_uiCanvas.transform.FindChild ("Panel/Image_right_02/Image_text/Text").GetComponent<Text>();
		pTextR2.text = pData.data[1].data[9].title;
		Image pImageR2 = m_uiCanvas.transform.FindChild ("Panel/Image_right_02").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_right_02").gameObject).onClick = ItemClick;
        SetItemData(pImageR2, pData.data[1].data[9]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [9].images.img_640_370, pImageR2);

		Text pTextR3 = m_uiCanvas.transform.FindChild ("Panel/Image_right_03/Image_text/Text").GetComponent<Text>();
		pTextR3.text = pData.data[1].data[10].title;
		Image pImageR3 = m_uiCanvas.transform.FindChild ("Panel/Image_right_03").GetComponent<Image>();
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_right_03").gameObject).onClick = ItemClick;
        SetItemData(pImageR3, pData.data[1].data[10]);
		DownLoadManager.GetInstance ().Download_Texture2D (pData.data [1].data [10].images.img_640_370, pImageR3);
	}

    /// <summary>
    /// The handler for every tile. It hands the clicked tile's VideoItemData to the play scene
    /// through GlobleData.
    /// </summary>
    void ItemClick(GameObject pSender)
    {
        if (pSender)
        {
            Debug.Log(pSender.gameObject.name);
        }
        Debug.Log("ssssssssssssssssssssssssssssssssssss");
        // pNode is used below without a check, so the sender must carry a CrossNode. SetItemData
        // needs one on every tile it fills.
        CrossNode pNode = pSender.GetComponent<CrossNode>();
        if (pNode)
        {
            Debug.Log(pNode.m_pVideoData.name);
        }
        // Both GlobleData fields are set before ChangeToScene, so they already hold this tile's
        // data and "startnew" when the scene change begins.
        GlobleData.GetInstance().m_pDetailItemData = pNode.m_pVideoData;
        GlobleData.GetInstance().m_strLastSceneName = "startnew";
        SceneLoading.GetInstance().ChangeToScene("playScene", FenmeLixVideoTransitionType.toDark);
    }
}
