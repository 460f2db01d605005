/*
 * Drives the game through each of its jobs: every fact starts from the fresh WelcomeScene that the
 * base class sets up, moves time on with Wait, Frames and TapAt, clicks objects by their hierarchy
 * path, and checks scene names, sprites, texts, PlayerPrefs keys, SDK calls recorded in SdkLog and
 * console lines captured in Log. Several facts chain scenes inside one test, so their later steps
 * depend on the PlayerPrefs and game state left by earlier steps. The last facts build small
 * component setups by hand, step a frame, and read what the component did.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using StubEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each job of the game, through its scenes, frames, taps and clicks.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// These five names are all absent while the first-start video plays, and all present at once
    /// when WelcomeScene is reached again from the skins screen.
    /// </summary>
    static readonly string[] HomeButtons = { "imgLogo", "bt_hot_pifu", "bt_home_noads", "bt_home_skins", "bt_home_music" };

    [Fact]
    public void HomeFirstStartPlaysTheVideoThenBringsTheButtonsBack()
    {
        // At 0.1 s the video is playing and the play image has fadeAlpha 0, so it is fully
        // transparent until its fade-in runs.
        Wait(0.1f);
        Assert.True(Object.FindObjectOfType<VideoPlayer>().isPlaying);
        Assert.All(HomeButtons, name => Assert.Null(Find(name)));
        Assert.Equal(0, Find("btnPlay/play_image").GetComponent<Image>().fadeAlpha);
        Assert.True(Reported("OnEvent START_UP"));

        // At 4.1 s in total the play image is fully faded in and only the skins and music buttons
        // are back; the hot-skin and no-ads buttons need two more seconds, which is why later
        // facts wait 6.1 s before clicking them.
        Wait(4);
        Assert.Equal(1, Find("btnPlay/play_image").GetComponent<Image>().fadeAlpha);
        Assert.NotNull(Find("bt_home_skins"));
        Assert.NotNull(Find("bt_home_music"));
        Assert.Null(Find("bt_hot_pifu"));
        Assert.Null(Find("bt_home_noads"));
        Assert.Contains("开始初始化sdk", Log.ToString());
        Wait(2);
        Assert.NotNull(Find("bt_hot_pifu"));
        Assert.NotNull(Find("bt_home_noads"));

        // Coming back from the skins screen shows every home button at once and leaves the video
        // player disabled, so the video and the staged fade-in happen only on first start.
        Click("bt_home_skins");
        Wait(0.1f);
        Click("back_home");
        Wait(0.1f);
        Assert.Equal("WelcomeScene", Scene);
        Assert.All(HomeButtons, name => Assert.NotNull(Find(name)));
        Assert.False(Object.FindObjectOfType<VideoPlayer>().enabled);
    }

    [Fact]
    public void MusicSwitchIsStoredAndSilencesThePlayScene()
    {
        // 4.1 s is the first moment bt_home_music exists. One click shows music_close and stores
        // isMusic as 1, so 1 means sound off and 0 means on.
        Wait(4.1f);
        Click("bt_home_music");
        Assert.Equal("music_close", SpriteOf("bt_home_music"));
        Assert.Equal(1, PlayerPrefs.GetInt("isMusic"));

        PlayLevel(2);
        // One tap at frame 5 releases a ball, a point where play sounds would start; none of the
        // AudioManager sources may be playing.
        TapAt(5);
        Assert.DoesNotContain(AudioManager.Instance.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);

        // Reloading WelcomeScene and stepping two frames lets its start-up read isMusic back, so
        // the closed sprite comes from the stored value.
        UnityEngine.SceneManagement.SceneManager.LoadScene("WelcomeScene");
        Frames(2);
        Assert.Equal("music_close", SpriteOf("bt_home_music"));
        Click("bt_home_music");
        Assert.Equal("music_open", SpriteOf("bt_home_music"));
        Assert.Equal(0, PlayerPrefs.GetInt("isMusic"));
    }

    [Fact]
    public void HotSkinDialogCountsFiveAdsThenOffersSkinSeven()
    {
        // The hot-skin dialog offers skin 7 and counts ads in PlayerPrefs under the key "7"; five
        // Button_Left clicks move the label from ADS0/5 to ADS5/5 and switch the home button to
        // its noclick sprite.
        Wait(6.1f);
        Click("bt_hot_pifu");
        Assert.Equal("ADS0/5", Text("ads_pop_hot_skin(Clone)/Button_Left/text_ok"));
        Assert.Equal("skin/7-1", SpriteOf("ads_pop_hot_skin(Clone)/ball_hot1"));
        for (int i = 0; i < 5; i++) Click("ads_pop_hot_skin(Clone)/Button_Left");
        Assert.Equal("ADS5/5", Text("ads_pop_hot_skin(Clone)/Button_Left/text_ok"));
        Assert.Equal(5, PlayerPrefs.GetInt("7"));
        Assert.Equal("get_hot_pifu_noclick", SpriteOf("bt_hot_pifu"));

        // Reaching five ads also opens a new-skin popup for skin 7 above the dialog; its
        // Button_Right equips the skin, and only then does the dialog's own Button_Right close it.
        ClickChild(Popup(7), "Button_Right");
        Assert.Equal(7, BallBean.GetSkin());
        Click("ads_pop_hot_skin(Clone)/Button_Right");
        Assert.Null(Find("ads_pop_hot_skin(Clone)"));
    }

    [Fact]
    public void NoAdsPurchaseIsReportedButAdsStayOn()
    {
        // The no-ads button reports the payment events and a charge success, yet IsNoAd stays
        // false and the hot-skin button remains.
        Wait(6.1f);
        Click("bt_home_noads");
        Assert.True(Reported("OnEvent PAY_NO_ADS"));
        Assert.True(Reported("OnChargeRequest"));
        Assert.True(Reported("OnChargeSuccess"));
        Assert.True(Reported("trackRichEvent af_level_achieved"));
        Assert.False(JalvabexAdScript.IsNoAd());
        Assert.NotNull(Find("bt_hot_pifu"));

        // Calls are cleared so the next check sees only what leaving the level grid through
        // back_home_right_level reports.
        SdkLog.Calls.Clear();
        Click("btnPlay");
        Wait(0.1f);
        Click("back_home_right_level");
        Assert.True(Reported("OnEvent PAY_NO_ADS"));
    }

    [Fact]
    public void LevelGridOpensLevelsUpToTheHighestUnlocked()
    {
        // With MaxLevel 12 the grid holds 12 unlocked and 60 locked cells, 72 in all; the first
        // locked cell reads 13 and 11 unlocked cells carry the done tick, one fewer than the
        // unlocked count.
        PlayerPrefs.SetInt("MaxLevel", 12);
        Click("btnPlay");
        Wait(0.1f);
        Assert.Equal("LevelScrollViewScene", Scene);
        // The loop runs the same checks a second time after clicking all_level_left, so that tab
        // shows the same counts.
        for (int tab = 0; tab < 2; tab++)
        {
            Assert.Equal(12, Count("NguiLevelUnLock(Clone)"));
            Assert.Equal(60, Count("NguiLevelLock(Clone)"));
            Assert.Equal("City8", Find("CityGuiItem(Clone)/city_lable_text", 8).GetComponent<UILabel>().text);
            Assert.Equal("13", Label("NguiLevelLock(Clone)/level_text_gui"));
            Assert.Equal(11, Count("NguiLevelUnLock(Clone)/icon_right_ok"));
            Click("all_level_left");
            Wait(0.1f);
        }
        Assert.Equal("3", Label("number_label"));
        Assert.Equal("Distance from New Skin Award 3 Passes", Label("libao_level_notify"));
    }

    [Fact]
    public void OpenLevelStartsFromTheGridAndALockedOneDoesNothing()
    {
        // With MaxLevel 3, a click on the first locked cell leaves the grid open, while the third
        // unlocked cell, found with n = 3, loads level 3.
        PlayerPrefs.SetInt("MaxLevel", 3);
        Click("btnPlay");
        Wait(0.1f);
        Click("NguiLevelLock(Clone)");
        Wait(0.1f);
        Assert.Equal("LevelScrollViewScene", Scene);
        Click("NguiLevelUnLock(Clone)", 3);
        Wait(0.1f);
        Assert.Equal("MainPlayScene", Scene);
        Assert.Equal("Level 3", Text("txtLevel"));
    }

    [Fact]
    public void SkinGridShowsFiftySkinsUnlocksAnAdsSkinAndEquipsIt()
    {
        // The grid holds prefabs numbered up to 50, with skin 1 selected, skin 2 locked and skin 3
        // unlocked by two ads: the first two clicks count ads, the third equips it.
        Wait(4.1f);
        Click("bt_home_skins");
        Wait(0.1f);
        Assert.NotNull(Find("NguiPifuPrefab_50"));
        Assert.Null(Find("NguiPifuPrefab_51"));
        Assert.Equal("moon sun", Label("NguiPifuPrefab_3/level_ball_name"));
        Assert.NotNull(Find("NguiPifuPrefab_1/select_pifu"));
        Assert.Equal("lock", TextureOf("NguiPifuPrefab_2/pifu_status_icon"));
        Assert.Equal("ads0/2", Label("NguiPifuPrefab_3/bottom_bt_label"));

        Click("NguiPifuPrefab_3/zhuangbei_texture");
        Assert.Equal("ads1/2", Label("NguiPifuPrefab_3/bottom_bt_label"));
        Click("NguiPifuPrefab_3/zhuangbei_texture");
        Assert.Equal("USE", Label("NguiPifuPrefab_3/bottom_bt_label"));
        Click("NguiPifuPrefab_3/zhuangbei_texture");
        Assert.Equal(3, BallBean.GetSkin());
        Assert.NotNull(Find("NguiPifuPrefab_3/select_pifu"));
        Assert.Null(Find("NguiPifuPrefab_1/select_pifu"));

        PlayLevel(2);
        TapAt(5);
        // Ball "0" uses the equipped skin's first sprite; as in the next fact, ball sprites are
        // named skin/<skin>-<ball number from 1>.
        Assert.Equal("skin/3-1", Find("0").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void PlayedLevelIsWonByWellTimedTaps()
    {
        // Level 2 has two drawable lines and two gray ball slots at the top.
        PlayLevel(2);
        Assert.Equal("Level 2", Text("txtLevel"));
        Assert.Equal(2, Count("onDrawableLine"));
        Assert.NotNull(Find("onDrawCurrentLine"));
        Assert.Equal(2, Count("panleBallNumber/TopGrayBall(Clone)"));

        // Taps 16 frames apart release both balls without a clash; afterwards both slot icons show
        // play_ball2, the timer panel opens and no start ball is left.
        TapAt(5, 21);
        Assert.Equal("skin/1-1", Find("0").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("skin/1-2", Find("1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("play/play_ball2", SpriteOf("TopGrayBall(Clone)"));
        Assert.Equal("play/play_ball2", Find("TopGrayBall(Clone)", 2).GetComponent<Image>().sprite.name);
        Assert.NotNull(Find("panelTimer"));
        Assert.Null(Find("startBallObject(Clone)"));

        // About three seconds of countdown later the level counts as won and MaxLevel moves to 3.
        Wait(3.3f);
        Assert.NotNull(Find("DialogSuccess"));
        Assert.True(Find("txtWin").GetComponent<Animator>().GetBool("isShow"));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxLevel"));
    }

    [Fact]
    public void BadlyTimedTapLosesAndTheBallsFallAway()
    {
        // Taps at frames 5 and 6 release the second ball one frame after the first, which loses at
        // once.
        PlayLevel(2);
        TapAt(5, 6);
        Wait(0.1f);
        Assert.NotNull(Find("DialogFail"));
        Assert.Equal("imagefail", Find("Imagefail").GetComponent<Animator>().playing);
        Assert.Equal(0, Find("failButton/restart").GetComponent<Image>().fadeAlpha);
        // On a loss the balls get a positive gravityScale; the restart button fades in after 2 s
        // and both balls are gone after one more second, with MaxLevel never written.
        Assert.True(Find("0").GetComponent<Rigidbody2D>().gravityScale > 0);

        Wait(2);
        Assert.Equal(1, Find("failButton/restart").GetComponent<Image>().fadeAlpha);
        Wait(1);
        Assert.Null(Find("0"));
        Assert.Null(Find("1"));
        Assert.Equal(0, PlayerPrefs.GetInt("MaxLevel", 0));
    }

    [Fact]
    public void AfterALevelTheButtonsOfferTheNextSkinThenGoOn()
    {
        // After a win, next opens Canvas_ShowSkinNext offering skin 3 at 0/2, with no shutdown
        // button yet.
        PlayLevel(2);
        TapAt(5, 21);
        Wait(3.3f);
        Click("DialogSuccess/next");
        Assert.Equal("skin/3-1", SpriteOf("Canvas_ShowSkinNext/next_ball1"));
        Assert.Equal("0/2 GET", Text("Button_Ads_Bt/text_new_use"));
        Assert.Null(Find("Canvas_ShowSkinNext/shutdown_bt"));
        // Two ad clicks reach 2/2 and switch the button to its use sprite; the third click equips
        // skin 3 and loads level 3.
        Click("Button_Ads_Bt");
        Assert.Equal("1/2 GET", Text("Button_Ads_Bt/text_new_use"));
        Click("Button_Ads_Bt");
        Assert.Equal("2/2 GET", Text("Button_Ads_Bt/text_new_use"));
        Assert.Equal("pop_new_skin_use", SpriteOf("Button_Ads_Bt"));
        Click("Button_Ads_Bt");
        Assert.Equal(3, BallBean.GetSkin());
        Wait(0.1f);
        Assert.Equal("Level 3", Text("txtLevel"));

        // A loss in level 3 followed by restart shows the offer again at 2/3, and its shutdown
        // button appears only after the 2.1 s wait.
        TapAt(5, 6);
        Wait(2.5f);
        Click("failButton/restart");
        Assert.Equal("2/3 GET", Text("Button_Ads_Bt/text_new_use"));
        Wait(2.1f);
        Click("Canvas_ShowSkinNext/shutdown_bt");
        Assert.Null(Find("DialogFail"));
        // Level 3 has three balls, so it takes three taps, each 16 frames apart.
        TapAt(5, 21, 37);
        Assert.Equal("skin/3-1", Find("0").GetComponent<SpriteRenderer>().sprite.name);
        Wait(3.3f);
        Assert.True(Main.IsGameSuccess());

        // DialogSuccess/level goes back to the grid, and from there the fail dialog's home button
        // reaches WelcomeScene.
        Click("DialogSuccess/level");
        Wait(0.1f);
        Assert.Equal("LevelScrollViewScene", Scene);
        Click("NguiLevelUnLock(Clone)", 3);
        Wait(0.1f);
        TapAt(5, 6);
        Wait(0.1f);
        Click("failButton/home");
        Wait(0.1f);
        Assert.Equal("WelcomeScene", Scene);
    }

    [Fact]
    public void PauseStopsTheBallsAndTheCountdownUntilResume()
    {
        // While paused, 5 s pass with ball "0" frozen in place and the countdown held at 3; after
        // resume the usual 3.3 s still end in a win.
        PlayLevel(2);
        TapAt(5, 21);
        Click("pause");
        Vector3 at = Find("0").transform.position;
        Wait(5);
        Assert.Equal(at, Find("0").transform.position);
        Assert.Equal("3", Text("txtTimer"));
        Assert.False(Main.IsGameSuccess());
        Click("resume");
        Wait(3.3f);
        Assert.True(Main.IsGameSuccess());

        // A tap made while paused releases no second ball.
        PlayLevel(2);
        TapAt(5);
        Click("pause");
        World.Tap();
        Assert.Null(Find("1"));
    }

    [Fact]
    public void TutorialWalksLevelOneOnceThroughItsFivePanels()
    {
        // Passing true leaves IsGuiding unset, so level 1 starts its tutorial; a tap during the
        // first panel releases nothing.
        PlayLevel(1, true);
        Assert.NotNull(Find("guidepanel1"));
        World.Tap();
        Assert.Null(Find("0"));
        Click("guidepanel1");
        Assert.NotNull(Find("guidepanel2"));
        Click("guidepanel2");
        Assert.NotNull(Find("0"));
        // 0.7 s after the first ball, panel 3 appears with the game paused; clicking it releases
        // ball "1" and shows panel 4.
        Wait(0.7f);
        Assert.NotNull(Find("guidepanel3"));
        Assert.True(Main.IsGamePause());
        Click("guidepanel3");
        Wait(0.1f);
        Assert.NotNull(Find("1"));
        Assert.NotNull(Find("guidepanel4"));
        Click("guidepanel4");
        Assert.Null(Find("guidepanel4"));
        Wait(3.3f);
        Assert.True(Main.IsGameSuccess());
        // Closing the last panel stores IsGuiding as 1, so loading level 1 again with the tutorial
        // asked for shows no guide panel.
        Click("guidepanel5");
        Assert.Equal(1, PlayerPrefs.GetInt("IsGuiding"));

        PlayLevel(1, true);
        Assert.Null(Find("GuidePanel"));
    }

    [Fact]
    public void VideoAdPlaysAfterMoreThanThreeGameEndsAndTheCountStartsAgain()
    {
        // Five lost games in a row: GetAdCount is 0 after the first three and 1 after the fourth
        // and fifth, and only one ad-success line is printed, so the fifth end plays no ad.
        for (int game = 1; game <= 5; game++)
        {
            PlayLevel(2);
            TapAt(5, 6);
            Wait(1.5f);
            Assert.Equal(game < 4 ? 0 : 1, JalvabexAdScript.GetAdCount());
        }
        Assert.True(Reported("OnEvent ADS_POINT_ads_key_1001"));
        Assert.Single(Log.ToString().Split('\n'), line => line.StartsWith("广告播放成功"));

        // The two direct ad calls add only one more success line between them, bringing the total
        // to two.
        Main.showAd();
        Find("ADController").GetComponent<JalvabexAdScript>().ShowAd();
        Assert.Equal(2, Log.ToString().Split('\n').Count(line => line.StartsWith("广告播放成功")));
    }

    [Fact]
    public void NewSkinPopupsShowForALevelRecordAndAnAdTotal()
    {
        // Beating level 5 with MaxLevel at 5 opens a popup for skin 2 under Canvas_NewSkin;
        // Button_Left closes it and skin 1 stays equipped.
        PlayerPrefs.SetInt("MaxLevel", 5);
        PlayLevel(5);
        TapAt(5, 21, 37);
        Wait(3.3f);
        GameObject levelSkin = Popup(2);
        Assert.Equal("Canvas_NewSkin", levelSkin.transform.parent.name);
        ClickChild(levelSkin, "Button_Left");
        Assert.Null(Popup(2));
        Assert.Equal(1, BallBean.GetSkin());

        // With ADCount preset to 2, one ad click on the next-skin button opens the popup for skin
        // 4.
        PlayerPrefs.SetInt("ADCount", 2);
        Click("DialogSuccess/next");
        Click("Button_Ads_Bt");
        ClickChild(Popup(4), "Button_Right");
        Assert.Equal(4, BallBean.GetSkin());

        int used = 0;
        // The dialog is built directly with item 6 of the data array, the item whose popup shows
        // skin 7; with "7" at 5, its ad callback opens that popup, and Button_Right there calls
        // onCancel exactly once.
        MessageBoxUISkin hot = new MessageBoxUISkin(new DialogPifuPop { onCancel = () => used++ }, Resources.Load<Data.ItemManager>("DataAssets/Item").dataArray[6]);
        PlayerPrefs.SetInt("7", 5);
        hot.ADCallBack();
        ClickChild(Popup(7), "Button_Right");
        Assert.Equal(1, used);
    }

    [Fact]
    public void SoundFollowsThePlaySceneAndIsClearedOnLeaving()
    {
        // Loading the play scene creates one looping source for the background music.
        PlayLevel(2);
        AudioSource[] sources = AudioManager.Instance.GetComponentsInChildren<AudioSource>();
        Assert.Equal("Audios/bg_music", Assert.Single(sources).clip.name);
        Assert.True(sources[0].isPlaying && sources[0].loop);

        // Releasing a ball plays push_ball_music once; on winning, the background music stops
        // while the success and countdown sounds play.
        TapAt(5, 21);
        Assert.Single(Playing(), s => s.clip.name == "Audios/push_ball_music");
        Wait(3.3f);
        Assert.DoesNotContain(Playing(), s => s.clip.name == "Audios/bg_music");
        Assert.Contains(Playing(), s => s.clip.name == "Audios/succeed_music");
        Assert.Contains(Playing(), s => s.clip.name == "Audios/count_down_music");

        // Going home removes every AudioManager source.
        Click("DialogSuccess/home");
        Assert.Empty(AudioManager.Instance.GetComponentsInChildren<AudioSource>());

        // A non-looping clip whose timeSamples is set to its sample count of 100 counts as
        // finished, so one frame removes its source; playing the clip again creates a new playing
        // source.
        AudioClip tick = new AudioClip { name = "tick", samples = 100 };
        AudioManager.Instance.PlayMusic("tick", tick, false);
        Assert.Single(AudioManager.Instance.GetComponentsInChildren<AudioSource>()).timeSamples = 100;
        Frames(1);
        Assert.Empty(AudioManager.Instance.GetComponentsInChildren<AudioSource>());
        AudioManager.Instance.PlayMusic("tick", tick, false);
        Assert.True(Assert.Single(AudioManager.Instance.GetComponentsInChildren<AudioSource>()).isPlaying);
    }
    /// <summary>
    /// Yields only the AudioManager sources that are playing at the moment of each check.
    /// </summary>
    static IEnumerable<AudioSource> Playing()
    {
        return AudioManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying);
    }

    [Fact]
    public void SmoothCurvePassesFromTheFirstToTheLastPoint()
    {
        // Three points with a smoothness of 2 give 6 points, the first and last being the input
        // ends.
        List<Vector3> points = new List<Vector3> { new Vector3(0, 0), new Vector3(1, 2), new Vector3(2, 0) };
        List<Vector3> curve = Curver.MakeSmoothCurve(points, 2);
        Assert.Equal(6, curve.Count);
        Assert.Equal(new Vector3(0, 0), curve[0]);
        Assert.Equal(new Vector3(2, 0), curve[5]);
        // The expected point fits a quadratic Bézier through the three points at t = 2/5: x =
        // 2·0.6·0.4·1 + 0.4²·2 = 0.8 and y = 2·0.6·0.4·2 = 0.96.
        Assert.Equal(0.8f, curve[2].x, 4);
        Assert.Equal(0.96f, curve[2].y, 4);
        // The input list keeps its middle point after the call.
        Assert.Equal(new Vector3(1, 2), points[1]);
    }

    [Fact]
    public void LinePathDrawsAClosedSquareOnItsOwnOrAnExistingRenderer()
    {
        // One LinePath starts with no LineRenderer and one shares its object with an existing
        // renderer; after a frame each has exactly one renderer holding a closed square of 5
        // points from (-3,-3) to (3,3).
        GameObject fresh = new GameObject("fresh");
        fresh.AddComponent<LinePath>();
        GameObject existing = new GameObject("existing");
        existing.AddComponent<LineRenderer>();
        existing.AddComponent<LinePath>();
        Frames(1);
        foreach (GameObject go in new[] { fresh, existing })
        {
            LineRenderer line = Assert.Single(go.GetComponentsInChildren<LineRenderer>());
            Assert.Equal(5, line.positionCount);
            Assert.Equal(new Vector3(-3, -3), line.GetPosition(0));
            Assert.Equal(new Vector3(3, 3), line.GetPosition(2));
            Assert.Equal(line.GetPosition(0), line.GetPosition(4));
            Assert.Equal(0.01f, line.startWidth);
        }

        // Two OnPostRender messages leave the fresh object with two renderers, the second of which
        // has (0,5) as its second point.
        fresh.SendMessage("OnPostRender");
        fresh.SendMessage("OnPostRender");
        LineRenderer[] lines = fresh.GetComponentsInChildren<LineRenderer>();
        Assert.Equal(2, lines.Length);
        Assert.Equal(5, lines[0].positionCount);
        Assert.Equal(new Vector3(0, 5), lines[1].GetPosition(1));
    }

    /// <summary>
    /// Keeps the array handed to FillData so the fact can read it back.
    /// </summary>
    class NumberCell : ListViewCell
    {
        public object[] filled;
        public override void FillData(object[] data) { filled = data; }
    }
    /// <summary>
    /// Reports ten items to the list.
    /// </summary>
    class NumberAdapter : ListViewAdapter
    {
        public override int GetCount() { return 10; }
    }

    [Fact]
    public void ListCellsAreFilledWithTheirIndexAndShowByTheirRules()
    {
        GameObject go = new GameObject("list");
        NumberCell cell = go.AddComponent<NumberCell>();
        // FillItemData hands the cell its index wrapped in a one-element array.
        go.AddComponent<NumberAdapter>().FillItemData(cell, 4);
        Assert.Equal(new object[] { 4 }, cell.filled);

        // IsShowing needs both a linked cell and that cell's IsUsing flag; CanShow is true when
        // either constructor flag is true.
        CellInfo info = new CellInfo(4, Vector3.zero);
        Assert.False(info.IsShowing());
        info.linkedListviewCell = cell;
        Assert.False(info.IsShowing());
        cell.IsUsing = true;
        Assert.True(info.IsShowing());

        Assert.True(new CellInfo(true, false).CanShow());
        Assert.True(new CellInfo(false, true).CanShow());
        Assert.False(new CellInfo(false, false).CanShow());
    }

    [Fact]
    public void ListDataGetsRandomEightCharacterNames()
    {
        // Each new instance draws its own name: eight letters or digits, different from one
        // instance to the next.
        string first = new SuperScrollListExample3Data().name, second = new SuperScrollListExample3Data().name;
        Assert.Matches("^[A-Za-z0-9]{8}$", first);
        Assert.Matches("^[A-Za-z0-9]{8}$", second);
        Assert.NotEqual(first, second);
    }

    [Fact]
    public void TestLaysBallItemsOutInTheTable()
    {
        // The ball object is registered with World.Asset, then Test sits on a table under a scroll
        // view, and one frame of its set-up adds three items.
        GameObject item = World.Asset(new GameObject("ball"));
        GameObject scroll = new GameObject("scroll");
        scroll.AddComponent<UIScrollView>();
        GameObject table = new GameObject("table");
        table.transform.SetParent(scroll.transform);
        table.AddComponent<UITable>();
        Test test = table.AddComponent<Test>();
        test.gamBallItem = item;
        test.initVactor = new Vector3(0, 1, 5);
        Frames(1);

        Assert.True(table.GetComponent<UITable>().repositionNow);
        Assert.Same(scroll.GetComponent<UIScrollView>(), test.scrollView);
        Assert.Equal(3, table.transform.childCount);
        // The first item keeps initVactor with z 5; the next two sit 2 and 4 units along x at z 0,
        // and all are on layer 8.
        Assert.Equal(new Vector3(0, 1, 5), table.transform.GetChild(0).position);
        Assert.Equal(new Vector3(2, 1, 0), table.transform.GetChild(1).position);
        Assert.Equal(new Vector3(4, 1, 0), table.transform.GetChild(2).position);
        Assert.Equal(8, table.transform.GetChild(2).gameObject.layer);
    }

    [Fact]
    public void SmallComponentsDoTheirOneThing()
    {
        // PauseClick.Click sets the icon sprite, and a click on the button object sets the sprite
        // of bg_third.
        PlayLevel(2);
        GameObject pauseButton = new GameObject("pause_click");
        Image icon = new GameObject("icon").AddComponent<Image>();
        icon.transform.SetParent(pauseButton.transform);
        Image third = new GameObject("bg_third").AddComponent<Image>();
        third.transform.SetParent(pauseButton.transform);
        PauseClick pause = pauseButton.AddComponent<PauseClick>();
        pause.Click();
        Assert.Equal("ball_show_bg", icon.sprite.name);
        World.Click(pauseButton);
        Assert.Equal("ball_show_bg", third.sprite.name);
        // After a losing tap pair, showTime leaves no fail dialog and the game not over.
        TapAt(5, 6);
        Wait(0.1f);
        pause.showTime();
        Assert.Null(Find("DialogFail"));
        Assert.False(Main.IsGameOver());

        // setComplete sets the Animator speed to 0.
        Animator animator = new GameObject("ani", typeof(Animator), typeof(AniController)).GetComponent<Animator>();
        animator.GetComponent<AniController>().setComplete("any");
        Assert.Equal(0, animator.speed);

        // Adding ControllAdHidden brings a JalvabexAdScript onto the same object.
        GameObject adView = new GameObject("ad_view", typeof(ControllAdHidden));
        Assert.NotNull(adView.GetComponent<JalvabexAdScript>());
        Object.Destroy(adView);

        // After one frame SelectAllLevelControl tints its image red and sets bg_sun_1 as the
        // override sprite.
        Image tinted = new GameObject("tinted", typeof(Image)).GetComponent<Image>();
        new GameObject("select", typeof(SelectAllLevelControl)).GetComponent<SelectAllLevelControl>().image = tinted;
        Frames(1);
        Assert.Equal(Color.red, tinted.color);
        Assert.Equal("bg_sun_1", tinted.overrideSprite.name);
    }
}
