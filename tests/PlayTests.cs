/*
 * Covers the play scene reached from the home page on the phone. Play opens a tile under joystick
 * input and records Client callbacks. The checks cover three things: which MediaPlayerCtrl plays,
 * the time texts, the volume, brightness and reports sent to the phone, and the network and
 * buffering tips. The end of a video is covered as well, either opening recommendations or going
 * back. Page, Left and Sphere read the PlayPageLogic of the current scene on each access.
 */
using System.Collections.Generic;
using System.Linq;
using Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    static PlayPageLogic Page { get { return Object.FindObjectOfType<PlayPageLogic>(); } }
    static MediaPlayerCtrl Left { get { return Page.m_pSphere_play_left; } }
    static MediaPlayerCtrl Sphere { get { return Page.m_pSphere_play; } }

    /// <summary>The home page on the phone, then Return on a tile reached with the joystick.</summary>
    static App Play(int rights, params string[] args)
    {
        // The first DownArrow reaches the tile row, and each RightArrow moves one tile; rights 0
        // is the mono tile and rights 2 a 3D one. Extra arguments are appended after the phone
        // defaults.
        var app = new App(new[] { "--platform", "Android", "--intent", "play_type=1" }.Concat(args).ToArray()).Wait(1.5f).Type("DownArrow");
        for (int i = 0; i < rights; i++) app.Type("RightArrow");
        return app.Type("Return").Wait(1f);
    }

    [Fact]
    public void EachTypePlaysOnItsPlayerAndTheTimeTextsMove()
    {
        // A mono video plays on Sphere_play with the left player inactive. The screen text changes
        // within a second as the time moves.
        var app = Play(0);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Sphere.GetCurrentState());
        Assert.False(Left.gameObject.activeSelf);
        Assert.Contains("[MediaPlayerCtrl] Sphere_play: load " + App.Url + "/media/1001.mp4", App.Log);
        Assert.Contains("m_SliderPanel/m_pAllTime: 00:01:00", app.Screen);
        string before = app.Screen;
        Assert.NotEqual(before, app.Wait(1f).Screen);
        Assert.Contains("playReport()", Phone.Calls);

        // The third tile plays on the left and right players, and the INVR panel drives the left
        // one.
        Play(2);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Left.GetCurrentState());
        Assert.True(Page.m_pSphere_play_right.activeSelf);
        Assert.False(Sphere.gameObject.activeSelf);
        Assert.Same(Left, Page.m_invrControl.m_pSpherePlayerCtrl_left);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReturnPausesAndPlaysAndEscapeReportsAndLeaves()
    {
        var app = Play(0);
        var events = new List<string>();
        Client.Instance.VideoPauseCallback += () => events.Add("pause");
        Client.Instance.VideoPlayCallback += () => events.Add("play");
        // Return after 3 s pauses at 00:00:03 and raises the pause callback, and a second Return
        // plays again.
        app.Wait(3f).Type("Return").Wait(1f);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Sphere.GetCurrentState());
        Assert.Contains("m_SliderPanel/m_pCurTime: 00:00:03", app.Screen);
        app.Type("Return");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Sphere.GetCurrentState());
        Assert.Equal(new[] { "pause", "play" }, events);

        // Escape reports progress 3 of 60 seconds, then the finish report, and returns home.
        app.Type("Escape").Wait(0.5f);
        Assert.Equal("startnew", app.Scene);
        Assert.Contains("SetVideoProcess(1001, 雪山全景, 3, 60)", Phone.Calls);
        Assert.Contains("playFinishReport(1001, 3)", Phone.Calls);
    }

    [Fact]
    public void ALongRightSeeksForwardAndTheMenuSetsThePhonesVolume()
    {
        var app = Play(0).Wait(1.5f);
        // Key 14 held for 0.5 s from about 2.5 s jumps to 12 to 14 s and leaves the input state at
        // FAST.
        app.Type("send FenmeLixInputManager OnJoyStickLongClick 14").Wait(0.5f).Type("send FenmeLixInputManager OnJoyStickRelease 14");
        Assert.InRange(Sphere.GetSeekPosition(), 12000, 14000);
        Assert.Contains("m_SliderPanel/m_pCurTime: 00:00:12", app.Screen);
        Assert.Equal(PlayerInvrActionState.FAST, Page.m_inputCtr.m_curActionState);

        // The menu key, Return and two RightArrows set the phone volume to 64. The state falls
        // back to EMPUTY after 3.5 s.
        app.Type("JoystickButton5", "Return", "RightArrow", "RightArrow");
        Assert.Equal(PlayerInvrActionState.MENUE_VOL, Page.m_inputCtr.m_curActionState);
        Assert.Equal(64, Phone.Volume);
        Assert.Contains("Image_sound/Text_sound: 64", app.Screen);
        app.Wait(3.5f);
        Assert.Equal(PlayerInvrActionState.EMPUTY, Page.m_inputCtr.m_curActionState);
    }

    [Fact]
    public void TheHeadPanelPausesAndSetsVolumeAndBrightnessThroughThePhone()
    {
        var app = new App("--platform", "Android", "--intent", "play_type=1").Wait(1.5f).Type("gaze Canvas/Tile1", "gaze Canvas/Tile0");
        // Only the tile under the gaze shows its Select child.
        Assert.Equal(new[] { true, false }, new[] { "Canvas/Tile0/Select", "Canvas/Tile1/Select" }.Select(p => GameObject.Find(p) != null));
        app.Type("trigger").Wait(2f);
        PlayControlLogic head = Page.m_headControl;
        Assert.True(head.gameObject.activeInHierarchy);
        Assert.Contains("Canvas_Head/Panel/m_pCurTime: 00:00:01", app.Screen);
        // m_pPlay pauses and m_pPause plays.
        app.Type("gaze Canvas_Head/Panel/m_pPlay", "trigger");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Sphere.GetCurrentState());
        app.Type("gaze Canvas_Head/Panel/m_pPause", "trigger");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Sphere.GetCurrentState());
        app.Type("gaze Canvas_Head/Panel/m_pSoundAdd", "trigger", "gaze Canvas_Head/Panel/m_pLightSub", "trigger");
        // One volume step up from the default gives 57, and one brightness step down gives 43.
        Assert.Equal(new[] { 57, 43 }, new[] { Phone.Volume, Phone.Brightness });
        app.Type("gaze Canvas_Head/Panel/m_pSliderPlay", "trigger");
        // Triggering the slider seeks to about 30000 ms, the middle of the 60 s video.
        Assert.InRange(Sphere.GetSeekPosition(), 30000, 30050);

        // Return swaps the head panel for the INVR panel.
        app.Type("Return");
        Assert.False(head.gameObject.activeInHierarchy);
        Assert.True(Page.m_invrControl.gameObject.activeInHierarchy);
    }

    [Fact]
    public void WithoutNetworkOnlyReturnIsOfferedAndOnMobileContinuePlays()
    {
        // With no network, only the return button is offered and the player never loads.
        var app = Play(0, "--net", "0");
        Assert.Contains("m_pTipText: 没有网络，请返回并连接网络再试。", app.Screen);
        Assert.False(Page.m_pContinueBtn.gameObject.activeSelf);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY, Sphere.GetCurrentState());
        app.Type("Return").Wait(0.5f);
        Assert.Equal("startnew", app.Scene);

        // On a mobile network the focus starts on return, and RightArrow moves it to continue.
        app = Play(0, "--net", "2");
        Assert.Contains("m_pTipText: 正在使用移动网络~继续观看请点击继续按钮", app.Screen);
        Assert.Contains("selected: Canvas_Tip/Image_tip/m_pReturnBtn", app.Screen);
        app.Type("RightArrow", "Return").Wait(0.5f);
        Assert.False(Page.m_uiCanvasTip.gameObject.activeSelf);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Sphere.GetCurrentState());

        // the network back on a screen that opened without it: the video plays
        app = Play(0, "--net", "0").Type("send FenmeLixInputManager NetStateCallback 1").Wait(0.5f);
        Assert.False(Page.m_uiCanvasTip.gameObject.activeSelf);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Sphere.GetCurrentState());
        // lost and back while the menu is open: Return is on the menu's volume again
        app.Type("JoystickButton5", "send FenmeLixInputManager NetStateCallback 0", "send FenmeLixInputManager NetStateCallback 1", "Return", "RightArrow");
        Assert.Contains("Text_sound: 57", app.Screen);
        Assert.Equal("playScene", app.Scene);
    }

    [Fact]
    public void ABufferOfThirtySecondsShowsTheNoNetworkTip()
    {
        var app = Play(0);
        GameObject loading = SceneLoading.GetInstance().m_pLoadingAnimation;
        Assert.False(loading.activeSelf);
        // A short buffer shows the loading animation, which hides again once the buffer ends.
        app.Type("buffer 2");
        Assert.True(loading.activeSelf);
        app.Wait(2.5f);
        Assert.False(loading.activeSelf);
        Assert.False(Page.m_uiCanvasTip.gameObject.activeSelf);

        // A long buffer shows no tip at 28 s; at 30 s the no-network tip appears with continue and
        // the loading animation hides.
        app.Type("buffer 40").Wait(28f);
        Assert.False(Page.m_uiCanvasTip.gameObject.activeSelf);
        app.Wait(2f);
        Assert.Contains("m_pTipText: 没有网络，请返回并连接网络再试。", app.Screen);
        Assert.True(Page.m_pContinueBtn.gameObject.activeSelf);
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void AtTheEndTheRecommendationsShowAndOneClickedPlays()
    {
        // A 5 s video ends and reports 5. Recommendations are requested with limit 4 and only
        // three come back, so the fourth tile stays hidden.
        var app = Play(0, "--video-seconds", "5").Wait(9f);
        Assert.Contains("playFinishReport(1001, 5)", Phone.Calls);
        Assert.Contains("id=1001&limit=4", Assert.Single(App.Requests("/video/recommend")));
        Assert.Equal("RecommendScene", app.Scene);
        Assert.Contains("Canvas/Tile0/Text: 海底世界", app.Screen);
        Assert.Contains("Canvas/Tile2/Text: 雪山全景", app.Screen);
        Assert.False(Object.FindObjectOfType<RecommendPageLogic>().m_crossNodeList[3].gameObject.activeSelf);

        // Return plays the first recommendation, a 3D one, and records RecommendScene as the last
        // scene.
        app.Type("Return").Wait(1f);
        Assert.Equal("playScene", app.Scene);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Left.GetCurrentState());
        Assert.Equal("RecommendScene", GlobleData.GetInstance().m_strLastSceneName);
    }

    [Fact]
    public void WithoutRecommendationsTheEndGoesBackToTheLastScene()
    {
        // The recommendation request returns nothing, so the end goes back to startnew.
        var app = Play(2, "--video-seconds", "3").Wait(8f);
        Assert.Single(App.Requests("/video/recommend"));
        Assert.Equal("startnew", app.Scene);
    }

    [Fact]
    public void ATimedHotspotShowsBetweenItsTimesAndAClickPlaysItsVideo()
    {
        // About 3 s into play, hotspot 1101 is absent; 1.5 s later it is shown, and 5 s after that
        // it is gone.
        var app = Play(0).Wait(2f);
        Assert.Null(GameObject.Find("1101"));
        app.Wait(1.5f);
        Assert.Contains("1101/Image_hot: [image hotspot]", app.Screen);
        app.Wait(5f);
        Assert.Null(GameObject.Find("1101"));

        // After seeking to 11 s, hotspot 1102 is shown. Triggering it plays video 1102 and reports
        // 12 s of the current video.
        Page.m_pSphere_play.SeekTo(11000);
        app.Wait(1.5f);
        app.Type("gaze 1102/Image_hot", "trigger").Wait(1f);
        Assert.Contains("videoId=1102", App.Requests("/video/play").Last());
        Assert.Equal("playScene", app.Scene);
        Assert.Contains("playFinishReport(1001, 12)", Phone.Calls);
    }
}
