/*
 * Drives one video or channel tile in a scene. An InitData overload or InitLocalData builds a
 * VideoItemData from the source record, sets the caption, starts a thumbnail download and marks
 * the tile initialised. Hover and focus reach it through the base class's SetSelect, which toggles
 * a highlight object and tweens the tile along z. A click optionally reports an action. Video
 * tiles then store the chosen item in shared global data and open the play scene, or for live
 * items first check a server time against the item's time window. Model tiles that carry channel
 * data open a channel scene instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class CrossNode : CrossNodeBase
{
    public bool m_bSelectMove = true;

    /// <summary>
    /// Baseline local position, taken in Start and again by a delayed reset once the tile's layout
    /// movement has settled.
    /// </summary>
    private Vector3 m_ptOldPosition;
    public VideoItemData m_pVideoData;
    public Text m_itemText;
    public Image m_itemImg;
    public GameObject m_itemSelect;
    public bool m_init = false;

    public C_ChannelData m_channelData;
    public bool ifModel = false;
    public bool ifBack = false;
    public LocalVideoData m_localData;
    public bool ifLocal = false;
    /// <summary>
    /// Set only by InitLocalData; together with m_localData it sends a click down the local
    /// playback path instead of the play-scene change.
    /// </summary>
    private bool isLocalVieo = false;

    protected override void Start()
    {
        base.Start();

        m_ptOldPosition = transform.localPosition;

        // This overwrites any Inspector value of m_itemImg with this object's own Image, so later
        // thumbnail downloads load into the tile itself.
        m_itemImg = GetComponent<Image>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The handler is added on enable and removed on disable, so repeated enable cycles do not
        // stack click subscriptions.
        EventTriggerListener.Get(gameObject).onClick += OnClickSelf;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        EventTriggerListener.Get(gameObject).onClick -= OnClickSelf;
    }

    //击打碰撞
    public void DoHold()
    {
        SetSelect(true);
    }
    public void DoHoldOut()
    {
        SetSelect(false);
    }

    public void InitData(PageDataDetail pageData)
    {
        VideoItemData data = new VideoItemData();
        data.name = pageData.title;
        data.contentId = pageData.contentId;
        data.type = pageData.type;
        data.begin_time = pageData.begin_time;
        data.end_time = pageData.end_time;
        m_pVideoData = data;

        m_itemText.text = pageData.title;

        // This overload loads the 640x370 image field, while the C_PageDataDetail overload uses
        // the 210x280 one.
        DownLoadManager.GetInstance().Download_Texture2D(pageData.images.img_640_370, m_itemImg);
        m_init = true;
    }

    /// <summary>
    /// Builds the item from a local file record: the numeric id becomes the contentId string, and
    /// the MIME type fills the type field. It also turns off the z-move on selection and flags the
    /// tile as local, so a click plays the file.
    /// </summary>
    public void InitLocalData(LocalVideoData localvideoData)
    {
        VideoItemData data = new VideoItemData();
        data.name = localvideoData.title;
        data.contentId = localvideoData.id.ToString();
        data.type = localvideoData.mimeType;
        m_pVideoData = data;
        m_itemText.text = localvideoData.title;
        m_localData = new LocalVideoData();
        m_localData = localvideoData;
        // The thumbnail comes from localPath, whereas the click handler builds its file URL from
        // path.
        DownLoadManager.GetInstance().DownLoad_Texture2DLocal(localvideoData.localPath, m_itemImg);
        m_bSelectMove = false;
        m_init = true;
        isLocalVieo = true;
    }
    public void InitData(Recommed_ItemData pageData)
    {
        VideoItemData data = new VideoItemData();
        data.name = pageData.title;
        data.contentId = pageData.contentId;
        data.type = pageData.type;
        m_pVideoData = data;

        m_itemText.text = pageData.title;

        DownLoadManager.GetInstance().Download_Texture2D(pageData.images.img_640_370, m_itemImg);
        m_init = true;
    }

    /// <summary>
    /// Keeps the channel only when this tile is configured as a channel node; any other node type
    /// clears it, which also disables the channel branches of OnClickSelf.
    /// </summary>
    public void InitData(C_ChannelData channelData)
    {
        if (NodeType == CrossNodeType.ChannelNode)
        {
            m_channelData = channelData;
        }
        else
        {
            m_channelData = null;
        }
    }

    public void InitData(C_PageDataDetail cpageData)
    {

        m_itemText.text = cpageData.title;

        DownLoadManager.GetInstance().Download_Texture2D(cpageData.images.img_210_280, m_itemImg);


        VideoItemData data = new VideoItemData();
        data.name = cpageData.title;
        data.contentId = cpageData.contentId;
        data.type = cpageData.type;
        data.begin_time = cpageData.begin_time;
        data.end_time = cpageData.end_time;
        SetVideoItemData(data);
        // Takes the baseline position again half a second later, after the tile's layout has had
        // time to move.
        DelayResetOldPos(0.5f);
        m_init = true;
    }

    public void SetVideoItemData(VideoItemData data)
    {
        m_pVideoData = data;
    }


    //移动很容易出错。所以移动结束时基准重置.
    public void DelayResetOldPos(float fTime)
    {
        // Invoke finds the method by name, so renaming ResetOldPos stops the reset without a
        // compile error.
        Invoke("ResetOldPos", fTime);
    }
    private void ResetOldPos()
    {
        m_ptOldPosition = transform.localPosition;
    }

    //外部调用具体的 select；
    public override void SetSelect(bool bFlag)
    {
        if (m_itemSelect != null)
        {
            m_itemSelect.SetActive(bFlag);

        }

        // The highlight object is toggled first in every case. Tiles with selection movement then
        // slide to z = -3 when selected and back to 0 when deselected, over 0.3 s with linear
        // easing.
        if (m_bSelectMove)
        {
            if (bFlag)
            {
                Image img = GetComponent<Image>();
                // Without an Image the method returns before any tween, but the highlight has
                // already been set.
                if (!img)
                    return;
                Tweener tween = img.rectTransform.DOLocalMoveZ(-3.0f, 0.3f);
                // SetUpdate(true) runs the tween on unscaled time, so it still animates when
                // Time.timeScale is 0.
                tween.SetUpdate(true);
                tween.SetEase(Ease.Linear);
            }
            else
            {
                Image img = GetComponent<Image>();
                if (!img)
                    return;
                Tweener tween = img.rectTransform.DOLocalMoveZ(0f, 0.3f);
                tween.SetUpdate(true);
                tween.SetEase(Ease.Linear);
            }
        }
    }
    public void OnClickSelf(GameObject pSender)
    {
        // Reporting happens before any navigation. A model tile with channel data sends its
        // channel id converted to int. Any other reporting tile sends the UI-operation action with
        // its configured click code.
        if(ifReport)
        {
            if(ifModel && m_channelData != null)
            {
                RunApp.UnitySendClickActionData(Convert.ToInt32(m_channelData.id), 0);
            }
            else
            {
                RunApp.UnitySendClickActionData((int)ClickActionType.UI_OPERATION, (int)m_ClickCode);
            }
        }
        switch (NodeType)
        {
            case CrossNodeType.VideoNode:
                {
                    // A tile clicked before any initialiser has run only logs and returns, which
                    // also skips the model-tile branches further down.
                    if (!m_init)
                    {
                        FenmeLixUtility.LogInfomation(pSender.gameObject.name + "  : corssItem is not Inited!!!!!!");
                        return;
                    }
                    if (isLocalVieo && m_localData != null)
                    {
                        LocalVideoDataManger.Instance.CurVideoData = m_localData;
                        GlobleData.GetInstance().m_strLocalFileName = "file://" + m_localData.path;
                        Client m_Client = Singleton<Client>.Instance;
                        m_Client.DoselectPlayMode(1);
                    }
                    else
                    {
                        // An item whose type is not VOD_LIVE opens the play scene at once, after
                        // the item and the current scene name are stored globally.
                        if (!m_pVideoData.type.Equals("VOD_LIVE"))
                        {
                            GlobleData.GetInstance().m_pDetailItemData = m_pVideoData;
                            GlobleData.GetInstance().m_strLastSceneName = SceneManager.GetActiveScene().name;

                            SceneLoading.GetInstance().ChangeToScene("playScene", FenmeLixVideoTransitionType.toDark);
                        }
                        else
                        {
                            // Live items wait for the server time check in IsPlayLive before any
                            // scene change.
                            StartCoroutine(IsPlayLive(PlayerData.m_strLiveTimeUrl, m_pVideoData));
                        }
                    }
                }
                break;
            default:

                break;
        }
        // Channel tiles (model tiles with channel data that are not local) store the channel
        // globally and record startnew as the last scene. The channel named 精选 loads startnew, and
        // every other channel opens channelScene.
        if (ifModel && m_channelData != null && !ifLocal)
        {
            LocalVideoDataManger.Instance.ifSelect = false;
            GlobleData.GetInstance().SetCurChannelData(m_channelData);
            GlobleData.GetInstance().m_strLastSceneName = "startnew";
            if (m_channelData.name == "精选")
            {
                SceneLoading.GetInstance().ChangeToScene("startnew", FenmeLixVideoTransitionType.toDark);
            }
            else
            {
                SceneLoading.GetInstance().ChangeToScene("channelScene", FenmeLixVideoTransitionType.toDark);
            }
        }
        // Local model tiles set the selection flag to true, where channel tiles set it to false,
        // before opening channelScene.
        if (ifLocal && ifModel)
        {
            LocalVideoDataManger.Instance.ifSelect = true;
            SceneLoading.GetInstance().ChangeToScene("channelScene", FenmeLixVideoTransitionType.toDark);
        }
    }

    /// <summary>
    /// Downloads the server time text, splits it on spaces, braces, colons and quotes, and reads
    /// the second token as the current time. For example, a body {"time":1500} splits into time and
    /// 1500, so 1500 is compared with end_time and then begin_time. Only a time inside that window,
    /// with both bounds included, opens the play scene; otherwise a tip is shown.
    /// </summary>
    IEnumerator IsPlayLive(string url, VideoItemData m_pVideoData)
    {
        WWW tempUrl = new WWW(url);

        yield return tempUrl;

        string m_time = tempUrl.text;
        char[] dotScore = " {}:\"".ToCharArray();
        string[] m_times = m_time.Split(dotScore, StringSplitOptions.RemoveEmptyEntries);
        if (tempUrl.error != null)
        {
            ShowTip("没有网络，请返回并连接网络再试。");
        }
        else if (int.Parse(m_times[1]) > m_pVideoData.end_time)
        {
            ShowTip("直播已经结束");
        }
        else if (int.Parse(m_times[1]) < m_pVideoData.begin_time)
        {
            ShowTip("直播还未开始");
        }
        else
        {
            GlobleData.GetInstance().m_pDetailItemData = m_pVideoData;
            GlobleData.GetInstance().m_strLastSceneName = SceneManager.GetActiveScene().name;

            SceneLoading.GetInstance().ChangeToScene("playScene", FenmeLixVideoTransitionType.toDark);
        }
    }

    /// <summary>
    /// Finds the shared tip Text by its full hierarchy path, sets the message and fades its alpha
    /// to 1 over 1.5 s. HideTip is scheduled by name to run 2 s later.
    /// </summary>
    private void ShowTip(string temp)
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        pTextTip.text = temp;

        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);

        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 1, 1.5f).OnComplete(() =>
        {

        });
        Invoke("HideTip", 2.0f);
    }

    /// <summary>
    /// Fades the same tip to alpha 0 over 0.5 s, and clears its text through HideSelf once that
    /// fade completes.
    /// </summary>
    private void HideTip()
    {
        Text pTextTip = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();


        pTextTip.color = new Color(pTextTip.color.r, pTextTip.color.g, pTextTip.color.b, pTextTip.color.a);

        DOTween.ToAlpha(() => pTextTip.color, x => pTextTip.color = x, 0, 0.5f).OnComplete(() =>
        {
            HideSelf();
        });

    }

    private void HideSelf()
    {
        Text text = GameObject.Find("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        text.text = string.Empty;
    }
}
