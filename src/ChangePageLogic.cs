/*
 * Builds and pages the video card list for the channel screen, from either the device's local
 * video list or a requested channel page. Start picks the data source and wires the buttons. The
 * data callbacks call ShowContentView, which spawns pages of five cards over several frames and
 * gives data only to page 1. The two arrow buttons slide the content one page per press and give
 * data to a page's cards the first time it is reached. Focus and joystick navigation are reset
 * after each change through FenmeLixSelectableManager. A local play menu, Esc and the joystick
 * menu add overlay states that are opened and closed in a fixed order.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
/// <summary>
/// 首页 逻辑
/// </summary>
public class ChangePageLogic : MonoBehaviour
{
    /// <summary>
    /// m_PanelPageObj is the prefab for one page holder and m_ItemObj the prefab for one card; both
    /// are spawned from ObjectsPool, or instantiated when the pool returns nothing.
    /// </summary>
    public GameObject m_PanelPageObj;
    public GameObject m_ItemObj;
    /// <summary>
    /// The children of m_pObjContent are the page holders in page order, so child m_nCurPage - 1 is
    /// the page on show; SetCurrentDefaultSelectable and LeftOnClick both rely on that order.
    /// </summary>
    public GameObject m_pObjContent;
    /// <summary>
    /// m_Btn_Left moves to the next page and m_Btn_Right to the previous one. Each is switched off
    /// by hiding its first child, clearing CrossNode.interactable and disabling its BoxCollider.
    /// </summary>
    public GameObject m_Btn_Left;
    public GameObject m_Btn_Right;
    public GameObject m_Btn_Quit;
	public GameObject m_Btn_Select;
	public Text m_channelTitle;
	public GameObject m_pPlayerHead = null;
	public GameObject m_ChannelParent;
    public bool m_Show = false;
    /// <summary>
    /// Number of pages: the card count divided by five, rounded up, set in ShowContentView.
    /// </summary>
    int m_nAllPage;
    /// <summary>
    /// 1-based index of the page on show. It is static, so every instance shares it, and it is read
    /// through CurPage.
    /// </summary>
    static int m_nCurPage;

    public static int CurPage
    {
        get { return ChangePageLogic.m_nCurPage; }
        // Assignments through CurPage are dropped; only ShowContentView and the arrow handlers
        // change the page.
        set {  }
    }

    public GameObject m_channelBack;

    public GameObject m_Tips;
    public CanvasGroup m_contentScroll;

    /// <summary>
    /// 本地视频选择
    /// </summary>
    public GameObject m_LocalVideoSelect;

    public GameObject m_2D;
    public GameObject m_3D;
    public GameObject m_QJ;
    public GameObject m_QJ_Hor;
    public GameObject m_QJ_Ver;

    public GameObject m_Close;
    public GameObject m_RobotSelectable;

    /// <summary>
    /// Focus state saved by SetLocalPlaySelectable when the local play menu opens, then restored
    /// and cleared by ResetLocalPlaySelectable.
    /// </summary>
    GameObject m_PreSelectable = null;
    GameObject m_PreDefaultSelectable = null;

    UnityEngine.UI.Navigation m_PreBtnBackNav;

    /// <summary>
    /// oPos_this is the scroll group's starting position. The local play menu pushes it 20 units
    /// along z, and CloseLocalPlay tweens z back to this value.
    /// </summary>
    Vector3 oPos_this;
    /// <summary>
    /// World position the content is tweened to. The arrows step it by 171 from the value captured
    /// in Start.
    /// </summary>
    Vector3 m_ContentRectTransform;

	// 每页个数
	public int[] m_currPageCount;
    /// <summary>
    /// Spawned cards that have no data yet, in spawn order. A card is bound and removed from the
    /// front when its page is first shown, so the front always belongs to the earliest page not yet
    /// visited.
    /// </summary>
    public List<GameObject> m_PageItems;
	/// <summary>
	/// Requests the list data and wires the input. The list itself is built later, in whichever
	/// data callback answers.
	/// </summary>
	void Start()
	{
        // Each of these subscriptions is removed in OnDestroy, so the handlers stop once this
        // object is gone.
        Singleton<Client>.Instance.selectPlayMode += DoSelectLocalPlayMode;
        m_Tips.SetActive(false);
        m_PageItems = new List<GameObject>();
		AndroidCallback.GetInstance ().LightChangeCallback("0");

        /// 如果选择本地播放 则加载本地视频
        if (LocalVideoDataManger.Instance.ifSelect)
        {
            // In local mode the category button is hidden, and OnMenuClick returns early, so the
            // category panel cannot be opened.
            m_Btn_Select.SetActive(false);
            LocalVideoDataManger.Instance.DownLoadLocalData(LocalDataCallBack, LocalDataErrorCallBack);
        }
        else
        {
            string _id = GlobleData.GetInstance().m_pCurChannel.id;
            m_Btn_Select.SetActive(true);//右侧分类可点击
            m_channelTitle.text = GlobleData.GetInstance().m_pCurChannel.name;
            // The reply arrives in JsonDataCallBack, or in JSONDataErrorCallBack on failure.
            JsonDataManager.GetInstance().GetChannelPageData(_id, JsonDataType.ChannelPage, JsonDataCallBack, JSONDataErrorCallBack);
        }

        EventTriggerListener.Get(m_Btn_Left).onClick = LeftOnClick;
        EventTriggerListener.Get(m_Btn_Right).onClick = RightOnClick;
        EventTriggerListener.Get(m_Btn_Quit).onClick = ReturnFunc;
        EventTriggerListener.Get(m_Btn_Select).onClick = ChannelOnClick;


        Singleton<Client>.Instance.EscEvent += OnQuit;
        Singleton<Client>.Instance.EventHandlerJoysitcMenuClick += OnMenuClick;
        m_pPlayerHead = GameObject.FindGameObjectWithTag("PlayerHead");
        // Both positions are captured once, here. Later targets are computed from them, not from
        // the live transforms.
        oPos_this = m_contentScroll.transform.position;
        m_ContentRectTransform = m_pObjContent.GetComponent<RectTransform>().position;
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.selectPlayMode -= this.DoSelectLocalPlayMode;
        Singleton<Client>.Instance.EscEvent -= OnQuit;
        Singleton<Client>.Instance.EventHandlerJoysitcMenuClick -= OnMenuClick;
    }

    #region 相关回调--
    /// <summary>
    /// 本地数据回调
    /// </summary>
    /// <param name="datalist"></param>
    void LocalDataCallBack(LocalVideoData[] datalist)
    {
        // The count comes from the manager, not from datalist. With no videos, both arrows are
        // switched off, the tip shows and Quit becomes the default focus after one second.
        if (LocalVideoDataManger.Instance.GetVideoCount() > 0)
        {
            StartCoroutine(ShowContentView(LocalVideoDataManger.Instance.GetVideoCount()));
        }
        else
        {
            m_Btn_Left.transform.GetChild(0).gameObject.SetActive(false);
            m_Btn_Left.GetComponent<CrossNode>().interactable = false;
            m_Btn_Left.GetComponent<BoxCollider>().enabled = false;

            m_Btn_Right.transform.GetChild(0).gameObject.SetActive(false);
            m_Btn_Right.GetComponent<CrossNode>().interactable = false;
            m_Btn_Right.GetComponent<BoxCollider>().enabled = false;

            m_Tips.SetActive(true);

            StartCoroutine(SetDefaultQuitNode());
        }
    }
    /// <summary>
    /// A failed local load leaves the same empty state as a list with no videos.
    /// </summary>
    void LocalDataErrorCallBack(string errormsg)
    {
        m_Btn_Left.transform.GetChild(0).gameObject.SetActive(false);
        m_Btn_Left.GetComponent<CrossNode>().interactable = false;
        m_Btn_Left.GetComponent<BoxCollider>().enabled = false;

        m_Btn_Right.transform.GetChild(0).gameObject.SetActive(false);
        m_Btn_Right.GetComponent<CrossNode>().interactable = false;
        m_Btn_Right.GetComponent<BoxCollider>().enabled = false;

        m_Tips.SetActive(true);
        StartCoroutine(SetDefaultQuitNode());
    }

    /// <summary>
    /// Null data means no page is built. The tip is shown, focus goes to Quit and both arrows are
    /// switched off.
    /// </summary>
    void JsonDataCallBack(C_ChannelPageInfo pData)
	{
        if(pData == null)
        {
            m_Tips.SetActive(true);
            FenmeLixSelectableManager.Instance.SetDefaultSelectObject(m_Btn_Quit.GetComponent<Selectable>());
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                FenmeLixSelectableManager.Instance.SetSelectedGameObject();
            }
            m_Btn_Left.transform.GetChild(0).gameObject.SetActive(false);
            m_Btn_Left.GetComponent<CrossNode>().interactable = false;
            m_Btn_Left.GetComponent<BoxCollider>().enabled = false;

            m_Btn_Right.transform.GetChild(0).gameObject.SetActive(false);
            m_Btn_Right.GetComponent<CrossNode>().interactable = false;
            m_Btn_Right.GetComponent<BoxCollider>().enabled = false;
            return;
        }
        ChannelPageDataManger.Instance.m_data = pData;
        // A coroutine runs up to its first yield before StartCoroutine returns. With zero items
        // there is no yield, so it finishes here, and SetCurrentDefaultSelectable inside it
        // returns early because no page exists. The block below then puts focus on Quit.
        StartCoroutine( ShowContentView (ChannelPageDataManger.Instance.GetItemCount()));

        if (ChannelPageDataManger.Instance.GetItemCount() == 0)
        {
            FenmeLixSelectableManager.Instance.SetDefaultSelectObject(m_Btn_Quit.GetComponent<Selectable>());
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                FenmeLixSelectableManager.Instance.SetSelectedGameObject();
            }
        }
	}

    void JSONDataErrorCallBack()
    {
        // On a failed request the last held channel data is shown again. With none, the page is
        // left as for a channel without content.
        if (ChannelPageDataManger.Instance.m_data == null)
        {
            JsonDataCallBack(null);
            return;
        }
        StartCoroutine(ShowContentView(ChannelPageDataManger.Instance.GetItemCount()));
    }
	#endregion
	
	#region 视频列表 --
	/// <summary>
	/// Splits the cards five per page. For example, 12 cards give 12 / 5 = 2 with remainder 2, so 3
	/// pages; 0 cards give 0 pages and an empty m_currPageCount.
	/// </summary>
	IEnumerator ShowContentView(int length)
	{
		int n = length;
		m_nAllPage = n / 5;
		int nless = n % 5;
		if (nless > 0) {
			m_nAllPage ++;
		}

		m_currPageCount = new int[m_nAllPage];
        Selectable backSelectable = m_Btn_Quit.GetComponent<Selectable>();
		// With one page or none, the left arrow is off. With more, it is made interactable, though
		// its first child is not shown again here.
		if (m_nAllPage <= 1) {
			// 都不响应
			m_Btn_Left.transform.GetChild(0).gameObject.SetActive (false);
			m_Btn_Left.GetComponent<CrossNode> ().interactable = false;
            //3.6修改为禁止射线
            m_Btn_Left.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Btn_Left.GetComponent<CrossNode>().interactable = true;
            m_Btn_Left.GetComponent<BoxCollider>().enabled = true;

        }
        // The view always starts on page 1, so the right arrow, which goes back, starts off.
        m_Btn_Right.transform.GetChild (0).gameObject.SetActive (false);
		m_Btn_Right.GetComponent<CrossNode> ().interactable = false;
        //3.6修改为禁止射线
        m_Btn_Right.GetComponent<BoxCollider>().enabled = false;


        for (int i = 0; i < m_nAllPage; i++) 
		{
			GameObject obj = ObjectsPool.Spawn( m_PanelPageObj, Vector3.zero,Quaternion.identity) as GameObject?? Instantiate(m_PanelPageObj,Vector3.zero,Quaternion.identity) as GameObject;
			if (obj != null) {				
				obj.transform.SetParent(m_pObjContent.transform);
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
				// The wait after each page and each card spreads the build over several frames.
				// The steps after the loop run only once every card exists.
				yield return new WaitForFixedUpdate ();

				// j walks the flat indices of page i, from i*5 to i*5+4, and children is the slot
				// 0 to 4 within the page. The loop stops after the last card.
				for (int j = i * 5,children = 0; j < (i * 5) + 5; j++,children++) {
					if (j >= n) { break; }
					// Stores the slot of the last card placed, which is the card count minus one.
					// For the third page of 12 cards, j = 10 and 11 leave 1. The binding loops run
					// i from 0 up to this value inclusive.
					m_currPageCount [i] = j - (i * 5);
					GameObject objItem = ObjectsPool.Spawn (m_ItemObj, Vector3.zero, Quaternion.identity) as GameObject?? Instantiate(m_ItemObj,Vector3.zero,Quaternion.identity) as GameObject;	
					if (objItem != null) {
						objItem.transform.SetParent(obj.transform);
						// Slots sit 33 apart from 16, so slots 0 to 4 land at x = 16, 49, 82, 115
						// and 148.
						objItem.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(children * 33 + 16),-1.5f,0);
						// ChannelInputCtr 按 Index(行,列) 找卡片，每行 4 个
						objItem.GetComponent<CrossNode>().Index = new Vector2(children / 4 + 1, children % 4 + 1);
					}
                    m_PageItems.Add(objItem);
					yield return new WaitForFixedUpdate ();
				}
            }
        }

        // Only page 1's cards get data now. Later pages are bound on their first visit in
        // LeftOnClick.
        m_nCurPage = 1;
        // The Length check covers zero cards, where m_currPageCount[0] does not exist.
        for (int i = 0; m_currPageCount.Length > 0 && i <= m_currPageCount[m_nCurPage - 1]; i++)
        {
            if (m_PageItems.Count == 0) break;
            SetShowItemData(m_PageItems[0], m_nCurPage - 1, (m_nCurPage - 1) * 5 + i);
            m_PageItems.RemoveAt(0);
        }

        //修改中间栏的上下cross关系
        ChangeRobotNavgation();
        SetCurrentDefaultSelectable();
        // Input is enabled only after the whole list has been built and focus has been set.
        Singleton<Client>.Instance.DoenableInputEvent();
	}

	/// <summary>
	/// nIndex is the flat card index into whichever data source is active, and iIndex is the page.
	/// Only card (0, 0) schedules itself as the default focus, after half a second.
	/// </summary>
	void SetShowItemData(GameObject obj, int iIndex, int nIndex)
	{
        CrossNode node = obj.GetComponent<CrossNode>();
        if (LocalVideoDataManger.Instance.ifSelect)
        {
            node.InitLocalData(LocalVideoDataManger.Instance.GetVideoDataByIndex(nIndex));
        }
        else
        {
            node.InitData(ChannelPageDataManger.Instance.GetDataByIndex(nIndex));
        }

        if (iIndex == 0 && nIndex == 0)
        {
            StartCoroutine(SetDefaultLocalNode(node));
        }
    }
	#endregion

	#region 左右点击事件 --
	void LeftOnClick(GameObject pSender)
	{
        // The target moves 171 units left from the stored value, not from the live position, so
        // presses during the 0.5 s tween still land on whole page steps. SetUpdate(true) runs the
        // tween independent of Time.timeScale.
        m_ContentRectTransform.x = m_ContentRectTransform.x - 170f - 1f;
        float x = m_ContentRectTransform.x;
        var y = m_ContentRectTransform.y;
        var z = m_ContentRectTransform.z;
        m_pObjContent.GetComponent<RectTransform> ().DOMove (new Vector3(x, y, z), 0.5f).SetUpdate (true).SetEase (Ease.Linear).OnComplete(ChangeRobotNavgation);

		// This button advances to the next page and, the first time that page is reached, binds
		// its cards from the front of m_PageItems.
		m_nCurPage++;
		for (int i = 0; i <= m_currPageCount [m_nCurPage - 1]; i++) {
            // The parent check stops the loop at the page boundary. On a page seen before, its
            // cards were already removed, so the front card belongs to a later page and nothing is
            // rebound. For example, with 12 cards, the first press binds flat indices 5 to 9.
            if (m_PageItems.Count == 0 || m_PageItems[0].transform.parent != m_pObjContent.transform.GetChild(m_nCurPage - 1)) break;
            SetShowItemData(m_PageItems[0], m_nCurPage - 1, (m_nCurPage - 1) * 5 + i);
            m_PageItems.RemoveAt(0);
        }

        // On the last page the left arrow is switched off and DoautoSelectNode is called with (6,
        // 1).
        if (m_nCurPage == m_nAllPage) {
			m_Btn_Left.transform.GetChild (0).gameObject.SetActive (false);
			m_Btn_Left.GetComponent<CrossNode> ().interactable = false;
            //3.6修改为禁止射线
            m_Btn_Left.GetComponent<BoxCollider>().enabled = false;

            Singleton<Client>.Instance.DoautoSelectNode(new Vector2(6, 1), string.Empty);
        }
		// After moving forward, a previous page always exists, so the right arrow is enabled.
		m_Btn_Right.GetComponent<CrossNode>().interactable = true;
        //3.6修改为禁止射线
        m_Btn_Right.GetComponent<BoxCollider>().enabled = true;
        SetCurrentDefaultSelectable();
    }
		
	void RightOnClick(GameObject pSender)
	{
        m_ContentRectTransform.x = m_ContentRectTransform.x + 170f + 1f;
        float x = m_ContentRectTransform.x;
        var y = m_ContentRectTransform.y;
        var z = m_ContentRectTransform.z;
        m_pObjContent.GetComponent<RectTransform>().DOMove(new Vector3(x, y, z), 0.5f).SetUpdate(true).SetEase(Ease.Linear).OnComplete(ChangeRobotNavgation);

        // Going back needs no binding, because every earlier page already has its data.
        m_nCurPage--;
		// Back on page 1, the right arrow is switched off and DoautoSelectNode is called with (6,
		// 2).
		if (m_nCurPage == 1) {
			m_Btn_Right.transform.GetChild (0).gameObject.SetActive (false);
			m_Btn_Right.GetComponent<CrossNode> ().interactable = false;
            //3.6修改为禁止射线
            m_Btn_Right.GetComponent<BoxCollider>().enabled = false;

            Singleton<Client>.Instance.DoautoSelectNode(new Vector2(6, 2), string.Empty);
        }				
		m_Btn_Left.gameObject.GetComponent<CrossNode>().interactable = true;
        //3.6修改为禁止射线
        m_Btn_Left.GetComponent<BoxCollider>().enabled = true;
        SetCurrentDefaultSelectable();
    }

	// 分类
	void ChannelOnClick(GameObject pSender)
	{
        // Shows or hides the category panel, depending on whether it is currently active in the
        // hierarchy.
        ChannelAnimNew _channelAnimNew = m_ChannelParent.GetComponent<ChannelAnimNew>();

        if (!m_ChannelParent.activeInHierarchy)
        {
            _channelAnimNew.Show();
        }
        else
        {
            _channelAnimNew.Hide();
        }
	}

	/// <summary>
	/// Sets the layer on pObj and all its descendants by recursion. Objects named Image_select or
	/// Panel_Channel are skipped together with their whole subtree.
	/// </summary>
	void ChangeChildLayer(GameObject pObj, string layer)
	{
		if (pObj.name == "Image_select" || pObj.name == "Panel_Channel")
			return;
		if (pObj.transform.childCount > 0) {
			pObj.layer = LayerMask.NameToLayer (layer);
			for (int i = 0; i < pObj.transform.childCount; i++) {
				ChangeChildLayer (pObj.transform.GetChild(i).gameObject, layer);
			}
		} else {
			pObj.layer = LayerMask.NameToLayer (layer);
		}
	}

	#endregion
	
	/// <summary>
	/// Leaves for the startnew scene, as Esc does when no panel is open.
	/// </summary>
	void ReturnFunc(GameObject pSender)
	{
		SceneLoading.GetInstance ().ChangeToScene ("startnew",FenmeLixVideoTransitionType.toDark );
	}

	/// <summary>
	/// Shows a prompt in the shared loading canvas text and fades its alpha to 1 over 0.5 s, after
	/// which HideSelf empties the text. HideTip fades the alpha to 0 at 2 s, and QuitOnAndriod
	/// exits at 3 s.
	/// </summary>
	void QuitOnClick(GameObject pSender)
	{
		UnityEngine.UI.Text pTextTip = GameObject.Find ("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<UnityEngine.UI.Text> ();
		pTextTip.text = "请从VR眼镜中拿出手机";
		pTextTip.color = new Color (pTextTip.color.r,pTextTip.color.g,pTextTip.color.b,pTextTip.color.a);
		DOTween.ToAlpha (() => pTextTip.color, x => pTextTip.color = x, 1f, 0.5f).OnComplete ((() => 
			{
				HideSelf();
			}));
		Invoke ("HideTip", 2);
		Invoke ("QuitOnAndriod",3);
	}

	void HideSelf()
	{
		UnityEngine.UI.Text pTextTip = GameObject.Find ("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<UnityEngine.UI.Text> ();
		pTextTip.text = string.Empty;
	}

	void HideTip()
	{
		UnityEngine.UI.Text pTextTip = GameObject.Find ("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<UnityEngine.UI.Text> ();
		pTextTip.color = new Color (pTextTip.color.r,pTextTip.color.g,pTextTip.color.b,pTextTip.color.a);
		DOTween.ToAlpha (() => pTextTip.color, x => pTextTip.color = x, 0f, 0.5f).OnComplete ((() => 
			{
			}));
	}

	/// <summary>
	/// Clears the prompt, destroys CardboardMain if it is found, asks RunApp to quit, then loads
	/// rootScene.
	/// </summary>
	void QuitOnAndriod()
	{
		UnityEngine.UI.Text pTextTip = GameObject.Find ("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<UnityEngine.UI.Text> ();
		pTextTip.text = string.Empty;
		GameObject pObj = GameObject.Find ("CardboardMain");
		if (pObj) {
			Debug.Log ("DestroyDestroyDestroy CardboardMain ");
			Destroy(pObj);
		}
		RunApp.RequestUnityCallQuit();

        //加载一个exit场景
        UnityEngine.SceneManagement.SceneManager.LoadScene("rootScene");
	}

    /// <summary>
    /// Makes the first card of the current page the default focus. It returns without change when
    /// the content is missing, the page is not built yet, the page is empty, or the card has no
    /// Selectable.
    /// </summary>
    public void SetCurrentDefaultSelectable()
    {
        if (m_pObjContent == null)
        {
            return;
        }
        // For example, page 1 with no pages built gives childCount 0, which is <= 0.
        if (m_pObjContent.transform.childCount <= m_nCurPage - 1)
        {
            return;
        }

        Transform trans = m_pObjContent.transform.GetChild(m_nCurPage - 1);
        if (trans && trans.childCount > 0)
        {
            Selectable defaultSelectable = trans.GetChild(0).GetComponent<Selectable>();
            if (!defaultSelectable)
            {
                return;
            }
            // The default is set before ChangeBtnNavgation because that method links the buttons
            // to this card.
            FenmeLixSelectableManager.Instance.SetDefaultSelectObject(defaultSelectable);

            //3.6 改用跨界跳转，需要根据默认焦点设置，防止漏设置
            ChangeBtnNavgation(defaultSelectable);
            if (PlayerData.CurInputType == InputType.Joystick)
            {
                FenmeLixSelectableManager.Instance.SetSelectedGameObject();
            }

            //修改默认焦点上下断点
            ChannelUINavgation c = m_pObjContent.GetComponent<ChannelUINavgation>();
            if (c)
            {
                StartCoroutine(c.SetSelecableNavigation());
            }
        }    
    }



    #region 本地视频播放
    /// <summary>
    /// Does nothing while the local play menu is already showing. Each onClick is assigned, not
    /// added, so reopening the menu does not stack handlers.
    /// </summary>
    public void DoSelectLocalPlayMode(int type)
    {
        if (!m_LocalVideoSelect.activeInHierarchy)
        {
            m_LocalVideoSelect.SetActive(true);
            m_channelBack.SetActive(true);

            m_contentScroll.DOFade(0.2f, 0.5f);
            m_contentScroll.transform.DOMoveZ(oPos_this.z + 20f, 0.2f).SetUpdate(true).SetEase(Ease.Linear);

            // 注册监听
            EventTriggerListener.Get(m_2D).onClick = LocalPlay;
            EventTriggerListener.Get(m_3D).onClick = LocalPlay;
            EventTriggerListener.Get(m_QJ).onClick = LocalPlay;
            EventTriggerListener.Get(m_QJ_Hor).onClick = LocalPlay;
            EventTriggerListener.Get(m_QJ_Ver).onClick = LocalPlay;
            EventTriggerListener.Get(m_Close).onClick = CloseLocalPlay;

            //禁用其他item与跳转跳转使顶部栏无法响应
            SetLocalPlaySelectable();
        }
    }
    /// <summary>
    /// Maps the pressed button's name to a type code in GlobleData; any other name gets the same
    /// code as Btn_QJ.
    /// </summary>
    void LocalPlay(GameObject Spender)
    {
        Debug.Log("---------------------8787----"+ Spender.name);
        switch (Spender.name)
        {
            case "Btn_2D":
                GlobleData.GetInstance().m_strLocalFileType = "1"; 
                break;
            case "Btn_3D":
                GlobleData.GetInstance().m_strLocalFileType = "2";
                break;
            case "Btn_QJ":
                GlobleData.GetInstance().m_strLocalFileType = "3";
                break;
            case "Btn_QJ_Horizontal":
                GlobleData.GetInstance().m_strLocalFileType = "4";
                break;
            case "Btn_QJ_Vertical":
                GlobleData.GetInstance().m_strLocalFileType = "5";
                break;
            default:
                GlobleData.GetInstance().m_strLocalFileType = "3";
                break;
        }

        //----读秒----
        if (RunApp.GetIntentData("is_dubi_video") == "1")
        {
            GlobleData.GetInstance().m_bIsDubi = true;
        }
        else
        {
            GlobleData.GetInstance().m_bIsDubi = false;
        }
        //----读秒----

        GlobleData.GetInstance().m_strLastSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; 
        // The active scene name is stored in GlobleData just before switching to localScene.
        SceneLoading.GetInstance().ChangeToScene("localScene", FenmeLixVideoTransitionType.toDark);

    }

    /// <summary>
    /// Undoes DoSelectLocalPlayMode: focus is restored first, then the scroll group moves back to
    /// its z and fades to full, then the menu is hidden. It relies on SetLocalPlaySelectable having
    /// saved m_PreDefaultSelectable.
    /// </summary>
    void CloseLocalPlay(GameObject Spender)
    {
        if (m_LocalVideoSelect.activeInHierarchy)
        {
            //还原其他导航
            ResetLocalPlaySelectable();

            m_contentScroll.transform.DOMoveZ(oPos_this.z, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
            m_contentScroll.DOFade(1f, 0.5f);

            m_LocalVideoSelect.SetActive(false);
            m_channelBack.SetActive(false);

            
        }
    }

    /// <summary>
    /// Making the scroll group non-interactable blocks the cards while the menu is open. Quit's
    /// navigation, the current selection and the current default are saved before the 2D button
    /// becomes the default.
    /// </summary>
    void SetLocalPlaySelectable()
    {
        m_contentScroll.interactable = false;
        m_PreBtnBackNav = m_Btn_Quit.GetComponent<Selectable>().navigation;
        m_PreSelectable = EventSystem.current.currentSelectedGameObject;
        m_PreDefaultSelectable = FenmeLixSelectableManager.Instance.m_DefaultSelected.gameObject;
        FenmeLixSelectableManager.Instance.SetDefaultSelectObject(m_2D.GetComponent<Selectable>());
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            FenmeLixSelectableManager.Instance.SetSelectedGameObject();
        }
    }

    void ResetLocalPlaySelectable()
    {
        m_contentScroll.interactable = true;

        // With a joystick, the exact earlier selection is restored rather than only the default.
        FenmeLixSelectableManager.Instance.SetDefaultSelectObject(m_PreDefaultSelectable.GetComponent<Selectable>());
        m_Btn_Quit.GetComponent<Selectable>().navigation = m_PreBtnBackNav;

        if (PlayerData.CurInputType == InputType.Joystick)
        {
            FenmeLixSelectableManager.Instance.SetSelectedGameObject(m_PreSelectable);
        }
        m_PreSelectable = null;
        m_PreDefaultSelectable = null;

    }
    #endregion

    /// <summary>
    /// The joystick menu toggles the category panel, except in local mode.
    /// </summary>
    void OnMenuClick()
    {
        if (LocalVideoDataManger.Instance.ifSelect)
        {
            return;
        }
        ChannelOnClick(null);
    }

    /// <summary>
    /// Esc closes the topmost layer: the category panel first, then the local play menu, and
    /// otherwise it leaves for startnew.
    /// </summary>
    void OnQuit()
    {
        if (m_ChannelParent.activeInHierarchy)
        {
            ChannelAnimNew _channelAnimNew = m_ChannelParent.GetComponent<ChannelAnimNew>();
            if (_channelAnimNew != null)
            {
                _channelAnimNew.Hide();
            }
        }
        else if (m_LocalVideoSelect.activeInHierarchy)
        {
            CloseLocalPlay(null);
        }
        else
        {
            SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
        }
    }

    /// <summary>
    /// Waits one second before putting focus on Quit.
    /// </summary>
    IEnumerator SetDefaultQuitNode()
    {
        yield return new WaitForSeconds(1f);
        FenmeLixSelectableManager.Instance.SetDefaultSelectObject(m_Btn_Quit.GetComponent<Selectable>());

        if (PlayerData.CurInputType == InputType.Joystick)
        {
            FenmeLixSelectableManager.Instance.SetSelectedGameObject();
        }
    }

    /// <summary>
    /// Waits half a second before making the given card the default focus.
    /// </summary>
    IEnumerator SetDefaultLocalNode(Selectable selectable)
    {
        yield return new WaitForSeconds(0.5f);
        FenmeLixSelectableManager.Instance.SetDefaultSelectObject(selectable);
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            FenmeLixSelectableManager.Instance.SetSelectedGameObject();
        }
    }

    /// <summary>
    /// Refreshes the robot element's navigation after the list is built and after each page tween.
    /// </summary>
    void ChangeRobotNavgation()
    {
        if (m_RobotSelectable != null)
        {
            m_RobotSelectable.GetComponent<CtrlUINavgation>().ReSetSelectNavigation();
        }
    }

    /// <summary>
    /// Links each interactable button through SetSelecableNavigation. A neighbour that is switched
    /// off is replaced: the right arrow falls back from the left arrow to Quit, and Quit falls back
    /// from the left arrow to the right arrow to none. The arrows and Quit also get the page's
    /// default card and the robot; Select gets only the default card, in the last position.
    /// </summary>
    void ChangeBtnNavgation(Selectable defaultSelectable)
    {
        Selectable buttonLeftSelectable = m_Btn_Left.GetComponent<Selectable>();
        Selectable buttonRightSelectable = m_Btn_Right.GetComponent<Selectable>();
        Selectable buttonQuitSelectable = m_Btn_Quit.GetComponent<Selectable>();
        Selectable robotSelectable = m_RobotSelectable.GetComponent<Selectable>();
        Selectable btnSelect = m_Btn_Select.GetComponent<Selectable>();

        if (buttonRightSelectable != null && buttonRightSelectable.interactable == true)
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(buttonRightSelectable, null, buttonLeftSelectable.interactable ? buttonLeftSelectable : buttonQuitSelectable, defaultSelectable, robotSelectable);
        }

        if (buttonLeftSelectable != null && buttonLeftSelectable.interactable == true)
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(buttonLeftSelectable, buttonRightSelectable.interactable ? buttonRightSelectable : null, buttonQuitSelectable, defaultSelectable, robotSelectable);
        }

        if (buttonQuitSelectable != null && buttonQuitSelectable.interactable == true)
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(buttonQuitSelectable, buttonLeftSelectable.interactable ? buttonLeftSelectable : buttonRightSelectable.interactable ? buttonRightSelectable : null,  null, defaultSelectable, robotSelectable);
        }

        if (btnSelect != null && btnSelect.interactable == true)
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(btnSelect, null, null, null, defaultSelectable);
        }
    }
}
