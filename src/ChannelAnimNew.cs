/*
 * Drives a drop-down channel menu. Start fills each ChannelNode from the course group that holds
 * the current channel, or else from the full channel list, wires clicks to ItemClick, records the
 * content group's origin and hides the menu. Show and Hide are guarded by m_showState and tween
 * the content group out and back. They also call SetCurrentSelectable and ResetCurrentSelectable,
 * which save and later restore the surrounding buttons' interactability, navigation and selection.
 * ItemClick stores the chosen channel and loads a scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ChannelAnimNew : MonoBehaviour {
	public List<ChannelNode> m_ChannelNodeList;
    public Selectable m_selectBtn;
	public GameObject m_bg;
	public GameObject m_JianTou;
	public CanvasGroup m_contentGroup;
	private Vector3 oPos_this;
	private Vector3 oPos_Group;
	public bool m_showState = false;//is shown

    //radiobuttons navigation
    public Selectable m_BtnLeft;
    public Selectable m_BtnRight;
    public Selectable m_BtnBack;
    private Navigation m_PreBackNav;
    private Navigation m_PreChannelBtnNav;
    private GameObject m_PreSelectable;
    private bool m_BtnLeftInteractable;
    private bool m_BtnRightInteractable;

    string m_CurChannelId;

	void Start () {

        // With the local-video select flag set, the menu and background are deactivated and
        // nothing below runs: no node gets data and no origin is stored.
        if( LocalVideoDataManger.Instance.ifSelect )
        {
            gameObject.SetActive(false);
            m_bg.SetActive(false);
            return;
        }

        m_CurChannelId = GlobleData.GetInstance().m_pCurChannel.id;
        // 当前课程频道所在的课程组
        C_ChannelCourseData pCourse = null;
        // The group search runs only when the current channel has course data. The Find then takes
        // the first group whose data holds a channel with the same id; if that id sits in group B,
        // the nodes list B's channels in order.
        if (GlobleData.GetInstance().GetChannelCourseDatabyId(m_CurChannelId) != null)
            pCourse = Array.Find(GlobleData.GetInstance().m_pChannelCourseListData.data, g => g.data != null && Array.Exists(g.data, c => c.id == m_CurChannelId));

		int index = 0;
        
		foreach(ChannelNode node in m_ChannelNodeList)
		{
            //if cross course is started, use the course detail ;
            if (pCourse != null)
            {
                // Node i shows entry i with a 1-based index (node 0 gets 1); with a group of 3,
                // nodes 3 onward are deactivated.
                if (index < pCourse.data.Length)
                {
                    node.InitData(index + 1, pCourse.data[index]);
                    EventTriggerListener.Get(node.gameObject).onClick = ItemClick;

                    CrossNode cross = node.GetComponent<CrossNode>();

                    if( cross!=null )
                    {
                        cross.InitData(pCourse.data[index]);
                    }

                }
                else
                {
                    node.gameObject.active = false;
                }
            }
            else
            {
                // Without a course group, nodes past the end of the global channel list are
                // neither filled nor deactivated here.
                if (index < GlobleData.GetInstance().m_pChannelListData.data.Length)
                {
                    node.InitData(index + 1, GlobleData.GetInstance().m_pChannelListData.data[index]);
                    EventTriggerListener.Get(node.gameObject).onClick = ItemClick;

                    CrossNode cross = node.GetComponent<CrossNode>();

                    if (cross != null)
                    {
                        cross.InitData(GlobleData.GetInstance().m_pChannelListData.data[index]);
                    }

                }
            }
            index ++;
		}

		oPos_this = gameObject.transform.position;
		// Show and Hide tween relative to this world position, so they assume Start has run.
		oPos_Group = m_contentGroup.transform.position;
        gameObject.SetActive(false);
        m_bg.SetActive(false);
    }
	public void Show()
	{
		// The guard keeps a second Show from overwriting the navigation state saved by the first.
		if (!m_showState) {
			gameObject.SetActive (true);
			m_bg.SetActive (true);
			m_JianTou.transform.localScale = new Vector3 (1, -1, 1);
            Vector3 kTargetPos = new Vector3(oPos_Group.x, oPos_Group.y, oPos_Group.z + 20f);
			// SetUpdate(true) runs the move on unscaled time, so it plays even with Time.timeScale
			// at 0; the content slides 20 units along world z and fades to 0.6 alpha over 0.5 s.
			Tweener Move = m_contentGroup.transform.DOMove(kTargetPos, 0.5f).SetUpdate(true).SetEase(Ease.Linear);
			m_contentGroup.DOFade (0.6f, 0.5f);
            
            //设置 navgation
            SetCurrentSelectable();
        }
		m_showState = true;
	}
	public void Hide()
	{
		if (m_showState) {
            //设置 navgation
            ResetCurrentSelectable();
			Tweener Move = m_contentGroup.transform.DOMove(oPos_Group, 0.5f).SetUpdate(true).SetEase(Ease.Linear);
			m_contentGroup.DOFade (1f, 0.5f);
			gameObject.SetActive (false);
			m_bg.SetActive (false);
			m_JianTou.transform.localScale = new Vector3 (1, 1, 1);
		}
		m_showState = false;
    }

	void ItemClick(GameObject pSender)
	{
		Debug.Log(pSender.name);
		ChannelNode node = pSender.GetComponent<ChannelNode> ();
        CrossNode cross = pSender.GetComponent<CrossNode>();

        // Clicks are reported only for nodes flagged for reporting that also have a CrossNode with
        // channel data.
        if (node.m_ifreport && cross != null && cross.m_channelData !=null)
        {
            // Convert.ToInt32 throws on a non-numeric channel id.
            RunApp.UnitySendClickActionData(Convert.ToInt32(cross.m_channelData.id), 0);    
        }

		GlobleData.GetInstance ().SetCurChannelData (node.Data);

		// The node with this name is the home page ("startnew"); every other node opens its channel.
		if (node.Data.name == "精选") {
			SceneLoading.GetInstance().ChangeToScene ("startnew", FenmeLixVideoTransitionType.toDark);
        }
		else
		{
			SceneLoading.GetInstance().ChangeToScene ("channelScene", FenmeLixVideoTransitionType.toDark);
		}
    }

    //--------------------add navgation info ------------------//

    public void SetCurrentSelectable()
    {
        //设置背景所有的信息无法选择
        m_BtnLeftInteractable = m_BtnLeft.interactable;
        // Left and right states are saved so they can be restored; back and the content group are
        // not saved and are simply re-enabled on reset.
        m_BtnRightInteractable = m_BtnRight.interactable;

        m_BtnLeft.interactable = false;
        m_BtnRight.interactable = false;
        m_BtnBack.interactable = false;
        m_contentGroup.interactable = false;

        //设置选择按钮
        m_PreBackNav = m_BtnBack.navigation;
        m_PreChannelBtnNav = m_selectBtn.navigation;
        m_PreSelectable = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

        // The first node becomes the default selection and the select button's last navigation
        // target, so m_ChannelNodeList must not be empty.
        FenmeLixSelectableManager.Instance.SetDefaultSelectObject(
            m_ChannelNodeList[0].GetComponent<Selectable>());

        FenmeLixSelectableManager.Instance.SetVerticalNavigation(
            m_BtnBack);

        FenmeLixSelectableManager.Instance.SetSelecableNavigation(m_selectBtn,
             null, null, null, 
             m_ChannelNodeList[0].GetComponent<Selectable>());

        //force change selected object;
        if( PlayerData.CurInputType == InputType.Joystick )
        {
            // Only joystick input forces the selection to move.
            FenmeLixSelectableManager.Instance.SetSelectedGameObject();
        }
    }

    public void ResetCurrentSelectable()
    {
        //设置频道切换按钮
        m_BtnLeft.interactable = m_BtnLeftInteractable;
        m_BtnRight.interactable = m_BtnRightInteractable;

        m_contentGroup.interactable = true;
        m_BtnBack.interactable = true;

        m_BtnBack.navigation = m_PreBackNav;
        m_selectBtn.navigation = m_PreChannelBtnNav;

        // If nothing was selected when the menu opened, the default selection is left unchanged
        // here.
        if( m_PreSelectable!=null )
        {
            FenmeLixSelectableManager.Instance.SetDefaultSelectObject(
                m_PreSelectable.GetComponent<Selectable>());
        }

        //force change selected object;
        if (PlayerData.CurInputType == InputType.Joystick)
        {
            FenmeLixSelectableManager.Instance.SetSelectedGameObject();
        }
        
        
    }
}
