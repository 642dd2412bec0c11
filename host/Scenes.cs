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
        Obj("Manager", typeof(JsonDataManager), typeof(DownLoadManager), typeof(SceneLoading), typeof(LocalVideoDataManger));
        Inactive(Obj("Manager/m_pLoadingAnimation", typeof(Image)));
        Obj("CardboardMain", typeof(PlayerHead)).GetComponent<PlayerHead>().HeadObj = Obj("CardboardMain/Head");
        Obj("CardboardMain/Head/Canvas_Loading", typeof(Canvas));
        Obj("CardboardMain/Head/Canvas_Loading/Text_tip", typeof(Text));
        Obj("CardboardMain/Head/Canvas_Loading/Image_Tip", typeof(Image));
        Obj("FenmeLixInputManager", typeof(UnityEngine.EventSystems.EventSystem), typeof(UnityEngine.EventSystems.StandaloneInputModule),
            typeof(FenmeLixInputManager), typeof(AndroidCallback), typeof(JoystickInput));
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
