/*
 * Exercises the interactive-video hotspot flow on the phone. Play reaches the 森林探险 tile. Until
 * steps game time in 0.05 s frames while polling a condition, and the other cases are built on
 * Until: At waits for a seek position, Paused reads the player state, and SecondSegment passes the
 * skip point. Screen lines name the left and right hotspot canvases, so one assertion can check
 * both eyes. The cases cover hotspot timing, pause holds, skip branches with a back history,
 * bubbles, the chat dialog and unloading a Dolby player.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The interactive video 森林探险 (home tile 1, joystick): its first segment is 3D.</summary>
public class HotSpotTests
{
    /// <summary>
    /// The hotspot helpers read these singletons each time, so the properties always reflect the
    /// player of the current scene.
    /// </summary>
    static FenmeLixVideoManager Videos { get { return FenmeLixVideoManager.Instance; } }
    static MediaPlayerCtrl Player { get { return FenmeLixHotSpotManager.Instance.GetMediaplayer(); } }
    static HotSpotPlayerCtr Panel { get { return UnityEngine.Object.FindObjectOfType<HotSpotPlayerCtr>(); } }

    static App Play()
    {
        // DownArrow, RightArrow and Return open the second home tile. The 0.5 s wait only lets the
        // play scene start, so most checks follow with At or Until.
        return new App("--platform", "Android", "--intent", "play_type=1").Wait(1.5f).Type("DownArrow", "RightArrow", "Return").Wait(0.5f);
    }

    /// <summary>Runs frames until the condition holds (at most a minute of game time).</summary>
    internal static App Until(App app, Func<bool> condition)
    {
        // 1200 frames of 0.05 s make 60 s of game time. The final assert makes a condition that
        // never becomes true fail instead of looping forever.
        for (int i = 0; i < 1200 && !condition(); i++) app.Wait(0.05f);
        Assert.True(condition());
        return app;
    }

    /// <summary>
    /// The seek position is in milliseconds, so At(app, 2.5f) waits for at least 2500.
    /// </summary>
    static App At(App app, float seconds) { return Until(app, () => Player.GetSeekPosition() >= seconds * 1000); }

    internal static bool Paused { get { return FenmeLixHotSpotManager.Instance.GetMediaplayerState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED; } }

    static float Fill(string hotSpot, string image)
    {
        // Reads the left-eye clone only. The timer image's fillAmount is the hotspot's progress
        // from 0 to 1.
        return FenmeLixUtility.FindGameChildObject(GameObject.Find("Canvas_HotSpots_left/" + hotSpot + "(Clone)"), image).GetComponent<Image>().fillAmount;
    }

    /// <summary>Through the skip (played on from the panel) and next, to the second segment.</summary>
    internal static App SecondSegment()
    {
        // The video pauses at 15 s or later at the skip. Clicking the panel's play button with a
        // null event plays on, and the wait ends once video 3002 is playing.
        var app = Until(Play(), () => Paused && Player.GetSeekPosition() >= 15000);
        EventTriggerListener.Get(Panel.m_BtnPlay).OnPointerClick(null);
        return Until(app, () => Videos.CurrentPlayVideo.m_videoId == 3002 && Player.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING);
    }

    [Fact]
    public void HotspotsShowOnBothEyesForTheirSecondsAndPausePlayHoldsThreeSeconds()
    {
        // At 1.5 s no hotspot canvas exists. By 2.5 s all three hotspots are shown on both eyes,
        // the right eye using its 3d prefabs.
        var app = At(Play(), 1.5f);
        Assert.DoesNotContain("Canvas_HotSpots", app.Screen);
        At(app, 2.5f);
        foreach (string item in new[] { "left/Text", "left/Image", "left/Audio", "right/Text3d", "right/Image3d", "right/Audio3d" })
            Assert.Contains("Canvas_HotSpots_" + item + "(Clone)/Item: [image", app.Screen);
        Assert.True(FenmeLixHotSpotManager.Instance.m_MinimapObj.activeSelf);
        // The ring starts empty and is about half full at 5.5 s, so it fills over roughly six
        // seconds. By 9.5 s the items and the minimap are gone.
        Assert.Equal(0f, Fill("Text", "m_TimerImageSH"));
        At(app, 5.5f);
        Assert.InRange(Fill("Text", "m_TimerImageSH"), 0.4f, 0.6f);
        At(app, 9.5f);
        Assert.DoesNotContain("(Clone)/Item: [image", app.Screen);
        Assert.False(FenmeLixHotSpotManager.Instance.m_MinimapObj.activeSelf);

        Until(app, () => Paused);
        // The pause lands at exactly 10000 ms.
        Assert.Equal(10000, Player.GetSeekPosition());
        Assert.True(Panel.m_PanelObj.activeSelf);
        Image timer = UnityEngine.Object.FindObjectOfType<PlayPageLogic>().m_headControl.m_pPauseTimer;
        app.Wait(1.5f);
        // After 1.5 s of the hold, two bars are white and one is blue, and the pause timer is
        // about half full.
        Assert.Equal(2, app.Screen.Split('\n').Count(l => l.EndsWith("SpotBar(Clone): [image m_WhiteSprite]")));
        Assert.Contains("SpotBar(Clone): [image m_BlueSprite]", app.Screen);
        Assert.InRange(timer.fillAmount, 0.4f, 0.6f);
        Assert.Equal(10000, Player.GetSeekPosition());
        // 3.2 s after the pause, the video plays again and the timer is reset to 0, so the hold is
        // about three seconds.
        app.Wait(1.7f);
        Assert.False(Paused);
        Assert.Equal(0f, timer.fillAmount);
        Assert.Empty(Engine.Exceptions);

        // a course whose clip is 3D: the panels control the left player; a button of the 3D
        // segment has no right-eye copy and still goes after its seconds
        app = At(new App("--platform", "Android", "--intent", "play_type=2", "--intent", "play_id=2002", "--intent", "play_type_item=VOD_COURSE_DD").Wait(1f), 3f);
        PlayPageLogic page = UnityEngine.Object.FindObjectOfType<PlayPageLogic>();
        // The head panel drives the page's left sphere player.
        Assert.Same(page.m_pSphere_play_left, page.m_headControl.m_pSpherePlayerCtrl_left);
        // The 3D segment's button exists only on the left canvas. By 6.5 s it has still been
        // removed.
        Assert.Contains("Canvas_HotSpots_left/Button(Clone)/Item: [image Button]", app.Screen);
        At(app, 6.5f);
        Assert.DoesNotContain("Button(Clone)", app.Screen);
    }

    [Fact]
    public void SkipCountsDownIntoItsBranchWhoseBackReturnsFromTheHistoryAndNextPlaysTheSecondSegment()
    {
        // One second into the pause at the skip, the Video hotspot shows 走进山洞. Its countdown ring
        // is 0.15 to 0.25 full, which suggests a count of about five seconds.
        var app = Until(Play(), () => Paused && Player.GetSeekPosition() >= 15000).Wait(1f);
        Assert.Contains("Canvas_HotSpots_left/Video(Clone)/Item/m_TargetObj/m_TextDescription: 走进山洞", app.Screen);
        Assert.Contains("Canvas_HotSpots_right/Video3d(Clone)/Item: [image Video3d]", app.Screen);
        Assert.InRange(Fill("Video", "m_TimerImage"), 0.15f, 0.25f);
        // When the countdown ends, branch 3101 is requested and loaded on the sphere player.
        Until(app, () => Videos.CurrentPlayVideo.m_videoId == 3101 && app.Scene == "playScene").Wait(0.5f);
        Assert.Contains("type=VOD_QJ&videoId=3101", App.Requests("/video/play").Last());
        Assert.Contains("[MediaPlayerCtrl] Sphere_play: load " + App.Url + "/media/3101.mp4", App.Log);
        // The history list holds exactly one entry: video 3001 at progress 15000 ms.
        FenmeLixVideoSegmentData left = Videos.LinkListPlayPageVideo.Single().GetPlayingVideo();
        Assert.Equal(new[] { 3001f, 15000f }, new[] { left.m_videoId, left.m_PlayingProgress });

        // Back pops that entry, returns to 3001 and seeks the left player to the saved 15000 ms.
        Until(app, () => Videos.CurrentPlayVideo.m_videoId == 3001 && Paused);
        Assert.Empty(Videos.LinkListPlayPageVideo);
        Assert.Equal(FenmeLixVideoActionType.back, Videos.CurrentPlayAction);
        Assert.Contains("[MediaPlayerCtrl] Sphere_play_left: seek 15000 ms", App.Log);
        // Return at the skip takes the next action, which plays 3002.
        app.Type("Return");
        Until(app, () => Videos.CurrentPlayVideo.m_videoId == 3002).Wait(0.5f);
        Assert.Equal(FenmeLixVideoActionType.next, Videos.CurrentPlayAction);
        Assert.Contains("type=VOD_QJ&videoId=3002", App.Requests("/video/play").Last());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReturnOnATextOpensItsBubbleOnBothEyesAndHoldsVideoAndTimersUntilItsCloseButton()
    {
        // At 4 s the focus is on the left Text hotspot.
        var app = At(Play(), 4f);
        Assert.Contains("selected: Canvas_HotSpots_left/Text(Clone)/Item", app.Screen);
        app.Type("Return");
        // The ring value read right after Return must stay unchanged while the bubble holds the
        // video.
        float ring = Fill("Text", "m_TimerImageSH");
        app.Wait(1f);
        Assert.True(Paused);
        Assert.Equal(ring, Fill("Text", "m_TimerImageSH"));
        foreach (string eye in new[] { "left/Text", "right/Text3d" })
        {
            Assert.Contains("Canvas_HotSpots_" + eye + "(Clone)/Item/m_TargetObj/m_TextDescription: 这是一棵松树", app.Screen);
            Assert.Contains("Canvas_HotSpots_" + eye + "(Clone)/Item/m_TargetObj/m_ClosedButton: [image close]", app.Screen);
        }
        // The focus moves to the bubble's close button, so the next Return closes the bubble,
        // resumes the video and lets the ring grow again.
        Assert.Contains("selected: Canvas_HotSpots_left/Text(Clone)/Item/m_TargetObj/m_ClosedButton", app.Screen);

        app.Type("Return").Wait(0.5f);
        Assert.False(Paused);
        Assert.DoesNotContain("m_ClosedButton", app.Screen);
        Assert.True(Fill("Text", "m_TimerImageSH") > ring);
    }

    [Fact]
    public void OneBubbleIsOpenAtATimeAndTheLastClosedPlaysOn()
    {
        // RightArrow moves the focus from the Text hotspot to the Image hotspot, and Return opens
        // its bubble with the same picture on both eyes.
        var app = At(Play(), 3.5f).Type("RightArrow", "Return").Wait(0.5f);
        Assert.True(Paused);
        Assert.Contains("Canvas_HotSpots_left/Image(Clone)/Item/m_TargetObj/m_Image: [image bird.png]", app.Screen);
        Assert.Contains("Canvas_HotSpots_right/Image3d(Clone)/Item/m_TargetObj/m_Image: [image bird.png]", app.Screen);
        Assert.Contains("Image(Clone)/Item/m_TargetObj/m_ClosedButton: [image close]", app.Screen);

        // Opening the audio bubble closes the open image bubble. The audio bubble becomes the one
        // held as the previous message bubble.
        app.Type("RightArrow", "Return").Wait(1.1f);
        Assert.DoesNotContain("Image(Clone)/Item/m_TargetObj/m_ClosedButton", app.Screen);
        Assert.Contains("Canvas_HotSpots_left/Audio(Clone)/Item/m_TargetObj/m_TextAudioLength: 00:01", app.Screen);
        Assert.Contains("Canvas_HotSpots_right/Audio3d(Clone)/Item/m_TargetObj/m_TextAudioLength: 00:01", app.Screen);
        Assert.Same(FenmeLixHotSpotManager.Instance.m_HotSpotItemList[2], FenmeLixHotSpotAudioManager.GetPreMsgBubble());

        // Closing the last open bubble plays the video on and clears the held bubble.
        app.Type("Return").Wait(0.5f);
        Assert.False(Paused);
        Assert.Contains("Audio(Clone)/Item/m_TargetObj/m_TextAudioLength: 00:03", app.Screen);
        Assert.Null(FenmeLixHotSpotAudioManager.GetPreMsgBubble());
    }

    [Fact]
    public void TheChatShowsItsBubblesTheHotspotAfterThemStillEndsAndTheButtonEndsTheWait()
    {
        // The second segment uses a single Canvas_HotSpots without eye suffixes. The dialog
        // bubbles and a Text hotspot are shown together.
        var app = At(SecondSegment(), 2.5f);
        Assert.Contains("Canvas_HotSpots/Dialog(Clone)/Content/BubbleA(Clone)/Item/m_TextDescription: 你好，欢迎来到森林深处", app.Screen);
        Assert.Contains("Canvas_HotSpots/Text(Clone)/Item/m_TargetObj/m_TextDescription: 林下的蘑菇", app.Screen);
        At(app, 7.5f);
        // The Text hotspot still leaves after its seconds while the chat goes on.
        Assert.DoesNotContain("林下的蘑菇", app.Screen);

        // Once the chat pauses the video, it stays paused for at least 5 s until the 继续 button is
        // triggered.
        Until(app, () => Paused).Wait(5f);
        Assert.True(Paused);
        Assert.Contains("Canvas_HotSpots/Dialog(Clone)/Content/BubbleB(Clone)/Item/m_TextDescription: Thank you, it is so quiet here", app.Screen);
        Assert.Contains("Canvas_HotSpots/Button(Clone)/Item/m_TargetObj/m_TextDescription: 继续", app.Screen);
        app.Type("gaze Canvas_HotSpots/Button(Clone)/Item", "trigger");
        Assert.False(Paused);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LeavingADolbyVideoUnloadsItsPlayer()
    {
        // A Dolby intent plays on the sphere player.
        var app = new App("--platform", "Android", "--intent", "play_type=2", "--intent", "play_id=1005", "--intent", "play_type_item=VOD_DOLBY").Wait(2f);
        Assert.Contains("[MediaPlayerCtrl] Sphere_play: PLAYING", App.Log);
        // A 40 s buffer held for 31 s brings up the no-network tip. Return leaves the play scene,
        // and the player is logged as NOT_READY when it is unloaded.
        app.Type("buffer 40").Wait(31f).Type("Return").Wait(0.5f);
        Assert.NotEqual("playScene", app.Scene);
        Assert.Contains("[MediaPlayerCtrl] Sphere_play: NOT_READY", App.Log);
    }
}
