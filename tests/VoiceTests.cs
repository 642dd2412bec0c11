/*
 * Plays the interactive video 2001 from a phone intent, feeds it earphone and speech-engine
 * callbacks as typed send lines, and checks the screen text, the phone calls and the voice state.
 * Recording() is the shared setup for the cave choice: it plugs in the earphone, waits until two
 * recognition phrases are loaded, then double clicks so that recording starts and the video
 * pauses. Three tests continue from that point. The last test instead reaches the chat line
 * through HotSpotTests.SecondSegment and scores the user's recording word by word.
 */
using System.Linq;
using Android;
using UnityEngine;
using Xunit;

/// <summary>
/// Voice in 森林探险: the cave's two spoken choices (head control, the video straight from the phone's
/// intent) and the user's line of the chat (joystick). The earphone's callbacks reach
/// FenmeLixInputManager, the speech engine's VoiceRecognition.
/// </summary>
public class VoiceTests
{
    /// <summary>
    /// Send and Result put the receiver's name in front of a typed line, so Send +
    /// "EarphoneConnectCallback 1" delivers that callback, followed by the text 1, to
    /// FenmeLixInputManager.
    /// </summary>
    const string Send = "send FenmeLixInputManager ", Result = "send VoiceRecognition ", DoubleClick = Send + "EarphoneDoubleClickCallback";

    /// <summary>
    /// Reads the static record state through its name as it stands, m_RecrodState.
    /// </summary>
    static FenmeLixVoiceDataManager.RecordState State { get { return FenmeLixVoiceDataManager.m_RecrodState; } }

    /// <summary>The earphone plugged in at the start, then at the cave's choices a double click: recording.</summary>
    static App Recording()
    {
        var app = new App("--platform", "Android", "--intent", "play_type=2", "--intent", "play_id=2001", "--intent", "play_type_item=VOD_DD");
        app.Type(Send + "EarphoneConnectCallback 1");
        // Waits until both choice phrases are loaded, then 0.1 s more so the earphone hint is on
        // screen.
        HotSpotTests.Until(app, () => FenmeLixVoiceDataManager.GetVoiceRecogLength() == 2).Wait(0.1f);
        Assert.Contains("Canvas_Voice/Earphone/Text: 双击录音\n", app.Screen);
        app.Type(DoubleClick);
        // The two choice phrases are passed to the engine joined by " | ".
        Assert.Contains("VoiceRecognition.start(Go left | Go right)", Phone.Calls);
        Assert.Contains("Canvas_Voice/Recording: 正在录音  双击结束", app.Screen);
        Assert.True(HotSpotTests.Paused);
        return app;
    }

