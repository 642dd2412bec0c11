// The scenes, which are not written as engine files: each recipe names the objects a scene holds
// and their scripts; Fill then sets every unset public or [SerializeField] field the way a saved
// scene would (a child holding the field's component, an inactive template for a prefab, blank art,
// empty lists and events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly List<GameObject> s_made = new List<GameObject>();

    static readonly Dictionary<string, Action> s_recipes = new Dictionary<string, Action>
    {
        { "rootScene", RootScene },
        { "startnew", StartNew },
        { "channelScene", ChannelScene },
        { "playScene", PlayScene },
        { "RecommendScene", RecommendScene },
        { "localScene", LocalScene },
    };

    public static void Build(string scene)
    {
        s_made.Clear();
        if (s_recipes.TryGetValue(scene, out Action recipe)) recipe();
        Fill(s_made.ToList());
    }

    /// <summary>The object at a path of the scene (made where missing) with these components.</summary>
    public static GameObject Obj(string path, params Type[] components)
    {
        GameObject go = null;
        foreach (string name in path.Split('/'))
        {
            Transform t = go == null ? s_made.Select(g => g.transform).FirstOrDefault(r => r.parent == null && r.name == name) : go.transform.Find(name);
            if (t == null)
            {
                var child = new GameObject(name, typeof(RectTransform));
                if (go != null) child.transform.SetParent(go.transform, false);
                s_made.Add(child);
                t = child.transform;
            }
            go = t.gameObject;
        }
        foreach (Type c in components) if (go.GetComponent(c) == null) go.AddComponent(c);
        return go;
    }

    static void RootScene()
    {
        Obj("RootStart", typeof(RootStart)).GetComponent<RootStart>().m_NetTipObj = Inactive(Obj("RootStart/NetTip", typeof(Text)));
        Obj("RootStart/NetTip").GetComponent<Text>().text = "网络连接失败";
        Obj("Manager", typeof(JsonDataManager), typeof(DownLoadManager), typeof(SceneLoading), typeof(LocalVideoDataManger))
            .GetComponent<SceneLoading>().m_pLoadingAnimation = Inactive(Obj("Manager/m_pLoadingAnimation", typeof(Image)));
        Obj("CardboardMain", typeof(PlayerHead)).GetComponent<PlayerHead>().HeadObj = Obj("CardboardMain/Head", typeof(CardboardHead));
        Obj("CardboardMain/Head/Canvas_Loading", typeof(Canvas));
        Obj("CardboardMain/Head/Canvas_Loading/Text_tip", typeof(Text));
        Obj("CardboardMain/Head/Canvas_Loading/Image_Tip", typeof(Image));
        Obj("CardboardMain/Head/Canvas_Loading", typeof(TipsTool)).GetComponent<TipsTool>().pTextTip = Obj("CardboardMain/Head/Canvas_Loading/Text_tip").GetComponent<Text>();
        Obj("FenmeLixInputManager", typeof(FenmeLixInputManager), typeof(JoystickInput), typeof(AndroidCallback),
            typeof(UnityEngine.EventSystems.EventSystem), typeof(UnityEngine.EventSystems.StandaloneInputModule));
        Obj("FenmeLixInputManager", typeof(DvrInput), typeof(HeadInput)); // the headset's touchpad and head control
        Obj("Manager", typeof(RecommendPageDataManger));
        Obj("CardboardMain/Head/Canvas_Cross/CenterCross", typeof(CenterCross));
        // the earphone's state (the phone's callbacks) outlives the play pages that listen to it
        Obj("FenmeLixInputManager", typeof(VoiceInputController)).GetComponent<VoiceInputController>().m_ScoreTip = Inactive(Obj("CardboardMain/Head/ScoreTip"));
    }


    /// <summary>The home page: the video tiles, the channel models, quit, the decoration.</summary>
    static void StartNew()
    {
        Obj("FirstPageDataManger", typeof(FirstPageDataManger));
        MainPageLogic page = Obj("Canvas", typeof(MainPageLogic)).GetComponent<MainPageLogic>();
        float[,] at = { { -300, 100 }, { -100, 150 }, { 100, 150 }, { 300, 150 }, { -100, 0 }, { 100, 0 } };
        for (int i = 0; i < at.GetLength(0); i++) page.m_crossNodeList.Add(Tile("Canvas/Tile" + i, at[i, 0], at[i, 1]));
        string[] models = { "model_Hudong", "model_VR", "model_3D", "model_Local", "model_FENLETEC" };
        string[] labels = { "互动", "VR", "3D", "本地", "课程" };
        for (int i = 0; i < models.Length; i++)
        {
            CrossNode model = Tile("Canvas/" + models[i], -300 + 150 * i, -150);
            model.m_itemText.text = labels[i];
            model.NodeType = CrossNodeType.ChannelNode;
            model.ifModel = true;
            model.ifLocal = models[i] == "model_Local";
            typeof(MainPageLogic).GetField(models[i]).SetValue(page, model.gameObject);
        }
        CrossNode quit = Tile("Canvas/btn_Quit", 0, -300);
        quit.NodeType = CrossNodeType.CtrNode_Quit;
        CtrlUINavgation nav = quit.gameObject.AddComponent<CtrlUINavgation>();
        nav.m_Selectable = quit;
        nav.up = true;
        page.btn_Quit = quit.gameObject;
        page.m_FirstSelectObj = page.m_crossNodeList[0].gameObject;
        Obj("SelectableManager", typeof(FenmeLixSelectableManager)).GetComponent<FenmeLixSelectableManager>().m_DefaultSelected = page.m_crossNodeList[0];
        Obj("Decoration", typeof(SceneDecoration));
    }

    /// <summary>
    /// The channel page: the title, the menu button, the pages of cards (spawned from the page and
    /// card prefabs into a row), the arrows (the next page on the right), quit, the robot below,
    /// the empty tip, the local play-mode picker and the channel menu.
    /// </summary>
    static void ChannelScene()
    {
        Obj("ChannelPageDataManger", typeof(ChannelPageDataManger));
        ChangePageLogic page = Obj("Canvas", typeof(ChangePageLogic)).GetComponent<ChangePageLogic>();
        page.m_channelTitle = Obj("Canvas/Text_title", typeof(Text)).GetComponent<Text>();
        CrossNode select = Label(Tile("Canvas/Btn_Select", 300, 150), "分类", CrossNodeType.CtrNode_Select);
        page.m_Btn_Select = select.gameObject;
        page.m_contentScroll = Obj("Canvas/Scroll", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        page.m_pObjContent = Obj("Canvas/Scroll/Content", typeof(ChannelUINavgation), typeof(HorizontalLayoutGroup));
        page.m_pObjContent.GetComponent<HorizontalLayoutGroup>().spacing = 1;
        Inactive(Obj("Prefabs"));
        ((RectTransform)Obj("Prefabs/PanelPage").transform).sizeDelta = new Vector2(170, 60);
        page.m_PanelPageObj = Obj("Prefabs/PanelPage");
        page.m_ItemObj = Tile("Prefabs/Item", 0, 0).gameObject;
        CrossNode right = Arrow("Canvas/Btn_Right", -100, "上一页"), left = Arrow("Canvas/Btn_Left", 100, "下一页");
        CrossNode quit = Label(Tile("Canvas/Btn_Quit", 250, -80), "返回", CrossNodeType.CtrNode_Quit);
        page.m_Btn_Right = right.gameObject;
        page.m_Btn_Left = left.gameObject;
        page.m_Btn_Quit = quit.gameObject;
        ChannelUINavgation cards = page.m_pObjContent.GetComponent<ChannelUINavgation>();
        cards.m_MoveLeft = left;
        cards.m_MoveRight = right;
        cards.m_Quit = quit;
        page.m_RobotSelectable = Obj("Canvas/Robot", typeof(Image), typeof(Selectable), typeof(CtrlUINavgation));
        page.m_RobotSelectable.transform.localPosition = new Vector3(0, -160, 0);
        CtrlUINavgation robot = page.m_RobotSelectable.GetComponent<CtrlUINavgation>();
        robot.m_Selectable = page.m_RobotSelectable.GetComponent<Selectable>();
        robot.up = true;
        page.m_Tips = Obj("Canvas/Tips", typeof(Text));
        page.m_Tips.GetComponent<Text>().text = "暂无内容";
        page.m_channelBack = Inactive(Obj("Canvas/ChannelBack", typeof(Image)));
        page.m_LocalVideoSelect = Inactive(Obj("Canvas/LocalVideoSelect"));
        string[] modes = { "Btn_2D", "Btn_3D", "Btn_QJ", "Btn_QJ_Horizontal", "Btn_QJ_Vertical", "Btn_Close" };
        string[] names = { "2D", "3D", "全景", "全景横屏", "全景竖屏", "关闭" };
        for (int i = 0; i < modes.Length; i++)
        {
            GameObject button = Obj("Canvas/LocalVideoSelect/" + modes[i], typeof(Image), typeof(Selectable));
            button.transform.localPosition = new Vector3(-250 + 100 * i, 0, -20);
            Obj("Canvas/LocalVideoSelect/" + modes[i] + "/Text", typeof(Text)).GetComponent<Text>().text = names[i];
            typeof(ChangePageLogic).GetField(new[] { "m_2D", "m_3D", "m_QJ", "m_QJ_Hor", "m_QJ_Ver", "m_Close" }[i]).SetValue(page, button);
        }
        ChannelAnimNew menu = Obj("Canvas/ChannelMenu", typeof(ChannelAnimNew)).GetComponent<ChannelAnimNew>();
        page.m_ChannelParent = menu.gameObject;
        menu.m_ChannelNodeList = new List<ChannelNode>();
        for (int i = 0; i < 6; i++)
        {
            CrossNode node = Tile("Canvas/ChannelMenu/Channel" + i, 400, 150 - 50 * i);
            node.NodeType = CrossNodeType.ChannelNode;
            ChannelNode channel = node.gameObject.AddComponent<ChannelNode>();
            channel.m_text = node.m_itemText;
            channel.m_image = node.GetComponent<Image>();
            menu.m_ChannelNodeList.Add(channel);
        }
        menu.m_selectBtn = select;
        menu.m_BtnLeft = left;
        menu.m_BtnRight = right;
        menu.m_BtnBack = quit;
        menu.m_contentGroup = page.m_contentScroll;
        menu.m_bg = Obj("Canvas/ChannelMenuBg", typeof(Image));
        Obj("SelectableManager", typeof(FenmeLixSelectableManager)).GetComponent<FenmeLixSelectableManager>().m_DefaultSelected = quit;
    }

    /// <summary>A page arrow: its highlight is its first child, which the page hides at the ends.</summary>
    static CrossNode Arrow(string path, float x, string text)
    {
        Obj(path + "/Select");
        CrossNode arrow = Label(Tile(path, x, -80), text, CrossNodeType.ArrowNode);
        arrow.gameObject.AddComponent<BoxCollider>();
        return arrow;
    }

    static CrossNode Label(CrossNode node, string text, CrossNodeType type)
    {
        node.m_itemText.text = text;
        node.NodeType = type;
        return node;
    }

    /// <summary>
    /// The head and joystick panels of a play page (PlayPageLogic, LocalPlayPage: the same field
    /// names) with the player they start on, and the input controller of the joystick's panel,
    /// which waits while the tip dialog is shown.
    /// </summary>
    static PlayerInputCtr Panels(MonoBehaviour page, MediaPlayerCtrl player, GameObject tips)
    {
        PlayerInputCtr input = Obj("PlayerInputCtr", typeof(PlayerInputCtr)).GetComponent<PlayerInputCtr>();
        input._selectedNode = Inactive(Obj("PlayerInputCtr/_selectedNode", typeof(CrossNodeBase))).GetComponent<CrossNodeBase>(); // none selected yet
        input.m_tipsPanel = tips;

        // head control
        PlayControlLogic head = Panel<PlayControlLogic>("Canvas_Head", player);
        head.playPanel = Obj("Canvas_Head/Panel");
        Set(head, "Canvas_Head/Panel", "m_pPause", "m_pPauseTimer", "m_pPlay", "m_pLightAdd", "m_pLightSub", "m_pSoundSub", "m_pSoundAdd",
            "m_pBtn2D", "m_pBtn3D", "m_pBtnReturn", "m_pCurTime", "m_pAllTime", "m_pSliderPlay");
        head.m_pSoundPanel = DotPanel("Canvas_Head/Panel/Image_sound", "Text_sound");
        head.m_pLightPanel = DotPanel("Canvas_Head/Panel/Image_light", "Text_light");
        head.m_pSliderPlay.maxValue = 100;

        // joystick, normal videos: play, volume/brightness menu (nodes (0,1) and (0,2)), slider
        INVRPlayerCtr invr = Panel<INVRPlayerCtr>("Canvas_INVR", player);
        input.m_invrCanvas = invr.m_uiCanvas;
        invr.m_PlayerInputCtr = input;
        Set(invr, "Canvas_INVR/Panel", "m_PlayPanel", "m_VolLightPanel", "m_SliderPanel");
        Set(invr, "Canvas_INVR/Panel/m_PlayPanel", "m_pPause", "m_pPlay");
        Set(invr, "Canvas_INVR/Panel/m_SliderPanel", "m_pCurTime", "m_pAllTime", "m_pSliderPlay");
        Set(invr, "Canvas_INVR/Panel/m_VolLightPanel", "m_volLightBg", "m_volBtn", "m_lightBtn");
        invr.m_playGroup = invr.m_PlayPanel.AddComponent<CanvasGroup>();
        invr.m_sliderGroup = invr.m_SliderPanel.AddComponent<CanvasGroup>();
        invr.m_pSoundPanel = DotPanel("Canvas_INVR/Panel/m_VolLightPanel/Image_sound", "Text_sound");
        invr.m_pLightPanel = DotPanel("Canvas_INVR/Panel/m_VolLightPanel/Image_light", "Text_light");
        MenuNode(invr.m_volBtn, 1);
        MenuNode(invr.m_lightBtn, 2);
        invr.m_pSliderPlay.maxValue = 100;

        var fields = new Dictionary<string, object> { { "m_inputCtr", input }, { "m_headControl", head }, { "m_headCanvas", head.m_uiCanvas },
            { "m_headPanel", head.playPanel }, { "m_invrControl", invr }, { "m_INVRCanvas", invr.m_uiCanvas }, { "m_invrPanel", Obj("Canvas_INVR/Panel") } };
        foreach (var kv in fields) page.GetType().GetField(kv.Key).SetValue(page, kv.Value);
        return input;
    }

    /// <summary>
    /// The play page: the players (sphere, left/right spheres), the head, joystick and hotspot
    /// panels (one active at a time, as PlayPageLogic chooses), the network tip and its buttons,
    /// the input controller, the hotspots and the voice; and the Resources prefab "HotSpot" of the
    /// timed hotspots.
    /// </summary>
    static void PlayScene()
    {
        Resources.Register("HotSpot", HotSpotPrefab);
        PlayPageLogic page = Obj("PlayPageLogic", typeof(PlayPageLogic), typeof(ReportVideoPlayDataLogic)).GetComponent<PlayPageLogic>();
        page.m_report = page.GetComponent<ReportVideoPlayDataLogic>();
        page.m_pSphere_play = Obj("Sphere_play", typeof(MediaPlayerCtrl), typeof(MeshRenderer)).GetComponent<MediaPlayerCtrl>();
        page.m_pSphere_play_left = Obj("Sphere_play_left", typeof(MediaPlayerCtrl), typeof(MeshRenderer)).GetComponent<MediaPlayerCtrl>();
        page.m_pSphere_play_right = Obj("Sphere_play_right", typeof(MeshRenderer));

        // the network tip: Return and Continue, told from menu nodes by Index.x == -1
        page.m_uiCanvasTip = Inactive(Obj("Canvas_Tip/Image_tip", typeof(Image))).GetComponent<Image>();
        Set(page, "Canvas_Tip/Image_tip", "m_pBack", "m_pTipText", "m_pReturnBtn", "m_pContinueBtn");
        CrossNodeBase tipReturn = TipButton("Canvas_Tip/Image_tip/m_pReturnBtn", "返回", -15, 0);
        CrossNodeBase tipContinue = TipButton("Canvas_Tip/Image_tip/m_pContinueBtn", "继续", 15, 1);

        PlayerInputCtr input = Panels(page, page.m_pSphere_play, page.m_uiCanvasTip.gameObject);
        input.m_tipsReturnBtn = tipReturn;
        input.m_tipsContiueBtn = tipContinue;

        // joystick, VOD_DD and VOD_COURSE_DD
        HotSpotPlayerCtr dd = Panel<HotSpotPlayerCtr>("Canvas_HotSpot", page.m_pSphere_play);
        page.m_HotSpotInvrCanvas = dd.m_uiCanvas;
        Set(dd, "Canvas_HotSpot", "m_PanelObj");
        Set(dd, "Canvas_HotSpot/m_PanelObj", "m_pAllTime", "m_pCurTime", "m_pSliderPlay", "m_SliderHightLight", "m_BtnPlaySelected");
        foreach (string button in new[] { "m_BtnPlay", "m_BtnBack", "m_SoundAddObj", "m_SoundSubObj", "m_LightAddObj", "m_LightSubObj" })
            typeof(HotSpotPlayerCtr).GetField(button).SetValue(dd, Obj("Canvas_HotSpot/m_PanelObj/" + button, typeof(Image), typeof(Selectable)));
        dd.m_pSoundPanel = DotPanel("Canvas_HotSpot/m_PanelObj/Image_sound", "Text_sound");
        dd.m_pLightPanel = DotPanel("Canvas_HotSpot/m_PanelObj/Image_light", "Text_light");
        dd.m_FirstSelectGameobjectList.Add(dd.m_BtnPlay);
        dd.m_pSliderPlay.maxValue = 100;

        HotSpots(page, page.m_headControl, dd);
        Voice();
    }

    /// <summary>
    /// Voice: the earphone's recording and the results of choice and score on "VoiceRecognition",
    /// the object the speech engine's callbacks reach; their tips: the earphone hint, the recording
    /// tip (the results' recording dialog), the choice's tip, the score (green, yellow, orange, red
    /// bands) and its error, the voice button.
    /// </summary>
    static void Voice()
    {
        GameObject voice = Obj("VoiceRecognition", typeof(VoiceEarphoneChoice), typeof(VoiceChoiceResult), typeof(VoiceEarphoneScore));
        string canvas = "Canvas_Voice/";
        VoiceEarphoneChoice earphone = voice.GetComponent<VoiceEarphoneChoice>();
        earphone.m_EarphoneRenderObject = Inactive(Obj(canvas + "Earphone", typeof(Image), typeof(Animator)));
        earphone.m_EarphoneAni = earphone.m_EarphoneRenderObject.GetComponent<Animator>();
        earphone.m_Text = Obj(canvas + "Earphone/Text", typeof(Text)).GetComponent<Text>();
        earphone.m_TipText = Inactive(Obj(canvas + "Recording", typeof(Text))).GetComponent<Text>();
        GameObject button = Obj(canvas + "VoiceButton", typeof(Animator), typeof(VoiceAnimationCtrl));
        VoiceChoiceResult choice = voice.GetComponent<VoiceChoiceResult>();
        choice.m_RecordingDlg = earphone.m_TipText.gameObject;
        choice.m_TipText = Inactive(Obj(canvas + "ChoiceTip", typeof(Text))).GetComponent<Text>();
        choice.m_BtnVoiceChoiceObj = button;
        VoiceEarphoneScore score = voice.GetComponent<VoiceEarphoneScore>();
        score.m_RecordingDlg = earphone.m_TipText.gameObject;
        score.m_EarphoneObj = earphone.m_EarphoneRenderObject;
        score.m_VoiceBtnObj = button;
        score.m_CanvasGroup = Inactive(Obj(canvas + "Score", typeof(CanvasGroup))).GetComponent<CanvasGroup>();
        score.m_ScoreText = Obj(canvas + "Score/Text", typeof(Text)).GetComponent<Text>();
        score.m_ErrorText = Inactive(Obj(canvas + "ScoreError", typeof(Text))).GetComponent<Text>();
        score.m_ColorGreen = new Color(0x8c / 255f, 0xe0 / 255f, 0);
        score.m_ColorYellow = new Color(1, 0xfc / 255f, 0);
        score.m_ColorOrange = new Color(1, 0x97 / 255f, 0);
        score.m_ColorRed = new Color(1, 0, 0);
    }

    /// <summary>
    /// The interactive videos' hotspots: FenmeLixHotSpotManager and its time manager (the head panel
    /// pauses, times and plays; the hotspot panel shows under the joystick), the canvases the hotspots
    /// are spawned on, the radar's minimap, the timeline bar on the hotspot panel and the prefabs.
    /// The spheres have a radius of 100.
    /// </summary>
    static void HotSpots(PlayPageLogic page, PlayControlLogic head, HotSpotPlayerCtr dd)
    {
        page.m_pSphere_play.transform.localScale = page.m_pSphere_play_left.transform.localScale = Vector3.one * 200;
        GameObject managers = Obj("HotSpotManager", typeof(FenmeLixHotSpotManager), typeof(FenmeLixHotSpotTimeManager));
        FenmeLixHotSpotManager manager = managers.GetComponent<FenmeLixHotSpotManager>();
        manager.m_360Sphere = page.m_pSphere_play.gameObject;
        manager.m_pSphere_play = page.m_pSphere_play;
        manager.m_pSphere_play_left = page.m_pSphere_play_left;
        manager.m_pSphere_play_right = page.m_pSphere_play_right;
        manager.playerCtr = head;
        manager.ddPlayCtr = dd;
        foreach (var ctr in new[] { ("playerCtr", (PlayerCtr)head), ("ddPlayerCtr", dd) })
            typeof(FenmeLixHotSpotTimeManager).GetField(ctr.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(managers.GetComponent<FenmeLixHotSpotTimeManager>(), ctr.Item2);
        manager.m_ParentTrans = Obj("Canvas_HotSpots", typeof(Canvas)).GetComponent<Canvas>();
        manager.m_ParentLeftTrans = Obj("Canvas_HotSpots_left", typeof(Canvas)).GetComponent<Canvas>();
        manager.m_ParentRightTrans = Obj("Canvas_HotSpots_right", typeof(Canvas)).GetComponent<Canvas>();
        manager.m_MinimapObj = Obj("Minimap");
        FenmeLixHotSpotBar bar = Obj("Canvas_HotSpot/m_PanelObj/HotSpotBar", typeof(FenmeLixHotSpotBar)).GetComponent<FenmeLixHotSpotBar>();
        bar.m_SpotBar = Art(Obj("HotSpotPrefabs/SpotBar", typeof(Image)), "spot");

        Inactive(Obj("HotSpotPrefabs"));
        manager.m_TextObj = HotSpotPrefab("Text", typeof(FenmeLixHotSpotTextItem), "m_TextBubble", "m_TextDescription", "m_ClosedButton");
        manager.m_ImageObj = HotSpotPrefab("Image", typeof(FenmeLixHotSpotImageItem), "m_Image", "m_ClosedButton");
        manager.m_AudioObj = HotSpotPrefab("Audio", typeof(FenmeLixHotSpotAudioItem), "m_TextAudioLength", "m_SliderAudioProgress", "m_ClosedButton");
        manager.m_VideoObj = HotSpotPrefab("Video", typeof(FenmeLixHotSpotVideoItem), "m_TextBubble", "m_TextDescription", "m_MicrophoneObj");
        manager.m_ButtonObj = HotSpotPrefab("Button", typeof(FenmeLixHotSpotButtonItem), "m_TextBubble", "m_TextDescription", "m_Microphone");
        manager.m_BubbleAObj = HotSpotPrefab("BubbleA", typeof(FenmeLixHotSpotBubbleItem));
        manager.m_BubbleBObj = HotSpotPrefab("BubbleB", typeof(FenmeLixHotSpotBubbleItem));
        manager.m_VoiceDlgObj = Dialog("Dialog", typeof(FenmeLixHotSpotVoiceItem));
        manager.m_RadarObj = Obj("HotSpotPrefabs/Radar", typeof(FenmeLixHotSpotRadar));
        Obj("HotSpotPrefabs/Radar/Mesh", typeof(MeshRenderer));
        manager.m_3dTextObj = HotSpotPrefab("Text3d", typeof(HotSpotText3dItem), "m_TextBubble", "m_TextDescription", "m_ClosedButton");
        manager.m_3dImageObj = HotSpotPrefab("Image3d", typeof(HotSpotImage3dItem), "m_Image", "m_ClosedButton");
        manager.m_3dAudioObj = HotSpotPrefab("Audio3d", typeof(HotSpotAudio3dItem), "m_TextAudioLength", "m_SliderAudioProgress", "m_ClosedButton");
        manager.m_3dVideoObj = HotSpotPrefab("Video3d", typeof(HotSpotVideo3dItem), "m_TextBubble", "m_TextDescription", "m_MicrophoneObj");
        manager.m_3dBubbleAObj = HotSpotPrefab("BubbleA3d", typeof(HotSpotBubble3dItem));
        manager.m_3dBubbleBObj = HotSpotPrefab("BubbleB3d", typeof(HotSpotBubble3dItem));
        manager.m_Voice3dDlgObj = Dialog("Dialog3d", typeof(HotSpot3dVoiceDlgItem));
    }

    /// <summary>
    /// A hotspot prefab under the inactive HotSpotPrefabs: the root and the item, a marker (selectable
    /// with its flow on the left eye, the flow's copy on the right) with its select frame, the flow
    /// frames (each with its animator and select frame) and the timer rings; the named parts go into
    /// its bubble m_TargetObj (hidden until shown), a close button hidden with its select frame. A
    /// chat bubble is the item and its text (filled).
    /// </summary>
    static GameObject HotSpotPrefab(string name, Type item, params string[] parts)
    {
        string path = "HotSpotPrefabs/" + name + "/Item";
        bool right = typeof(HotSpot3dItemBase).IsAssignableFrom(item);
        Type[] marker = right ? new[] { item, typeof(Image), typeof(HotSpot.HotSpot3dEffectItem) } : new[] { item, typeof(Image), typeof(Selectable), typeof(FenmeLixHotSpotFlow) };
        Component script = Art(Obj(path, marker), name).GetComponent(item);
        Inactive(Art(Obj(path + "/Image_select", typeof(Image)), "select"));
        foreach (string flow in new[] { "Image_Flow_Rectangle", "Image_Flow_Circle" })
        {
            Inactive(Art(Obj(path + "/" + flow, typeof(Image), typeof(Animator)), "flow"));
            Inactive(Art(Obj(path + "/" + flow + "/Image_select", typeof(Image)), "select"));
        }
        if (parts.Length > 0)
        {
            Set(script, path, "m_TimerImage", "m_TimerImageSH", "m_TargetObj");
            foreach (string ring in new[] { "m_TimerImage", "m_TimerImageSH" }) Art(Obj(path + "/" + ring), ring).GetComponent<Image>().fillAmount = 0;
            path = path + "/m_TargetObj";
            Inactive(Obj(path));
        }
        Set(script, path, parts);
        if (parts.Contains("m_ClosedButton"))
        {
            GameObject close = Inactive(Art(Obj(path + "/m_ClosedButton", typeof(Image)), "close"));
            GameObject select = Inactive(Art(Obj(path + "/m_ClosedButton/Image_select", typeof(Image)), "select"));
            CrossNode node = close.GetComponent<CrossNode>();
            if (node != null)
            {
                node.NodeType = CrossNodeType.CtrNode_Quit;
                node.m_itemSelect = select;
            }
        }
        return Obj("HotSpotPrefabs/" + name);
    }

    /// <summary>A dialog prefab: its scroll view, whose content the chat bubbles go into, and the
    /// dialog's play button (its script finds the rest).</summary>
    static GameObject Dialog(string name, Type item)
    {
        GameObject root = Obj("HotSpotPrefabs/" + name, typeof(ScrollRect));
        root.GetComponent<ScrollRect>().content = (RectTransform)Obj("HotSpotPrefabs/" + name + "/Content").transform;
        Set(Obj("HotSpotPrefabs/" + name + "/Item", item).GetComponent(item), "HotSpotPrefabs/" + name + "/Item", "m_PlayBtnObj");
        GameObject play = Art(Obj("HotSpotPrefabs/" + name + "/Item/m_PlayBtnObj", typeof(Image)), "play");
        if (item == typeof(FenmeLixHotSpotVoiceItem)) play.AddComponent<Selectable>();
        return root;
    }

    static GameObject Art(GameObject go, string sprite)
    {
        go.GetComponent<Image>().sprite = (Sprite)Make(typeof(Sprite), sprite, null);
        return go;
    }

    /// <summary>An inactive canvas holding a control panel; its own canvas is the panel's m_uiCanvas,
    /// its player the sphere until PlayPageLogic sets the one it plays.</summary>
    static T Panel<T>(string path, MediaPlayerCtrl player) where T : PlayerCtr
    {
        T panel = Inactive(Obj(path, typeof(Canvas), typeof(T))).GetComponent<T>();
        panel.m_uiCanvas = panel.GetComponent<Canvas>();
        panel.m_pSpherePlayerCtrl_left = player;
        return panel;
    }

    /// <summary>Sets the named fields of a script (saved private ones too) to children of a path, named after the fields.</summary>
    static void Set(Component script, string path, params string[] fields)
    {
        foreach (string name in fields)
        {
            FieldInfo f = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            GameObject go = Obj(path + "/" + name, f.FieldType == typeof(GameObject) ? new Type[0] : new[] { f.FieldType });
            f.SetValue(script, f.FieldType == typeof(GameObject) ? (object)go : go.GetComponent(f.FieldType));
        }
    }

    /// <summary>A tip button: a node at x with its label.</summary>
    static CrossNodeBase TipButton(string path, string label, float x, int index)
    {
        CrossNodeBase node = Obj(path, typeof(CrossNodeBase)).GetComponent<CrossNodeBase>();
        node.transform.localPosition = new Vector3(x, -10, 0);
        node.Index = new Vector2(-1, index);
        Obj(path + "/Text", typeof(Text)).GetComponent<Text>().text = label;
        return node;
    }

    /// <summary>A button of the joystick menu: the node PlayerInputCtr finds by Index (0, n).</summary>
    static void MenuNode(Image button, int n)
    {
        CrossNode node = button.gameObject.AddComponent<CrossNode>();
        node.Index = new Vector2(0, n);
        node.NodeType = CrossNodeType.CtrNode_Select;
    }

    /// <summary>A volume or brightness panel: 14 dots and the value's text.</summary>
    static Image DotPanel(string path, string text)
    {
        for (int i = 1; i <= 14; i++) Inactive(Obj(path + "/Image_dot_" + i, typeof(Image)));
        Obj(path + "/" + text, typeof(Text));
        return Inactive(Obj(path, typeof(Image))).GetComponent<Image>();
    }

    /// <summary>The Resources prefab "HotSpot": Image_hot with its node and collider (blank art).</summary>
    static UnityEngine.Object HotSpotPrefab()
    {
        var asset = new GameObject("Resources");
        asset.SetActive(false);
        var hotSpot = new GameObject("HotSpot", typeof(RectTransform));
        hotSpot.transform.SetParent(asset.transform, false);
        var image = new GameObject("Image_hot", typeof(RectTransform), typeof(Image), typeof(BoxCollider), typeof(CrossNode));
        image.transform.SetParent(hotSpot.transform, false);
        image.GetComponent<Image>().sprite = (Sprite)Make(typeof(Sprite), "hotspot", null);
        return hotSpot;
    }

    /// <summary>The recommendations after a video: a tile each, the first selected under the joystick.</summary>
    static void RecommendScene()
    {
        RecommendPageLogic page = Obj("Canvas", typeof(RecommendPageLogic)).GetComponent<RecommendPageLogic>();
        for (int i = 0; i < 4; i++) page.m_crossNodeList.Add(Tile("Canvas/Tile" + i, -300 + 200 * i, 0));
        foreach (CrossNode tile in page.m_crossNodeList) tile.m_itemImg = tile.GetComponent<Image>();
        Obj("SelectableManager", typeof(FenmeLixSelectableManager)).GetComponent<FenmeLixSelectableManager>().m_DefaultSelected = page.m_crossNodeList[0];
    }

    /// <summary>
    /// Local playback: the plane, the 3D planes, the sphere and the 3D spheres (LocalPlayPage picks
    /// one by the file's type), the head and joystick panels, each fading in when shown (no tip
    /// dialog here), and the frame rate.
    /// </summary>
    static void LocalScene()
    {
        LocalPlayPage page = Obj("LocalPlayPage", typeof(LocalPlayPage)).GetComponent<LocalPlayPage>();
        foreach (string player in new[] { "m_pPlane", "m_pPlane_left", "m_pPlane_right", "m_pSphere_play", "m_pSphere_play_left" })
            typeof(LocalPlayPage).GetField(player).SetValue(page, Obj(player.Substring(3), typeof(MediaPlayerCtrl), typeof(MeshRenderer)).GetComponent<MediaPlayerCtrl>());
        page.m_pSphere_play_right = Obj("Sphere_play_right", typeof(MeshRenderer));
        Panels(page, page.m_pPlane, Inactive(Obj("Canvas_Tip")));
        foreach (Canvas canvas in new[] { page.m_headCanvas, page.m_INVRCanvas })
            canvas.gameObject.AddComponent<FadeTween>().m_CanvasGroup = canvas.gameObject.AddComponent<CanvasGroup>();
        Obj("Canvas_FPS/Text_fps", typeof(FPS));
    }

    /// <summary>A tile: its image, its title and its highlight.</summary>
    static CrossNode Tile(string path, float x, float y)
    {
        CrossNode node = Obj(path, typeof(Image), typeof(CrossNode)).GetComponent<CrossNode>();
        node.transform.localPosition = new Vector3(x, y, 0);
        node.m_itemText = Obj(path + "/Text", typeof(Text)).GetComponent<Text>();
        node.m_itemSelect = Inactive(Obj(path + "/Select", typeof(Image)));
        return node;
    }

    static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

    // ---- what a saved scene holds in the fields that a recipe leaves unset --------------------
    static bool Saved(FieldInfo f)
    {
        return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
    }

    public static void Fill(List<GameObject> roots)
    {
        var queue = new Queue<MonoBehaviour>(roots.SelectMany(r => r.GetComponents<MonoBehaviour>()));
        var seen = new HashSet<MonoBehaviour>();
        while (queue.Count > 0)
        {
            MonoBehaviour mb = queue.Dequeue();
            if (!seen.Add(mb)) continue;
            for (Type t = mb.GetType(); t != null && t.Assembly == typeof(RootStart).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Saved))
                {
                    object value = f.GetValue(mb);
                    if (value is UnityEngine.Object o ? o : value != null) continue;
                    object made = Make(f.FieldType, f.Name, mb.transform);
                    if (made == null) continue;
                    f.SetValue(mb, made);
                    GameObject child = made as GameObject ?? (made as Component)?.gameObject;
                    if (child != null) foreach (MonoBehaviour m in child.GetComponents<MonoBehaviour>()) queue.Enqueue(m);
                }
        }
    }

    static object Make(Type type, string name, Transform parent)
    {
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) go.SetActive(false);
            if (type == typeof(GameObject)) return go;
            return type == typeof(Transform) || type == typeof(RectTransform) ? go.transform : (object)go.AddComponent(type);
        }
        if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);
        if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };
        if (type == typeof(Material) || type == typeof(AudioClip)) return Activator.CreateInstance(type);
        if (type == typeof(string)) return "";
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        if (type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type))
            return Activator.CreateInstance(type);
        return null;
    }
}
