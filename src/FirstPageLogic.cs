/*
 * Runs the first page of a head-tracked viewer. On start it hooks gaze clicks on the channel,
 * quit, lock and unlock images, subscribes to the client's escape event, places the quit and
 * channel icons, and requests the first-page JSON. The data callback, or the error callback, fills
 * the CrossNode list: the first node from group 0 and the rest from group 1. The channel icon
 * toggles a channel panel and moves the canvas's children between the UI and Default layers, while
 * lock and unlock switch head rotation tracking and the center cross off or on. The escape event
 * needs two presses within three seconds to quit, but the gazed quit image quits at once by
 * destroying the viewer objects and loading rootScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;

public class FirstPageLogic : MonoBehaviour {

    //----------------------------------------------------------------------------------------------------
    // 属性
    public Canvas m_uiCanvas;

    /// <summary>
    /// Index 0 is the big tile; each index i from 1 upward takes item i-1 of the second data group.
    /// </summary>
    public List<CrossNode> m_crossNodeList = new List<CrossNode>();

    public Image pImageChannel;
    public Image pImageQuit;
    public Image pImageLock;
    public Image pImageUnLock;
    public GameObject m_pPlayerHead;
    public GameObject m_pChannelPanel;

    /// <summary>
    /// Counts escape presses; it goes back to zero after quitting, or three seconds after any
    /// press.
    /// </summary>
    int m_quitTimes;
    
    void Start()
    {
        EventTriggerListener.Get(pImageChannel.gameObject).onClick = ChannelOnClick;
        EventTriggerListener.Get(pImageQuit.gameObject).onClick = QuitCallBackGaze;
        EventTriggerListener.Get(pImageLock.gameObject).onClick = LockOnClick;
        EventTriggerListener.Get(pImageUnLock.gameObject).onClick = UnLockOnClick;
        
        // Paired with the removal in OnDestroy so the event stops calling into this page once it
        // is destroyed.
        Singleton<Client>.Instance.EscEvent += this.QuitCallBack;
        
        // Replaces any value set in the inspector; LockHead looks for a child named Head under
        // this object.
        m_pPlayerHead = GameObject.FindGameObjectWithTag("PlayerHead");

        InitUI();

        AndroidCallback.GetInstance().LightChangeCallback("0");
        
        // 加载首页数据
        JsonDataManager.GetInstance().GetFirstData(JsonDataType.FirstPage, JsonDataCallBack, JsonDataErrorCallBack);

        // Sends the same light-change call again after 0.5 seconds through ResetLigit.
        Invoke("ResetLigit", 0.5f);
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.EscEvent -= this.QuitCallBack;
    }

    void ResetLigit()
    {
        AndroidCallback.GetInstance().LightChangeCallback("0");
    }

    private void InitUI()
    {
        pImageQuit.transform.localPosition = new Vector3(1, -34.5f, 0);

        pImageChannel.transform.localPosition = new Vector3(17, -34.5f, 0);
    }

    /// <summary>
    /// The data is stored in FirstPageDataManger before the refresh, so the error callback can
    /// redraw from it later. Example: with four nodes, node 0 gets (0,0) and nodes 1 to 3 get
    /// (1,0), (1,1) and (1,2).
    /// </summary>
    private void JsonDataCallBack(PageDataInfo pData)
    {
        // 记录数据
        FirstPageDataManger.Instance.m_data = pData;

        // 刷新 UI 
        for (int i = 0; i < m_crossNodeList.Count; i++)
        {
            if(i == 0)  // 刷新大图片
            {
                m_crossNodeList[0].InitData(FirstPageDataManger.Instance.GetDataByIndex(0, 0));
            }
            if(i >= 1)  // 刷新小图片
            {
                m_crossNodeList[i].InitData(FirstPageDataManger.Instance.GetDataByIndex(1, i - 1));
            }
        }
    }

    /// <summary>
    /// After a failed request, redraws from any data stored earlier; with none stored, the tiles
    /// are left as they are.
    /// </summary>
    private void JsonDataErrorCallBack()
    {
        // 保证数据为空 停止刷新防止闪光
        if (FirstPageDataManger.Instance.m_data == null)
        {
            return;
        }

        // 刷新 UI 
        for (int i = 0; i < m_crossNodeList.Count; i++)
        {
            if (i == 0)  // 刷新大图片
            {
                m_crossNodeList[0].InitData(FirstPageDataManger.Instance.GetDataByIndex(0, 0));
            }
            if (i >= 1)  // 刷新小图片
            {
                m_crossNodeList[i].InitData(FirstPageDataManger.Instance.GetDataByIndex(1, i - 1));
            }
        }
    }

    /// <summary>
    /// True stops rotation tracking and snaps the Head child to zero position and rotation; false
    /// only restarts tracking and leaves the current pose.
    /// </summary>
    void LockHead(bool bFlag)
    {
        if (bFlag == true)
        {
            CardboardHead head = m_pPlayerHead.transform.FindChild("Head").GetComponent<CardboardHead>();
            if (head)
            {
                head.trackRotation = false;
                m_pPlayerHead.transform.FindChild("Head").transform.localPosition = Vector3.zero;
                m_pPlayerHead.transform.FindChild("Head").transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
        else
        {
            CardboardHead head = m_pPlayerHead.transform.FindChild("Head").GetComponent<CardboardHead>();
            if (head)
            {
                head.trackRotation = true;
            }
        }
    }

    //----------------------------------------------------------------------------------------------------
    // gameobject

    /// <summary>
    /// 频道图标 被点 
    /// </summary>
    private void ChannelOnClick(GameObject pSender)
    {
        // 测试
        Debug.Log("ChannelOnClick");

        // 频道展示或隐藏
        ChannelAnimNew script = m_pChannelPanel.GetComponent<ChannelAnimNew>();

        // Nothing happens if the channel panel has no ChannelAnimNew component.
        if (script)
        {
            // tips layer
            GameObject pTemp = pImageChannel.transform.parent.gameObject;  // canvasFirst

            // show
            if (script.m_showState)
            {
                script.Hide();

                // The channel icon's parent and its children are re-layered: UI when the panel
                // hides, Default when it shows.
                ChangeChildLayer(pTemp, "UI");  // 玩法上更改 
            }
            else  // hide
            {
                script.Show();
                ChangeChildLayer(pTemp, "Default");
            }
        }
    }

    /// <summary>
    /// 递归修改子节点层级
    /// </summary>
    /// <param name="pObj"></param>
    /// <param name="layer"></param>
    void ChangeChildLayer(GameObject pObj,string layer)
    {
        // Sets the layer on the object and on its descendants depth first, but skips the channel
        // icon, the channel panel and the quit image, together with everything under them, so
        // those keep their layer.
        if(pObj == pImageChannel.gameObject || pObj == m_pChannelPanel.gameObject||pObj == pImageQuit.gameObject)
        {
            return;
        }

        if (pObj.transform.childCount > 0)
        {
            pObj.layer = LayerMask.NameToLayer(layer);
            for(int i = 0 ; i < pObj.transform.childCount; i++)
            {
                ChangeChildLayer(pObj.transform.GetChild(i).gameObject,layer);            
            }
        }
        else
        {
            pObj.layer = LayerMask.NameToLayer(layer);
        }
    }

    /// <summary>
    /// 退出按钮
    /// </summary>
    /// <param name="pSender"></param>
    void QuitOnClick(GameObject pSender)
    {
        // The first press shows the tip; a second press before ResetQuitTimes runs clears the tip
        // and quits.
        m_quitTimes++;

        // 退出
        if (m_quitTimes == 2)
        {
            HideSelf();
            QuitOnAndriod();
            m_quitTimes = 0;
        }

        // 游戏中文字显示
        Text pTextTip;

        // The tip text is looked up by path on every call, here and in HideTip and HideSelf.
        pTextTip = UnityEngine.GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();

        pTextTip.text = "再次点击返回键退出横版";

        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // Fades the tip's alpha to 1 over 0.5 seconds; HideTip later fades it back to 0.
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 1f, 0.5f).OnComplete(() =>
        {

        });

        // Every press schedules its own hide and reset. For example, with presses at 0 s and 4 s,
        // the count resets at 3 s, so the second press shows the tip again instead of quitting.
        Invoke("HideTip", 3f);
        Invoke("ResetQuitTimes", 3f);
    }

    private void HideTip()
    {
        // 游戏中文字显示
        Text pTextTip;

        pTextTip = UnityEngine.GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();

        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // Once the fade to 0 finishes, HideSelf empties the text.
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 0f, 0.5f).OnComplete(() =>
        {
            HideSelf();
        });
    }

    private void HideSelf()
    {
        Text pTextTip = UnityEngine.GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();

        pTextTip.text = string.Empty;
    }

    private void QuitOnAndriod()
    {
        // Destroys CardboardMain and the input manager if they are found, calls
        // RunApp.RequestUnityCallQuit, then loads rootScene.
        GameObject cardboardMain = UnityEngine.GameObject.Find("CardboardMain");
        if (cardboardMain)
        {
            Debug.Log("DestroyDestroyDestroy CardboardMain ");

            GameObject.Destroy(cardboardMain);
        }

        GameObject fenmeLixInputManager = UnityEngine.GameObject.Find("FenmeLixInputManager");
        if(fenmeLixInputManager)
        {
            // Removed immediately rather than at the end of the frame, before rootScene is loaded.
            GameObject.DestroyImmediate(fenmeLixInputManager);
        }

        RunApp.RequestUnityCallQuit();

        SceneManager.LoadScene("rootScene");

    }
    
    private void ResetQuitTimes()
    {
        m_quitTimes = 0;
    }

    /// <summary>
    /// 锁定头部跟踪按钮
    /// </summary>
    /// <param name="pSender"></param>
    private void LockOnClick(GameObject pSender)
    {
        // The lock state is kept in PlayerData along with the change to the head.
        PlayerData.m_bHeadLock = true;
        LockHead(true);

        // 测试
        Debug.Log("LockOnClick");

        pImageLock.gameObject.SetActive(false);
        pImageUnLock.gameObject.SetActive(true);

        // Hides the center cross's parent object and disables the cross script; UnLockOnClick
        // reverses both steps.
        CenterCross.Instance.gameObject.transform.parent.gameObject.SetActive(false);
        CenterCross.Instance.enabled = false;

    }

    private void UnLockOnClick(GameObject pSender)
    {
        PlayerData.m_bHeadLock = false;
        LockHead(false);

        // 测试
        Debug.Log("UnLockOnClick");

        pImageUnLock.gameObject.SetActive(false);
        pImageLock.gameObject.SetActive(true);

        // Unlocked, the gaze cross and its parent show again and its script runs.
        CenterCross.Instance.gameObject.transform.parent.gameObject.SetActive(true);
        CenterCross.Instance.enabled = true;
    }


    //----------------------------------------------------------------------------------------------------
    // 回调

    private void QuitCallBack()
    {
        // Escape goes through the two-press count; QuitOnClick never reads the null sender.
        QuitOnClick(null);
    }

    private void QuitCallBackGaze(GameObject spender)
    {
        // Gazing at the quit image skips the press count and quits at once.
        QuitOnAndriod();
    }
}
