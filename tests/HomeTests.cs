/*
 * Checks the home scene (startnew) through the App harness. Each case starts the app, waits for
 * the server data and then checks three things: the tiles and models held by the MainPageLogic in
 * the scene, what Return or a gaze-and-trigger opens, and how keys turn into Client events. State
 * left in GlobleData by the home page, such as the current channel and the last scene name, is
 * read back after the scene changes.
 */
using System.Collections.Generic;
using System.Linq;
using Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    /// <summary>
    /// Looked up again on each access, because reloading startnew replaces the MainPageLogic.
    /// </summary>
    static MainPageLogic Page { get { return Object.FindObjectOfType<MainPageLogic>(); } }

    [Fact]
    public void TheHomePageShowsTheServersTilesAndTheCourseModelOnlyWithCourses()
    {
        var app = new App().Wait(1.5f);
        // The six tiles come from the server in m_crossNodeList order, mixing videos and live
        // entries.
        Assert.Equal(new[] { "雪山全景", "森林探险", "海底世界", "演唱会直播", "昨晚的直播", "太空漫游" },
            Page.m_crossNodeList.Select(n => n.m_itemText.text).ToArray());
        // A tile's image is the file named after its item id.
        Assert.Contains("Canvas/Tile1: [image 2001.png]", app.Screen);
        Assert.Equal("106", Page.model_3D.GetComponent<CrossNode>().m_channelData.id);
        // The course model stays hidden for the default user and is shown for --user 7, who has
        // courses.
        Assert.False(Page.model_FENLETEC.activeSelf);

        new App("--user", "7").Wait(1.5f);
        Assert.True(Page.model_FENLETEC.activeSelf);
        Assert.Equal("英语课堂", Page.model_FENLETEC.GetComponent<CrossNode>().m_channelData.name);
        // a course list with no groups hides the model too
        GlobleData.GetInstance().m_pChannelCourseListData = new C_ChannelCourseDataInfo { data = new C_ChannelCourseData[0] };
        // The course data is replaced with zero groups and startnew is reloaded, so the page
        // rebuilds from that data. The model is hidden again while the tiles are unaffected.
        UnityEngine.SceneManagement.SceneManager.LoadScene("startnew");
        Host.Wait(1f);
        Assert.False(Page.model_FENLETEC.activeSelf);
        Assert.Equal("雪山全景", Page.m_crossNodeList[0].m_itemText.text);
    }

    [Fact]
    public void ReturnOnAVideoTileRequestsItsPlayDataAndOpensThePlayScene()
    {
        var app = new App().Wait(1.5f).Type("DownArrow");
        // A single DownArrow puts the focus on Tile0.
        Assert.Contains("selected: Canvas/Tile0", app.Screen);
        app.Type("Return").Wait(0.5f);
        // Exactly one play request is sent, carrying the tile's video id.
        Assert.Contains("videoId=1001", Assert.Single(App.Requests("/video/play")));
        Assert.Equal("playScene", app.Scene);
        Assert.Equal("startnew", GlobleData.GetInstance().m_strLastSceneName);
    }

    [Fact]
    public void ReturnOnAChannelModelOpensThatChannel()
    {
        var app = new App().Wait(1.5f).Type("DownArrow", "DownArrow");
        // The second DownArrow reaches the 互动 channel model.
        Assert.Contains("selected: Canvas/model_Hudong", app.Screen);
        app.Type("Return").Wait(0.5f);
        Assert.Equal("channelScene", app.Scene);
        Assert.Equal("互动", GlobleData.GetInstance().m_pCurChannel.name);
        // Opening a channel from the home page leaves the local-video selection flag false.
        Assert.False(LocalVideoDataManger.Instance.ifSelect);
    }

    [Fact]
    public void ALiveTilePlaysOnlyInsideItsWindow()
    {
        var app = new App().Wait(1.5f);
        // Tile4's live window has already passed. The one /time request is used to check it, the
        // scene stays on startnew and the tip shows instead.
        app.Type("gaze Canvas/Tile4", "trigger").Wait(0.5f);
        Assert.Single(App.Requests("/time"));
        Assert.Equal("startnew", app.Scene);
        Assert.Contains("Text_tip: 直播已经结束", app.Screen);

        // Tile3 is inside its window, so it plays and becomes the current detail item.
        app.Type("gaze Canvas/Tile3", "trigger").Wait(0.5f);
        Assert.Equal("playScene", app.Scene);
        Assert.Equal("1003", GlobleData.GetInstance().m_pDetailItemData.contentId);
    }

    [Fact]
    public void EscapeShowsTheQuitTipAndTwiceWithinThreeSecondsQuits()
    {
        // The first Escape only shows the quit tip.
        var app = new App("--platform", "Android", "--intent", "play_type=1").Wait(1.5f).Type("Escape");
        Assert.Contains("Text_tip: 再次点击返回键退出横版", app.Screen);
        // A wait of 3.5 s exceeds the three-second window, so this Escape counts as a first press
        // again and the app does not quit.
        app.Wait(3.5f).Type("Escape");
        Assert.False(Host.Ended);
        // A press 1 s after the previous one falls inside the window, so the host ends and the
        // phone receives UnityCallQuit().
        app.Wait(1f).Type("Escape");
        Assert.True(Host.Ended);
        Assert.Contains("UnityCallQuit()", Phone.Calls);
    }

    [Fact]
    public void KeysBecomeClientEventsAfterTheFirstSwitchesToTheJoystick()
    {
        new App().Wait(1.5f);
        var events = new List<string>();
        Client client = Singleton<Client>.Instance;
        client.inputchangeEvent += (key, type) => events.Add("change " + type);
        client.inputRight += b => events.Add("right");
        client.inputA += (t, b) => events.Add("A");
        client.inputMenu += (t, b) => events.Add("menu");
        client.EscEvent += () => events.Add("esc");
        client.EventHandlerJoysitcSubmit += () => events.Add("joystick A");
        client.EventHandlerJoysticRight += () => events.Add("joystick right");
        // The first key switches PlayerData to Joystick input and raises only the change event.
        // The later keys then map to their own events.
        Host.Command("UpArrow");
        Assert.Equal(InputType.Joystick, PlayerData.CurInputType);
        // "axis Horizontal 1" followed by "axis Horizontal 0" produces one joystick-right event.
        // The expected list fixes the exact order of every event.
        foreach (string key in new[] { "RightArrow", "Return", "Menu", "JoystickButton0", "axis Horizontal 1", "axis Horizontal 0", "Escape" })
            Host.Command(key);
        Assert.Equal(new[] { "change Joystick", "right", "A", "menu", "joystick A", "joystick right", "esc" }, events.ToArray());
    }

    [Fact]
    public void TheDecorationPutsTheBundlesTextureOnItsMaterial()
    {
        new App().Wait(1.5f);
        Assert.Equal("sky_night", Object.FindObjectOfType<SceneDecoration>().m_material.mainTexture.name);
        // The decoration bundle is downloaded once, and its texture ends up as the material's
        // mainTexture.
        Assert.Single(App.Requests("/bundle/decoration.bundle"));
    }
}
