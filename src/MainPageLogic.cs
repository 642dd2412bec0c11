/*
 * Drives the main page: on start it hides the course tile when no course exists, fills the channel
 * tiles from global data, requests first-page JSON to fill the cross-node list, and handles
 * quitting. A gaze click on the quit button leaves at once, while the Esc event needs two presses
 * within three seconds, showing a fading tip in between. Leaving destroys the Cardboard and input
 * objects, requests the platform quit and loads the root scene.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainPageLogic : MonoBehaviour
{
    public GameObject model_Hudong;
    public GameObject model_FENLETEC;
    public GameObject model_VR;
    public GameObject model_Local;
    public GameObject model_3D;

    public GameObject btn_Quit;

    public GameObject m_FirstSelectObj;

    public List<CrossNode> m_crossNodeList = new List<CrossNode>();


    void Start()
    {
        EventTriggerListener.Get(btn_Quit.gameObject).onClick = QuitCallBackGaze;
        // Unsubscribed in OnDestroy so the singleton does not keep calling a destroyed page.
        Client.Instance.EscEvent += QuitCallBack;
        // With no course data, no course list or an empty first course list, the course tile is
        // hidden and the quit button's navigation is rebuilt so it no longer points at the hidden tile.
        if (GlobleData.GetInstance().m_pChannelCourseListData == null
            || GlobleData.GetInstance().m_pChannelCourseListData.data.Length == 0
            || GlobleData.GetInstance().m_pChannelCourseListData.data[0].data.Length == 0)
        {
            model_FENLETEC.SetActive(false);
            CtrlUINavgation temp = btn_Quit.GetComponent<CtrlUINavgation>();
            temp.ReSetSelectNavigation();
        }

        InitModel();
        JsonDataManager.GetInstance().GetFirstData(JsonDataType.FirstPage, JsonDataCallBack, JsonDataErrorCallBack);
        AndroidCallback.GetInstance().LightChangeCallback("0");
    }

    void OnDestroy()
    {
        Client.Instance.EscEvent -= QuitCallBack;
    }
    private void InitModel()
    {
        if (GlobleData.GetInstance().m_pChannelListData != null)
        {
            model_Hudong.GetComponent<CrossNode>().InitData(GlobleData.GetInstance().GetChannelDatabyId("100"));
            model_VR.GetComponent<CrossNode>().InitData(GlobleData.GetInstance().GetChannelDatabyId("19"));
            model_3D.GetComponent<CrossNode>().InitData(GlobleData.GetInstance().GetChannelDatabyId("106"));
        }
        // The activeSelf test relies on Start hiding this tile whenever the first course list is
        // missing or empty, so data[0].data[0] is only read when it exists.
        if (GlobleData.GetInstance().m_pChannelCourseListData != null && model_FENLETEC.activeSelf)
        {
            model_FENLETEC.GetComponent<CrossNode>().InitData(GlobleData.GetInstance().GetChannelCourseDatabyId(GlobleData.GetInstance().m_pChannelCourseListData.data[0].data[0].id));
        }
    }


    /// <summary>
    /// Stores the page data for reuse, then fills node 0 from group 0 item 0 and each later node i
    /// from group 1 item i-1; with three nodes, node 2 gets group 1 item 1.
    /// </summary>
    private void JsonDataCallBack(PageDataInfo pData)
    {
        FirstPageDataManger.Instance.m_data = pData;
        for (int i = 0; i < m_crossNodeList.Count; i++)
        {
            if (i == 0 )
            {
                m_crossNodeList[0].InitData(FirstPageDataManger.Instance.GetDataByIndex(0, 0));
            }
            if (i >= 1)
            {
                m_crossNodeList[i].InitData(FirstPageDataManger.Instance.GetDataByIndex(1, i - 1));
            }
        }
    }

    /// <summary>
    /// On a failed request the nodes are filled from data stored by an earlier successful callback,
    /// and left untouched if none exists.
    /// </summary>
    private void JsonDataErrorCallBack()
    {
        if (FirstPageDataManger.Instance.m_data == null)
        {
            return;
        }
        for (int i = 0; i < m_crossNodeList.Count; i++)
        {
            if (i == 0)
            {
                m_crossNodeList[0].InitData(FirstPageDataManger.Instance.GetDataByIndex(0, 0));
            }
            if (i >= 1)
            {
                m_crossNodeList[i].InitData(FirstPageDataManger.Instance.GetDataByIndex(1, i - 1));
            }
        }
    }
    private int m_quitTimes = 0;
    /// <summary>
    /// Counts presses and quits on the second; each press also schedules the tip to fade and the
    /// count to reset after three seconds, so presses at 0s and 1s quit, while presses 4s apart
    /// each count as a first press.
    /// </summary>
    private void QuitOnClick(GameObject pSender)
    {
        m_quitTimes++;
        if (m_quitTimes == 2)
        {
            HideSelf();
            QuitOnAndriod();
            m_quitTimes = 0;
        }

        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = "再次点击返回键退出横版";
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 1f, 0.5f).OnComplete(() =>
        {
         
        });
        Invoke("HideTip", 3f);
        Invoke("ResetQuitTimes", 3f);
    }

    private void HideTip()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);
        // Fades the tip to transparent and then empties its text.
        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 0f, 0.5f).OnComplete(() =>
        {
            HideSelf();
        });
    }

    private void HideSelf()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = string.Empty;
    }


    private void QuitOnAndriod()
    {
        GameObject pObjectCardboardMain = GameObject.Find("CardboardMain");
        if (pObjectCardboardMain)
        {
            Debug.Log("DestroyDestroyDestroy CardboardMain ");
            Destroy(pObjectCardboardMain);
        }

        GameObject pObjectVrInput = GameObject.Find("FenmeLixInputManager");
        if (pObjectVrInput)
        {
            // DestroyImmediate removes it at once rather than at the end of the frame.
            DestroyImmediate(pObjectVrInput);
        }
        RunApp.RequestUnityCallQuit();
        SceneManager.LoadScene("rootScene");
    }

    private void ResetQuitTimes()
    {
        m_quitTimes = 0;
    }

    private void QuitCallBack()
    {
        QuitOnClick(null);
    }

    /// <summary>
    /// Gaze clicks skip the two-press confirmation and leave at once.
    /// </summary>
    private void QuitCallBackGaze(GameObject spender)
    {
        QuitOnAndriod();
    }
}
