/*
 * Drives the app through start-up and its first requests, then checks the scene it lands in, the
 * data stored in GlobleData, the server requests made and the calls made to the phone. Every test
 * except the signature and interactive-reply tests starts a new App with command-line style
 * switches (--user, --platform, --intent, --tag, --server) and advances it with Wait.
 * App.Requests, Phone.Calls, Host.Ended and Engine.Exceptions are read afterwards to see what
 * happened. The signature and interactive-reply tests call NetEncryptManager and
 * FenmeLixPlayPageData directly, without any start-up.
 */
using System.Collections.Generic;
using System.IO;
using Android;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartFetchesTheChannelsAndOpensTheHomeScene()
    {
        var app = new App().Wait(1f);
        // The failure message joins App.Log, so a wrong scene also reports the app's log.
        Assert.True(app.Scene == "startnew", string.Join("\n", App.Log));
        Assert.Equal("互动", GlobleData.GetInstance().GetChannelDatabyId("100").name);
        // Without --user exactly one channel request is made and the course list is never fetched;
        // the next test shows that --user adds it.
        Assert.Single(App.Requests("/channel/list"));
        Assert.Empty(App.Requests("/course/list"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StartWithAUserAlsoFetchesTheCourseListBeforeTheHomeScene()
    {
        var app = new App("--user", "7").Wait(1f);
        // Exactly one course request is made, and it carries the id from --user as user_id=7.
        Assert.Contains("user_id=7", Assert.Single(App.Requests("/course/list")));
        Assert.Equal("英语课堂", GlobleData.GetInstance().GetChannelCourseDatabyId("200").name);
        Assert.Equal("startnew", app.Scene);
    }

    [Fact]
    public void JumpFollowsThePhonesIntent()
    {
        // play_type=1 ends in the home scene, 2 in playback and 3 in local playback, as the three
        // launches check.
        Assert.Equal("startnew", new App("--platform", "Android", "--intent", "play_type=1").Wait(1f).Scene);

        var play = new App("--platform", "Android", "--intent", "play_type=2", "--intent", "play_id=1001",
            "--intent", "play_type_item=VOD_QJ", "--intent", "is_dubi_video=1", "--tag", "19").Wait(1f);
        // play_type=2 plays the id given as play_id, so one /video/play request carries
        // videoId=1001; is_dubi_video=1 sets m_bIsDubi, and with --tag 19 the current channel is
        // VR.
        Assert.Equal("playScene", play.Scene);
        Assert.Contains("videoId=1001", Assert.Single(App.Requests("/video/play")));
        Assert.Equal("雪山全景", GlobleData.GetInstance().m_pInfo.data.name);
        Assert.True(GlobleData.GetInstance().m_bIsDubi);
        Assert.Equal("VR", GlobleData.GetInstance().m_pCurChannel.name);

        var local = new App("--platform", "Android", "--intent", "play_type=3", "--intent", "local_filepath=/sdcard/a.mp4",
            "--intent", "local_filetype=4").Wait(1f);
        Assert.Equal("localScene", local.Scene);
        Assert.Equal("/sdcard/a.mp4", GlobleData.GetInstance().m_strLocalFileName);
        Assert.Equal("4", GlobleData.GetInstance().m_strLocalFileType);
        // The local launch also asks the phone to turn the Dolby flag off and to stop its loading
        // view.
        Assert.Contains("SetVideoDolbyType(False)", Phone.Calls);
        Assert.Contains("setLoadingStop()", Phone.Calls);
    }

    [Fact]
    public void WithoutTheServerTheTipShowsAfterTwoSecondsAndTheAppQuitsFiveLater()
    {
        // Port 1 on the loopback address gets no reply. The timings checked are: tip hidden at 2.0
        // s and shown at 2.3 s, app still running at 6.8 s and ended at 7.3 s, about five seconds
        // after the tip.
        var app = new App("--platform", "Android", "--server", "http://127.0.0.1:1").Wait(2f);
        GameObject tip = GameObject.Find("RootStart").GetComponent<RootStart>().m_NetTipObj;
        Assert.False(tip.activeSelf);
        app.Wait(0.3f);
        Assert.True(tip.activeSelf);
        app.Wait(4.5f);
        Assert.False(Host.Ended);
        app.Wait(0.5f);
        Assert.True(Host.Ended);
        Assert.Contains("UnityCallQuit()", Phone.Calls);
    }

    [Fact]
    public void TheSignatureIsTheMd5OfTheKeysInOrdinalOrder()
    {
        NetEncryptManager sign = NetEncryptManager.GetInstance();
        var args = new Dictionary<string, string> { { "limit", "50" }, { "_time", "9" }, { "id", "1" }, { "Z", "2" } };
        // Ordinal order compares character codes: Z (0x5A) comes before _ (0x5F), which comes
        // before i and l, giving Z=2&_time=9&id=1&limit=50.
        Assert.Equal("Z=2&_time=9&id=1&limit=50", sign.ksort(args));
        // abc hashes to its well-known MD5 digest, written in lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", sign.GetMd5("abc"));
    }

    [Fact]
    public void ARequestTheServerRefusesReachesItsErrorCallback()
    {
        new App().Wait(1f);
        // Replacing the channel URL after start-up makes the next channel request one the server
        // refuses, so only the error callback may run.
        PlayerData.m_strChannelUrl = "/channel/list?unsigned=1&";
        bool ok = false, error = false;
        JsonDataManager.GetInstance().GetChannelListData("1", JsonDataType.ChannelData, d => ok = true, () => error = true);
        Host.Wait(0.2f);
        Assert.True(error);
        Assert.False(ok);

        // pending requests of one type get their replies in order, a failed one (10004) only its error
        var pages = new List<string>();
        foreach (string id in new[] { "100", "10004", "19", "200" })
            JsonDataManager.GetInstance().GetChannelPageData(id, JsonDataType.ChannelPage, d => pages.Add(id + " " + d.data.data[0].title), () => pages.Add(id + " error"));
        Host.Wait(0.2f);
        // Each reply records the first item title of its page, so the list proves the order 100,
        // 10004, 19, 200 is kept.
        Assert.Equal(new[] { "100 雪山全景", "10004 error", "19 VR过山车", "200 英语第一课" }, pages);
    }

    [Fact]
    public void AnInteractiveReplyBecomesSegmentsActionsAndHotspots()
    {
        // The reply is read from the test data folder beside the built tests and parsed without
        // starting the app.
        string json = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "data/video/play/2001.json"));
        var page = new FenmeLixPlayPageData(JsonConvert.DeserializeObject<Q_PlayPageInfo>(json));
        Assert.Equal(2001, page.m_VideoId);
        Assert.Equal(2, page.m_ListVideo.Count);
        FenmeLixVideoSegmentData first = page.m_ListVideo[0];
        // The first segment's four actions keep the reply's order: play, pause_play, skip, next.
        Assert.Equal(new[] { FenmeLixVideoActionType.play, FenmeLixVideoActionType.pause_play, FenmeLixVideoActionType.skip, FenmeLixVideoActionType.next },
            first.m_ListVideoAction.ConvertAll(a => a.m_ActionType).ToArray());
        // The third hotspot (index 2) of the first action is an audio hotspot.
        Assert.Equal(FenmeLixHotSpotType.audio, first.m_ListVideoAction[0].m_ListHotSpot[2].m_HotSpotType);
        FenmeLixVideoActionData skip = first.m_ListVideoAction[2];
        Assert.Equal(3101, skip.m_SkipTargetId);
        // Hotspot 14 of the skip action branches to 3101, the same video the skip targets.
        FenmeLixVideoHotSpotData branch = skip.GetHotSpotInfoById(14);
        Assert.Equal(3101, branch.m_ListBranchVideo[0].m_videoId);
        // Only the second segment, the last one, is checked for the end action.
        Assert.True(page.m_ListVideo[1].IsContainsEndAction());
    }
}
