/*
 * Covers local-file playback started by the phone's intent, together with input handling that goes
 * through Client and FenmeLixInputManager. Local builds the intent arguments and a temporary
 * folder of two videos, so the end of a file can return to a real local list. Other cases check
 * the joystick panel, long and double clicks, touchpad swipes and the field order of a play-action
 * report.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using UnityEngine;
using Xunit;

public class LocalTests
{
    /// <summary>
    /// Looked up again on each access, since each local scene has its own LocalPlayPage.
    /// </summary>
    static LocalPlayPage Page { get { return Object.FindObjectOfType<LocalPlayPage>(); } }

    /// <summary>The phone's intent to play a local file of a type, and a folder of local videos.</summary>
    static App Local(string type, params string[] args)
    {
        // A new folder on every call, so each app lists exactly a.mp4 and b.mkv.
        string dir = Directory.CreateTempSubdirectory().FullName;
        foreach (string file in new[] { "a.mp4", "b.mkv" }) File.WriteAllText(Path.Combine(dir, file), "");
        // play_type=3 with a file path and type starts playback directly. Extra arguments are
        // appended after the defaults.
        return new App(new[] { "--platform", "Android", "--intent", "play_type=3", "--intent", "local_filepath=/sdcard/f.mp4",
            "--intent", "local_filetype=" + type, "--videos", dir }.Concat(args).ToArray()).Wait(1.5f);
    }

    [Fact]
    public void ALocalFilePlaysOnThePlayerOfItsTypeAndItsEndReturnsToTheLocalList()
    {
        // Type "1" plays on the flat Plane player with the system player on and Dolby off. The
        // clip is 3 s long.
        var app = Local("1", "--video-seconds", "3");
        Assert.Equal("localScene", app.Scene);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Page.m_pPlane.GetCurrentState());
        Assert.Contains("[MediaPlayerCtrl] Plane: load /sdcard/f.mp4", App.Log);
        Assert.False(Page.m_pSphere_play.gameObject.activeSelf);
        Assert.Contains("SetVideoDolbyType(False)", Phone.Calls);
        Assert.Contains("SetSysPlayerOn(True)", Phone.Calls);
        Assert.Contains("Canvas_Head/Panel/m_pAllTime: 00:00:03", app.Screen);
        app.Wait(1f);
        Assert.Contains("Canvas_Head/Panel/m_pCurTime: 00:00:02", app.Screen);

        // At the end, the finish tip shows and the scene stays local for a while. After 4 more
        // seconds it returns to the channel list of the folder.
        app.Wait(2f);
        Assert.Contains("Canvas_Loading/Text_tip: 播放完成啦", app.Screen);
        Assert.Equal("localScene", app.Scene);
        app.Wait(4f);
        Assert.Equal("channelScene", app.Scene);
        Assert.Contains("Item(Clone)/Text: b", app.Screen);
        // GameObject.Find skips inactive objects, so null means the tip image is not active on the
        // list. The next file's end finds it active again.
        Assert.Null(GameObject.Find("CardboardMain/Head/Canvas_Loading/Image_Tip"));
        // the next file's end shows the hidden tip again and returns to the list
        app.Type("Return", "Return", "RightArrow", "Return").Wait(5f);
        Assert.NotNull(GameObject.Find("CardboardMain/Head/Canvas_Loading/Image_Tip"));
        app.Wait(4f);
        Assert.Equal("channelScene", app.Scene);

        // Type "4" plays on the left and right sphere players and sets m_bIsDubi.
        app = Local("4");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Page.m_pSphere_play_left.GetCurrentState());
        Assert.True(Page.m_pSphere_play_right.activeSelf);
        Assert.False(Page.m_pPlane.gameObject.activeSelf);
        Assert.True(GlobleData.GetInstance().m_bIsDubi);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UnderTheJoystickItsPanelControlsTheFilesPlayerAndEscapeReportsAndReturnsToTheList()
    {
        // Under the joystick, Return shows the INVR canvas instead of the head canvas. That panel
        // drives the left sphere player.
        var app = Local("4").Type("Return").Wait(2.5f);
        Assert.True(Page.m_INVRCanvas.gameObject.activeSelf);
        Assert.False(Page.m_headCanvas.gameObject.activeSelf);
        Assert.Same(Page.m_pSphere_play_left, Page.m_invrControl.m_pSpherePlayerCtrl_left);
        app.Type("Escape").Wait(0.5f);
        // Escape reports the file name and 3 seconds, then returns to the list.
        Assert.Contains("playFinishReport(f.mp4, 3)", Phone.Calls);
        Assert.Equal("channelScene", app.Scene);
    }

    [Fact]
    public void TheJoystickRaisesItsEventsAndALongClickRepeatsEachSecondUntilReleased()
    {
        // UpArrow first switches input to the joystick.
        var app = new App().Wait(1.5f).Type("UpArrow").Wait(0.1f);
        var events = new List<string>();
        Client client = Singleton<Client>.Instance;
        client.longKeyLeftEvent += (b, t) => events.Add("long left " + b);
        client.longKeyRightEvent += (b, t) => events.Add("long right " + b);
        // A long left click held for 2.1 s fires three times, at roughly 0, 1 and 2 s. The release
        // stops the repeats before a fourth.
        app.Type("send FenmeLixInputManager OnJoyStickLongClick 13").Wait(2.1f).Type("send FenmeLixInputManager OnJoyStickRelease 13").Wait(1f);
        Assert.Equal(new[] { "long left False", "long left False", "long left False" }, events);

        App.Log.Clear();
        // Three quick B presses log a single double-click line.
        app.Type("JoystickButton1", "JoystickButton1", "JoystickButton1");
        Assert.Single(App.Log, l => l == "Double click joystick button B");
    }

    [Fact]
    public void ATouchpadSwipeMovesTheSelectionOneStep()
    {
        // A swipe does nothing before anything is selected.
        var app = new App().Wait(1.5f).Type("swipe forward");
        Assert.DoesNotContain("selected:", app.Screen);
        app.Type("DownArrow", "swipe forward");
        Assert.Contains("selected: Canvas/Tile1", app.Screen);
        app.Type("swipe back");
        Assert.Contains("selected: Canvas/Tile0", app.Screen);
        // Down from Tile1 lands on Tile4 and up returns to Tile1, so rows hold three tiles.
        app.Type("swipe forward", "swipe down");
        Assert.Contains("selected: Canvas/Tile4", app.Screen);
        app.Type("swipe up");
        Assert.Contains("selected: Canvas/Tile1", app.Screen);
    }

    [Fact]
    public void APlayActionReportGivesThePhoneItsFieldsInOrder()
    {
        new App("--platform", "Android").Wait(0.1f);
        ActionImplement report = Singleton<ActionImplement>.Instance;
        report.m_actiondata.vid = "1001";
        report.m_actiondata.length = 60;
        report.sendActionDataByAction(ActionType.pause);
        // Fields that were not set are sent empty or as 0. vid and length sit in the eighth and
        // tenth places, and the pause action appears as 12.
        Assert.Contains("sendPlayActionData(, , 0, , , 0, , 1001, , 60, 0, 0, 12, 0, 0, 0, , )", Phone.Calls);
    }
}
