/*
 * Drives the channel scene end to end through the App harness. Each test starts on the home page,
 * reaches a channel with arrow keys and Return, and then checks four things: the server requests
 * recorded by App.Requests, the rendered screen text, the focused object, and fields of the
 * ChangePageLogic in the scene. The static helpers read live scene state on every call, so they
 * are only meaningful after the app has waited long enough for the channel scene to finish
 * loading. The cases cover the first page and playing an item, paging both ways, empty or failed
 * channels, the channel menu and local videos.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ChannelTests
{
    /// <summary>
    /// Looked up again on every access, because each scene load destroys the previous
    /// ChangePageLogic and creates a new one.
    /// </summary>
    static ChangePageLogic Page { get { return Object.FindObjectOfType<ChangePageLogic>(); } }

    /// <summary>The titles of the cards of a page (0 is the first).</summary>
    static string[] Titles(int page)
    {
        // The page index is the child index under m_pObjContent. GetComponentsInChildren without
        // arguments returns only active CrossNode components, in hierarchy order.
        return Page.m_pObjContent.transform.GetChild(page).GetComponentsInChildren<CrossNode>().Select(n => n.m_itemText.text).ToArray();
    }

    static string Selected
    {
        get
        {
            // This is null when nothing is focused, and the next line then throws a
            // NullReferenceException.
            GameObject go = EventSystem.current.currentSelectedGameObject;
            // Falls back to the GameObject name for objects that are not cards, which is how
            // buttons such as 下一页, 上一页 and 返回 are matched.
            return go.GetComponent<CrossNode>() != null ? go.GetComponent<CrossNode>().m_itemText.text : go.name;
        }
    }

    static bool Interactable(GameObject button) { return button.GetComponent<CrossNode>().interactable; }

    /// <summary>The home page, then Return on its 互动 model.</summary>
    static App Channel(params string[] args)
    {
        // From the initial focus, two DownArrows reach the 互动 model. The 1.5 s wait covers the
        // home page load and the 2 s wait covers the channel load and its first list request.
        return new App(args).Wait(1.5f).Type("DownArrow", "DownArrow", "Return").Wait(2f);
    }

    [Fact]
    public void AChannelShowsItsFirstFiveItemsAndReturnOpensTheSelectedOnceInThePlayScene()
    {
        var app = Channel();
        // Exactly one list request for id 100 shows that the channel requests its first page once
        // on entry.
        Assert.Single(App.Requests("/page/list"), r => r.Contains("&id=100&"));
        Assert.Contains("Canvas/Text_title: 互动", app.Screen);
        Assert.Equal(new[] { "雪山全景", "森林探险", "海底世界", "古城漫步", "草原骑行" }, Titles(0));
        // Three page containers exist although only the first is filled yet. Twelve items at five
        // per page give pages of 5, 5 and 2, which matches the 2-item third page checked in the
        // paging case.
        Assert.Equal(3, Page.m_pObjContent.transform.childCount);
        Assert.Equal("雪山全景", Selected);

        // RightArrow moves the focus from 雪山全景 to the second card, and that card's play request
        // carries videoId=2001.
        app.Type("RightArrow", "Return").Wait(0.5f);
        Assert.Equal("playScene", app.Scene);
        Assert.Contains("videoId=2001", Assert.Single(App.Requests("/video/play")));
        // Play records the scene it left as channelScene.
        Assert.Equal("channelScene", GlobleData.GetInstance().m_strLastSceneName);
    }

    [Fact]
    public void TheArrowsPageBothWaysAndAPageReachedAgainKeepsItsItems()
    {
        var app = Channel();
        // On the first page the right button is the one disabled, so m_Btn_Right steps backwards;
        // the last page disables m_Btn_Left instead.
        Assert.False(Interactable(Page.m_Btn_Right));
        app.Type("DownArrow");
        Assert.Equal("下一页", Selected);
        app.Type("Return").Wait(1f);
        // CurPage counts from 1 while Titles takes a zero-based child index, so CurPage 2 is
        // Titles(1).
        Assert.Equal(2, ChangePageLogic.CurPage);
        Assert.Equal(new[] { "极地冰川", "热带雨林", "沙漠驼队", "峡谷漂流", "星空露营" }, Titles(1));
        Assert.Equal("极地冰川", Selected);
        app.Type("RightArrow");
        Assert.Equal("热带雨林", Selected);

        // From the second card, DownArrow and then LeftArrow land on 上一页.
        app.Type("DownArrow", "LeftArrow");
        Assert.Equal("上一页", Selected);
        app.Type("Return").Wait(1f);
        Assert.Equal(1, ChangePageLogic.CurPage);
        Assert.False(Interactable(Page.m_Btn_Right));

        // Two forward pagings from page 1 reach page 3. Titles(1)[4] still reading 星空露营 shows that
        // the revisited page 2 kept its cards.
        app.Type("DownArrow", "Return").Wait(1f).Type("DownArrow", "Return").Wait(1f);
        Assert.Equal(3, ChangePageLogic.CurPage);
        Assert.Equal(new[] { "城市夜景", "火山探秘" }, Titles(2));
        Assert.Equal("星空露营", Titles(1)[4]);
        Assert.False(Interactable(Page.m_Btn_Left));
        Assert.True(Interactable(Page.m_Btn_Right));
    }

    [Fact]
    public void AnEmptyOrFailedChannelShowsTheTipWithTheFocusOnQuit()
    {
        // 旅游 answers "data":false, 音乐 has no page on the server
        var app = Channel().Type("JoystickButton5", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return").Wait(1.5f);
        // The menu key plus five DownArrows chooses 旅游. At the end of each pass the menu key plus
        // four DownArrows chooses the next channel, so 旅游 is checked before 音乐.
        foreach (string channel in new[] { "旅游", "音乐" })
        {
            Assert.Equal(channel, GlobleData.GetInstance().m_pCurChannel.name);
            Assert.Contains("Canvas/Tips: 暂无内容", app.Screen);
            Assert.Equal("返回", Selected);
            // Neither paging button is interactable when a channel has nothing to list.
            Assert.False(Interactable(Page.m_Btn_Left) || Interactable(Page.m_Btn_Right));
            app.Type("JoystickButton5", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return").Wait(1.5f);
        }
        // Escape from the channel and Return lead back to the home scene.
        app.Type("Escape", "Return").Wait(0.5f);
        Assert.Equal("startnew", app.Scene);
    }

    [Fact]
    public void TheMenuListsTheChannelsOrTheCoursesAndLoadsTheChosenOne()
    {
        // JoystickButton5 opens the channel menu with the focus on 精选. Escape closes it and gives
        // the focus back to the first card.
        var app = Channel().Type("JoystickButton5");
        Assert.True(Page.m_ChannelParent.activeSelf);
        Assert.Equal("精选", Selected);
        app.Type("Escape");
        Assert.False(Page.m_ChannelParent.activeSelf);
        Assert.Equal("雪山全景", Selected);

        // UpArrow, Return, two DownArrows and Return pick the channel with id 19 from the menu.
        // That channel's title is VR and it lists three items.
        app.Type("UpArrow", "Return", "DownArrow", "DownArrow", "Return").Wait(1.5f);
        Assert.Contains("&id=19&", App.Requests("/page/list").Last());
        Assert.Contains("Canvas/Text_title: VR", app.Screen);
        Assert.Equal(new[] { "VR过山车", "深海潜水", "高空跳伞" }, Titles(0));
        app.Type("Escape").Wait(0.5f);
        Assert.Equal("startnew", app.Scene);
        // 精选 is the home page
        app.Type("DownArrow", "Return").Wait(2f).Type("JoystickButton5", "Return").Wait(0.5f);
        // Choosing 精选 from the menu opens the home scene rather than a channel.
        Assert.Equal("startnew", app.Scene);

        // With --user 7, the four RightArrows on the model row reach the course model, and that
        // channel's menu lists course names instead of channels.
        app = new App("--user", "7").Wait(1.5f).Type("DownArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return")
            .Wait(2f).Type("JoystickButton5");
        Assert.Equal(new[] { "英语课堂", "科学课堂" }, Page.m_ChannelParent.GetComponentsInChildren<ChannelNode>().Select(n => n.Data.name).ToArray());
        // a course of the second group lists that group's courses
        GlobleData.GetInstance().SetCurChannelDataById("202");
        // The scene is reloaded directly after SetCurChannelDataById("202"), so the menu is built
        // for that course alone.
        UnityEngine.SceneManagement.SceneManager.LoadScene("channelScene");
        app.Wait(1f).Type("JoystickButton5");
        // Course 202 belongs to the second group, so only that group's single course is listed.
        Assert.Equal(new[] { "直播课堂" }, Page.m_ChannelParent.GetComponentsInChildren<ChannelNode>().Select(n => n.Data.name).ToArray());
    }

    [Fact]
    public void ALocalVideoOpensThePlayModePickerWhoseButtonLoadsTheLocalScene()
    {
        // Creates a fresh temporary folder with two videos and a text file. Only a.mp4 and b.mkv
        // appear, titled without their extensions.
        string dir = Directory.CreateTempSubdirectory().FullName;
        foreach (string file in new[] { "a.mp4", "b.mkv", "c.txt" }) File.WriteAllText(Path.Combine(dir, file), "");
        var app = new App("--platform", "Android", "--intent", "play_type=1", "--videos", dir).Wait(1.5f)
            .Type("DownArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow", "Return").Wait(2f);
        Assert.Equal(new[] { "a", "b" }, Titles(0));
        // m_Btn_Select stays hidden for the local list.
        Assert.False(Page.m_Btn_Select.activeSelf);

        // Return on a local card opens the m_LocalVideoSelect picker instead of playing. Escape
        // closes the picker and keeps the focus on the card.
        app.Type("Return");
        Assert.True(Page.m_LocalVideoSelect.activeSelf);
        app.Type("Escape");
        Assert.False(Page.m_LocalVideoSelect.activeSelf);
        Assert.Equal("a", Selected);

        app.Type("Return", "RightArrow", "Return").Wait(0.5f);
        Assert.Equal("localScene", app.Scene);
        Assert.Equal("2", GlobleData.GetInstance().m_strLocalFileType);
        Assert.Equal("file://" + Path.Combine(dir, "a.mp4"), GlobleData.GetInstance().m_strLocalFileName);
    }
}