    [Fact]
    public void TheSecondChoiceSpokenOpensTheSecondHotspotsBranch()
    {
        // Choice 2 picks the second hotspot, whose branch video 3202 is then requested and played.
        var app = Recording().Type(Result + "SendVoiceChoice 2");
        Assert.Contains("VoiceRecognition.stop()", Phone.Calls); // the hotspot's click ends the recording
        HotSpotTests.Until(app, () => App.Requests("/video/play").Last().Contains("videoId=3202") && app.Scene == "playScene");
        Assert.Equal(3202, FenmeLixVideoManager.Instance.CurrentPlayVideo.m_videoId);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ATimeoutOrAFailedChoiceShowsItsTipThenTheVideoPlaysOn()
    {
        // A second double click ends the recording and shows the recognizing text while no result
        // arrives.
        var app = Recording().Type(DoubleClick);
        Assert.Contains("Canvas_Voice/Recording: 正在识别", app.Screen);
        // There is no tip 9.9 s after the second double click and the timeout tip by 10.1 s, so
        // the limit lies between them.
        app.Wait(9.9f);
        Assert.DoesNotContain("ChoiceTip", app.Screen);
        app.Wait(0.2f);
        Assert.Contains("Canvas_Voice/ChoiceTip: 识别超时 请重新录音", app.Screen);
        Assert.DoesNotContain("Canvas_Voice/Recording", app.Screen);
        // 3.6 s after the tip it is gone, playback resumes and the state is back to Ready for a
        // new recording.
        app.Wait(3.6f);
        Assert.False(HotSpotTests.Paused);
        Assert.Equal(FenmeLixVoiceDataManager.RecordState.Ready, State);

        // -1 is a failed result: the tip shows and the video stays paused until the tip's time has
        // passed.
        app.Type(DoubleClick, DoubleClick, Result + "SendVoiceChoice -1");
        Assert.Contains("Canvas_Voice/ChoiceTip: 识别失败 请重试", app.Screen);
        Assert.True(HotSpotTests.Paused);
        app.Wait(3.6f);
        Assert.DoesNotContain("ChoiceTip", app.Screen);
        Assert.False(HotSpotTests.Paused);
        // After the failure the video playing is still 3101.
        Assert.Equal(3101, FenmeLixVideoManager.Instance.CurrentPlayVideo.m_videoId);

        // paused by the user before the recording, the video stays paused after its failure
        EventTriggerListener.Get(Object.FindObjectOfType<PlayPageLogic>().m_headControl.m_pPlay.gameObject).OnPointerClick(null);
        Assert.True(HotSpotTests.Paused);
        app.Type(DoubleClick, DoubleClick, Result + "SendVoiceChoice -1").Wait(3.6f);
        Assert.DoesNotContain("ChoiceTip", app.Screen);
        Assert.True(HotSpotTests.Paused);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UnpluggingTheEarphoneEndsTheRecording()
    {
        // Unplugging mid-recording stops the engine, marks the recording ended and switches the
        // input to NoEarphone.
        var app = Recording().Type(Send + "EarphoneConnectCallback 0");
        Assert.Contains("VoiceRecognition.stop()", Phone.Calls);
        Assert.Equal(FenmeLixVoiceDataManager.RecordState.RecordEnd, State);
        Assert.Equal(VoiceInputController.VoiceInput.NoEarphone, VoiceInputController.Instance.m_VoiceInput);
    }

    [Fact]
    public void TheUsersLineIsScoredInColourBandsWordByWordAndItsRecordingPlaysBack()
    {
        // The chat line waits in the paused second segment, so the earphone hint is shown there as
        // well.
        var app = HotSpotTests.Until(HotSpotTests.SecondSegment(), () => HotSpotTests.Paused).Wait(0.1f);
        Assert.Contains("Canvas_Voice/Earphone/Text: 双击录音\n", app.Screen);
        string wav = System.IO.Path.Combine(System.AppContext.BaseDirectory, "data/audio/bird.wav");
        // The typed lines run in order: plug in, start and end the recording, then the engine's
        // playback path, the per-word scores and the overall score.
        app.Type(Send + "EarphoneConnectCallback 1", DoubleClick, DoubleClick, Result + "SendRecorderPlaybackPath " + wav,
            Result + "SendWordArrayScore 90,84,70,69,55,54,0,", Result + "SendVoiceScore 85");
        Assert.Contains("VoiceRecognition.setData(1, True)", Phone.Calls);
        Assert.Contains("VoiceRecognition.start(Thank you, it is so quiet here)", Phone.Calls);
        // Seven scores for seven words, with the trailing comma adding none: 90 takes the first
        // colour, 84 and 70 the second, 69 and 55 the third, 54 and 0 the fourth; punctuation
        // stays attached to its word.
        Assert.Contains("BubbleB(Clone)/Item/m_TextDescription: <color=#8CE000FF>Thank</color> <color=#FFFC00FF>you,</color> <color=#FFFC00FF>it</color>" +
            " <color=#FF9700FF>is</color> <color=#FF9700FF>so</color> <color=#FF0000FF>quiet</color> <color=#FF0000FF>here</color>\n", app.Screen);
        // The overall 85 takes the first band's colour, so that band starts above 84.
        Assert.Contains("Canvas_Voice/Score/Text: 85 [color #8CE000FF]\n", app.Screen);
        Assert.Contains("sendFenletecData(Vr_start_recording, 3002, 1)", Phone.Calls);
        Assert.Contains("Dialog(Clone)/Item/m_PlayBtnObj: [image play]", app.Screen);

        // After 3.6 s the score is gone and the earphone hint changes to its two-part text.
        app.Wait(3.6f);
        Assert.DoesNotContain("Canvas_Voice/Score", app.Screen);
        Assert.Contains("Canvas_Voice/Earphone/Text: 双击录音  单击回放", app.Screen);
        app.Type(Send + "EarphoneClickCallback");
        Assert.Contains("VoiceRecognition.playback(file:///" + wav + ")", Phone.Calls);
        Assert.Empty(Engine.Exceptions);
    }
}
