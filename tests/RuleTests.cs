/*
 * Exercises the game's rules through the GameTest helpers. Each test seeds PlayerPrefs or starts a
 * level with PlayLevel, drives input with Click and TapAt, and advances time with Wait or Frames.
 * It then checks scene objects, labels, prefs and reported events. Prefs are set before the action
 * that reads them, so the order of setup and calls in each test matters.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SkinCellsFollowTheUnlockRuleOfTheirType()
    {
        // A pref keyed by a skin number holds that skin's ad progress, and ADCount holds the
        // total. The labels below are expected to reflect them: key 7 at 2 shows ads2/5, and
        // ADCount 5 shows ads5/8 on skin 11.
        PlayerPrefs.SetInt("MaxLevel", 10);
        PlayerPrefs.SetInt("ADCount", 5);
        PlayerPrefs.SetInt("13", 4);
        PlayerPrefs.SetInt("7", 2);
        BallBean.SaveSkin(9);
        Click("btnPlay");
        Wait(0.1f);
        Click("all_level_self");
        Wait(0.1f);
        // With MaxLevel at 10, no level-unlock entry is expected in the level list.
        Assert.Equal(0, Count("NguiLevelUnLock(Clone)"));

        Assert.Equal("USE", Label("NguiPifuPrefab_5/bottom_bt_label"));
        Assert.Equal("lock", TextureOf("NguiPifuPrefab_12/pifu_status_icon"));
        Assert.Equal("USE", Label("NguiPifuPrefab_8/bottom_bt_label"));
        Assert.Equal("ads5/8", Label("NguiPifuPrefab_11/bottom_bt_label"));
        Assert.Equal("lock", TextureOf("NguiPifuPrefab_11/pifu_status_icon"));
        Assert.Equal("USE", Label("NguiPifuPrefab_13/bottom_bt_label"));
        Assert.Equal("ads2/5", Label("NguiPifuPrefab_7/bottom_bt_label"));
        Assert.Equal("video", TextureOf("NguiPifuPrefab_7/pifu_status_icon"));
        // Skin 9 was saved as current, so it shows the selection mark in place of a button label,
        // and skin 1 shows no mark.
        Assert.NotNull(Find("NguiPifuPrefab_9/select_pifu"));
        Assert.Null(Find("NguiPifuPrefab_9/bottom_bt_label"));
        Assert.Null(Find("NguiPifuPrefab_1/select_pifu"));

        // Clicking locked skin 12 leaves the saved skin at 9. Clicking usable skin 5 switches to
        // it and gives skin 9 its button label back.
        Click("NguiPifuPrefab_12/zhuangbei_texture");
        Assert.Equal(9, BallBean.GetSkin());
        Click("NguiPifuPrefab_5/zhuangbei_texture");
        Assert.Equal(5, BallBean.GetSkin());
        Assert.NotNull(Find("NguiPifuPrefab_9/bottom_bt_label"));
    }

    [Fact]
    public void NewSkinPopupFollowsTheRuleOfEachType()
    {
        PlayLevel(2);
        GameUtils utils = GameUtils.Instance();
        // Each type is expected to pop up only at an exact value. MaxLevel 11 gives skin 5 but 12
        // adds nothing. Key 3 at 2 gives skin 3 only when 3 is passed, and at 3 adds nothing.
        // ADCount 8 gives skin 11 where 9 does not. Key 7 gives skin 7 at 5 but not at 4 or 6.
        PlayerPrefs.SetInt("MaxLevel", 11);
        utils.showGetNewPopWindow(GameUtils.TYPE_CROSS_NEW_LEVEL, 0);
        Assert.NotNull(Popup(5));
        PlayerPrefs.SetInt("MaxLevel", 12);
        utils.showGetNewPopWindow(GameUtils.TYPE_CROSS_NEW_LEVEL, 0);
        Assert.Equal(1, Count("ads_pop_new_skin(Clone)"));

        PlayerPrefs.SetInt("3", 2);
        utils.showGetNewPopWindow(GameUtils.TYPE_SEE_ADS, 4);
        Assert.Null(Popup(3));
        utils.showGetNewPopWindow(GameUtils.TYPE_SEE_ADS, 3);
        Assert.NotNull(Popup(3));
        PlayerPrefs.SetInt("3", 3);
        utils.showGetNewPopWindow(GameUtils.TYPE_SEE_ADS, 3);
        Assert.Equal(2, Count("ads_pop_new_skin(Clone)"));

        PlayerPrefs.SetInt("ADCount", 9);
        utils.showGetNewPopWindow(GameUtils.TYPE_COUNT_ADS, 0);
        Assert.Equal(2, Count("ads_pop_new_skin(Clone)"));
        PlayerPrefs.SetInt("ADCount", 8);
        utils.showGetNewPopWindow(GameUtils.TYPE_COUNT_ADS, 0);
        Assert.NotNull(Popup(11));

        PlayerPrefs.SetInt("7", 4);
        utils.showGetNewPopWindow(GameUtils.TYPE_SKIN_HOT, 0);
        Assert.Null(Popup(7));
        PlayerPrefs.SetInt("7", 5);
        utils.showGetNewPopWindow(GameUtils.TYPE_SKIN_HOT, 0);
        Assert.NotNull(Popup(7));
        PlayerPrefs.SetInt("7", 6);
        utils.showGetNewPopWindow(GameUtils.TYPE_SKIN_HOT, 0);
        Assert.Equal(4, Count("ads_pop_new_skin(Clone)"));
        // Four popups in all (skins 5, 3, 11 and 7), and COUNT_NEW_SKIN is expected to equal that
        // count.
        Assert.Equal(4, PlayerPrefs.GetInt("COUNT_NEW_SKIN"));
        Assert.True(Reported("OnEvent 解锁皮肤5"));
    }

    [Fact]
    public void NextSkinOfferIsTheAdsSkinFewestAdsAway()
    {
        PlayLevel(2);
        // With fresh progress the nearest ads skin is 3. Once key 3 reaches 2 and ADCount 2, skin
        // 4 is expected, and PopManager and JalvabexAdScript must agree on it.
        Assert.Equal(3, PopManager.instance.getBehandSkin());
        PlayerPrefs.SetInt("3", 2);
        PlayerPrefs.SetInt("ADCount", 2);
        Assert.Equal(4, PopManager.instance.getBehandSkin());
        Assert.Equal(4, JalvabexAdScript.GetNextShowSkin());

        // Setting every skin key from 1 to 50 to 100 and ADCount to 1000 leaves no skin to offer,
        // so -1 is expected. Restarting after a failure must then skip the next-skin canvas and go
        // straight to a new start ball.
        PlayerPrefs.SetInt("ADCount", 1000);
        for (int skin = 1; skin <= 50; skin++) PlayerPrefs.SetInt(skin.ToString(), 100);
        Assert.Equal(-1, PopManager.instance.getBehandSkin());
        TapAt(5, 6);
        Wait(0.1f);
        Click("failButton/restart");
        Assert.Null(Find("Canvas_ShowSkinNext"));
        Assert.Null(Find("DialogFail"));
        Assert.NotNull(Find("startBallObject(Clone)"));
    }

    [Fact]
    public void BallDirectionCoversEveryQuadrantAndAxis()
    {
        PlayLevel(2);
        // Each row holds dx, dy and the expected angle in degrees, matching atan2(dy, dx). For
        // example, (-1, -1) gives -135, and (-1, 0) gives 180 rather than -180.
        float[,] cases = { { 1, 1, 45 }, { -1, 1, 135 }, { -1, -1, -135 }, { 1, -1, -45 }, { 0, 1, 90 }, { 0, -1, -90 }, { 1, 0, 0 }, { -1, 0, 180 } };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            BallBean ball = new BallBean();
            ball.addPosition(new Vector3(0, 0));
            ball.addPosition(new Vector3(cases[i, 0], cases[i, 1]));
            Assert.Equal(cases[i, 2], ball.getRotation(), 3);
        }
    }

    [Fact]
    public void CollisionFailsTheLevelUntilItIsWonAndNotAfter()
    {
        // A collision forced one second after the taps ends the game, and the win check three
        // seconds later must stay false.
        PlayLevel(2);
        TapAt(5, 21);
        Wait(1);
        Find("1").transform.position = Find("0").transform.position;
        Frames(2);
        Assert.True(Main.IsGameOver());
        Wait(3);
        Assert.False(Main.IsGameSuccess());

        // The same collision after the 3.3-second win must neither fail the level nor open
        // DialogFail.
        PlayLevel(2);
        TapAt(5, 21);
        Wait(3.3f);
        Find("1").transform.position = Find("0").transform.position;
        Frames(2);
        Assert.False(Main.IsGameOver());
        Assert.Null(Find("DialogFail"));
    }

    [Fact]
    public void CountdownShowsTwoOneZeroAndWinsJustAfterThreeSeconds()
    {
        PlayLevel(2);
        TapAt(5, 21);
        // The timer reads 3 right after the taps and drops by one each second. At 0 the level is
        // not yet won, and 0.1 s later it is.
        Assert.Equal("3", Text("txtTimer"));
        Wait(1);
        Assert.Equal("2", Text("txtTimer"));
        Wait(1);
        Assert.Equal("1", Text("txtTimer"));
        Wait(1);
        Assert.Equal("0", Text("txtTimer"));
        Assert.False(Main.IsGameSuccess());
        Wait(0.1f);
        Assert.True(Main.IsGameSuccess());
    }

    [Fact]
    public void LevelRecordIsStoredOnlyWhenHigher()
    {
        // Winning level 2 with MaxLevel 10 keeps the record at 10 and reports no first-cross
        // event. Winning level 4 with MaxLevel 4 raises it to 5 and reports both events for 5.
        PlayerPrefs.SetInt("MaxLevel", 10);
        PlayLevel(2);
        TapAt(5, 21);
        Wait(3.3f);
        Assert.Equal(10, PlayerPrefs.GetInt("MaxLevel"));
        Assert.False(Reported("OnEvent FIRST_CROSS_LEVEL"));

        PlayerPrefs.SetInt("MaxLevel", 4);
        PlayLevel(4);
        TapAt(5, 21);
        Wait(3.3f);
        Assert.Equal(5, PlayerPrefs.GetInt("MaxLevel"));
        Assert.True(Reported("OnEvent FIRST_CROSS_LEVEL5"));
        Assert.True(Reported("OnEvent USER_ADS_COUNT_5"));
    }

    [Theory]
    [InlineData(2, new[] { 5, 21 })]
    [InlineData(4, new[] { 5, 21 })]
    [InlineData(28, new[] { 5, 21 })]
    [InlineData(72, new[] { 45, 61, 77, 93, 109 })]
    [InlineData(73, new[] { 5, 21 })]
    public void LevelShowsItsTracksIsWonByTimedTapsAndLostByABadOne(int level, int[] taps)
    {
        PlayLevel(level);
        Assert.Equal("Level " + level, Text("txtLevel"));
        // At least one scene object must carry a LineRenderer with points, so the tracks are
        // drawn.
        Assert.Contains(StubEngine.World.SceneObjects(true), go => go.GetComponent<LineRenderer>() != null && go.GetComponent<LineRenderer>().positionCount > 0);
        TapAt(taps);
        Wait(3.3f);
        Assert.True(Main.IsGameSuccess());

        // Replaying the level with a second tap one unit after the first is expected to lose at
        // once.
        PlayLevel(level);
        TapAt(taps[0], taps[0] + 1);
        Wait(0.1f);
        Assert.True(Main.IsGameOver());
    }

    [Fact]
    public void StartProgramPlaysTheReadmeSession()
    {
        // session.txt replaces standard input so that Program.Main reads the scripted commands,
        // and the log is then checked for both level results and the last skin.
        Console.SetIn(new StringReader(File.ReadAllText("session.txt")));
        Program.Main();
        string output = Log.ToString();
        Assert.Contains("OnCompleted 通关成功1", output);
        Assert.Contains("OnFailed 通关失败2", output);
        Assert.Contains("OnCompleted 通关成功2", output);
        Assert.Contains("NguiPifuPrefab_50", output);
        Assert.DoesNotContain("no active object", output);
    }
}
