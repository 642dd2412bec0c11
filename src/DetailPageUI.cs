/*
 * Builds the detail page for the item already chosen elsewhere. On start it reads that item's
 * content id from the global data, requests the page JSON, and hides the canvas. When the data
 * arrives, the callback downloads the big image and fills in the title, play count and
 * description. It also wires the big image and the return button, and stores a video item on the
 * big image's CrossNode. It then calls the big-image click handler itself, so playScene loads as
 * soon as the data is in.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailPageUI : MonoBehaviour {

    public Canvas m_uiCanvas;
    public Q_DetailPageInfo m_pCurItemPageData;

	// Use this for initialization
    private void Start()
    {
        string contentId = GlobleData.GetInstance().m_pDetailItemData.contentId;
        // The page is filled only in JsonDataCallBack, which receives the parsed detail data for
        // this content id.
        JsonDataManager.GetInstance().GetDetailPageData(contentId, JsonDataType.DetailPage, JsonDataCallBack);

        m_uiCanvas.gameObject.SetActive(false);
    }

    private void JsonDataCallBack(Q_DetailPageInfo pData)
    {
        m_pCurItemPageData = pData;

        // 查找所有的UI组件
        Image imageBig = m_uiCanvas.transform.FindChild("Panel/Image_big").GetComponent<Image>();

        DownLoadManager.GetInstance().Download_Texture2D(m_pCurItemPageData.data.images.img_640_370, imageBig);

        // 添加点击事件
        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_big").gameObject).onClick = ItemClick;

        // This must run before the click at the end, since ItemClick reads the video data stored
        // here on the image's CrossNode.
        SetItemData(imageBig, m_pCurItemPageData);

        // 文本
        Text textTitle = m_uiCanvas.transform.FindChild("Panel/Image_text_back/Text_title").GetComponent<Text>();
        textTitle.text = m_pCurItemPageData.data.title;

        Text textPlayCount = m_uiCanvas.transform.FindChild("Panel/Image_text_back/Text_play_count").GetComponent<Text>();
        textPlayCount.text = m_pCurItemPageData.data.vv.ToString();

        Text textDes = m_uiCanvas.transform.FindChild("Panel/Image_text_back/Text_des").GetComponent<Text>();
        textDes.text = m_pCurItemPageData.data.description;

        EventTriggerListener.Get(m_uiCanvas.transform.FindChild("Panel/Image_return").gameObject).onClick = ReturnBtn;

        // This simulates a click on the big image, so the page hands over to playScene as soon as
        // its data is filled in.
        ItemClick(m_uiCanvas.transform.FindChild("Panel/Image_big").gameObject);
    }

    /// <summary>
    /// Copies the title, content id and type into a new VideoItemData and gives it to the big
    /// image's CrossNode, where ItemClick reads it back.
    /// </summary>
    private void SetItemData(Image pBig, Q_DetailPageInfo pData)
    {
        CrossNode item = pBig.GetComponent<CrossNode>();

        VideoItemData data = new VideoItemData();
        data.name = pData.data.title;
        data.contentId = pData.data.contentId;
        data.type = pData.data.type;

        item.SetVideoItemData(data);
    }

    void ReturnBtn(GameObject pSender)
    {
        // 返回点击
        SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
    }

    void ItemClick(GameObject pSender)
    {
        if (pSender)
        {
            Debug.Log(pSender.gameObject.name);
        }

        CrossNode item = pSender.GetComponent<CrossNode>();


        if (item)
        {
            Debug.Log(item.m_pVideoData.name);
        }

        // Records the item to play and sets channelScene as the scene to return to, before
        // switching to playScene.
        GlobleData.GetInstance().m_pDetailItemData = item.m_pVideoData;

        GlobleData.GetInstance().m_strLastSceneName = "channelScene";

        SceneLoading.GetInstance().ChangeToScene("playScene", FenmeLixVideoTransitionType.toDark);
    }
}
