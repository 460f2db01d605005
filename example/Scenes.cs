// Stands in for the game's Unity scenes and prefabs, which are engine assets and not written as
// files: on SceneManager.sceneLoaded it builds the named scene with the objects, components, public
// fields and button wiring that the scripts look up, and it registers the
// prefabs that the scripts load from Resources. The start program and the tests both use it.
using System;
using System.Collections.Generic;
using StubEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    /// <summary>World radius of a ball's collider.</summary>
    public const float BallRadius = 0.25f;
    /// <summary>
    /// Guards the one-time setup in Start: prefabs are registered and the sceneLoaded handler is
    /// added only on the first run, since a second handler would build every scene twice.
    /// </summary>
    static bool installed;
    /// <summary>
    /// Prefab assets made once in RegisterPrefabs and handed to MainPlay each time MainPlayScene is
    /// built.
    /// </summary>
    static GameObject lineObject, ballObject, startBallObject, topGrayBall;

    /// <summary>A new run of the game: an empty world, then WelcomeScene after one frame.</summary>
    public static void Start()
    {
        // World.Reset runs on every call, before the one-time setup is checked.
        World.Reset();
        if (!installed)
        {
            installed = true;
            // Only the prefab objects are made while World.Loading is set; it is cleared before
            // any scene loads.
            World.Loading = true;
            RegisterPrefabs();
            World.Loading = false;
            // Any scene name other than the three in Build makes this handler throw
            // ArgumentException.
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        }
        SceneManager.LoadScene("WelcomeScene");
        // Stepping once here lets the first command already see WelcomeScene's objects.
        World.Step();
    }

    /// <summary>
    /// Every object gets a RectTransform; a child is parented with worldPositionStays false so its
    /// local values stay as made, and a null parent leaves it at the root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }
    /// <summary>
    /// The Button is added after the other components, and its listener must be a method of a
    /// component made earlier, as each Build method arranges.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }
    /// <summary>
    /// Returns its argument so a deactivation can wrap an Obj or Btn call inline.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each prefab is a root passed through World.Asset, filled with named children, then
    /// registered under the LevelReloadPrefab path that scripts give Resources.Load.
    /// </summary>
    static void RegisterPrefabs()
    {
        // Both level cells share one child layout: level_bg, icon_right_ok and level_text_gui.
        foreach (string name in new[] { "NguiLevelUnLock", "NguiLevelLock" })
        {
            GameObject cell = World.Asset(Obj(name, null));
            Obj("level_bg", cell, typeof(UI2DSprite));
            Obj("icon_right_ok", cell, typeof(UITexture));
            Obj("level_text_gui", cell, typeof(UILabel));
            World.RegisterPrefab("LevelReloadPrefab/" + name, cell);
        }
        GameObject city = World.Asset(Obj("CityGuiItem", null));
        Obj("city_lable_text", city, typeof(UILabel));
        World.RegisterPrefab("LevelReloadPrefab/CityGuiItem", city);

        GameObject skin = World.Asset(Obj("NguiPiFuPrefab", null));
        foreach (string label in new[] { "level_text_gui", "level_ball_name", "bottom_bt_label" }) Obj(label, skin, typeof(UILabel));
        foreach (string texture in new[] { "Texture_Ball1", "Texture_Ball2", "pifu_status_icon", "zhuangbei_texture" }) Obj(texture, skin, typeof(UITexture));
        Obj("select_pifu", skin, typeof(UITexture));
        World.RegisterPrefab("LevelReloadPrefab/NguiPiFuPrefab", skin);

        // MessageBoxUISkin's popup; MessageBoxUI's hot-skin dialog is built the same way.
        foreach (string name in new[] { "ads_pop_new_skin", "ads_pop_hot_skin" })
        {
            GameObject pop = World.Asset(Obj(name, null, typeof(Image)));
            // The inner call makes the button and the outer puts the label under it, giving the
            // Button_Left/text_ok path that MessageBoxUI looks up.
            Obj("text_ok", Obj("Button_Left", pop, typeof(Button), typeof(Image)), typeof(Text));
            Obj("text_use_pifu", Obj("Button_Right", pop, typeof(Button), typeof(Image)), typeof(Text));
            Obj("ball_hot1", pop, typeof(Image));
            Obj("ball_hot2", pop, typeof(Image));
            World.RegisterPrefab("LevelReloadPrefab/" + name, pop);
        }

        // These four are not registered under a Resources path; BuildMainPlay hands them to
        // MainPlay through the static fields.
        lineObject = World.Asset(Obj("LineObject", null, typeof(LineRenderer)));
        ballObject = World.Asset(Obj("RactBallObject", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FlowRact)));
        // Zero gravity scale keeps gravity off the ball's body, and the collider radius is
        // BallRadius, 0.25 world units.
        ballObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        ballObject.GetComponent<CircleCollider2D>().radius = BallRadius;
        startBallObject = World.Asset(Obj("startBallObject", null, typeof(SpriteRenderer)));
        topGrayBall = World.Asset(Obj("TopGrayBall", null, typeof(Image)));
    }

    static void Build(string scene)
    {
        switch (scene)
        {
            case "WelcomeScene": BuildWelcome(); break;
            case "LevelScrollViewScene": BuildLevelScrollView(); break;
            case "MainPlayScene": BuildMainPlay(); break;
            default: throw new ArgumentException("no such scene: " + scene);
        }
    }

    /// <summary>
    /// Each component is made before the buttons that call it, so PlayClick exists before btnPlay
    /// is wired to its OnSelectLevel.
    /// </summary>
    static void BuildWelcome()
    {
        GameObject canvas = Obj("Canvas", null, typeof(Canvas));
        Obj("ShowDialogScript", null, typeof(ShowDialogScript));
        Welcom welcom = Obj("Welcom", null, typeof(Welcom)).GetComponent<Welcom>();
        HomeCubeItem home = Obj("HomeCubeItem", null, typeof(HomeCubeItem)).GetComponent<HomeCubeItem>();
        Obj("VideoPlayer", null, typeof(VideoPlayer));

        PlayClick playClick = Obj("PlayClick", null, typeof(PlayClick)).GetComponent<PlayClick>();
        welcom.btnPlay = Btn("btnPlay", canvas, playClick.OnSelectLevel);
        Obj("play_image", welcom.btnPlay, typeof(Image));
        welcom.imgLogo = Obj("imgLogo", canvas, typeof(Image));
        // The inner Btn makes bt_hot_pifu wired to showAdsDialog; the outer call gives it a
        // pifu_image child.
        Obj("pifu_image", Btn("bt_hot_pifu", canvas, home.showAdsDialog, typeof(Image)), typeof(Image));
        Btn("bt_home_skins", canvas, home.clickSkins, typeof(Image));
        Btn("bt_home_noads", canvas, home.clickNOADS, typeof(Image));
        // The music button has a Button component but no listener.
        Obj("bt_home_music", canvas, typeof(Image), typeof(Button));
    }

    static void BuildLevelScrollView()
    {
        Obj("Canvas", null, typeof(Canvas));
        GameObject scrollView = Obj("Scroll View", null, typeof(UIPanel));
        // The grid manager is set to 3 columns, 3 rows and 8 cities with the Scroll View as
        // parent; its two prefabs come from paths RegisterPrefabs registered.
        NguiGameManager2 levels = Obj("all_level_left", null, typeof(UITexture), typeof(NguiGameManager2)).GetComponent<NguiGameManager2>();
        levels.xColumns = 3;
        levels.yRow = 3;
        levels.cityCount = 8;
        levels.parentTransForm = scrollView.transform;
        // Resources.Load returns an Object, so each result is cast to GameObject.
        levels.cityTitlePrefab = (GameObject)Resources.Load("LevelReloadPrefab/CityGuiItem");
        levels.gridPrefab = (GameObject)Resources.Load("LevelReloadPrefab/NguiLevelUnLock");
        Obj("all_level_self", null, typeof(UITexture));
        Obj("back_home", null, typeof(UITexture));
        Obj("back_home_right_level", null, typeof(UITexture));
        Obj("libao_level_notify", null, typeof(UILabel));
        Obj("number_label", null, typeof(UILabel));
        Obj("load_yellow_bg", null, typeof(UITexture));
        Obj("LeveBtManager", null, typeof(LeveBtManager));
    }

    static void BuildMainPlay()
    {
        GameObject camera = Obj("Main Camera", null, typeof(Camera));
        // The MainCamera tag lets tag lookups find this camera, placed 10 units behind the z=0
        // plane.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Obj("ADController", null, typeof(JalvabexAdScript));
        GameObject canvas = Obj("Canvas", null, typeof(Canvas));
        Obj("Canvas_NewSkin", null, typeof(Canvas));
        Obj("Image_play_bg_success", canvas, typeof(Image));

        GameObject nextSkin = Obj("Canvas_ShowSkinNext", null, typeof(Canvas));
        Obj("next_ball1", nextSkin, typeof(Image));
        Obj("next_ball2", nextSkin, typeof(Image));
        Obj("shutdown_bt", nextSkin, typeof(Button), typeof(Image));
        GameObject adsButton = Obj("Button_Ads_Bt", nextSkin, typeof(Button), typeof(Image));
        Obj("text_new_use", adsButton, typeof(Text));
        Obj("Image_bg", adsButton, typeof(Image));
        Obj("GameObjectManagerPop", null, typeof(PopManager));

        // MainPlay and PlayClick share one object, and the dialog buttons below call this
        // PlayClick's methods.
        GameObject mainObject = Obj("MainPlay", null, typeof(MainPlay), typeof(PlayClick));
        MainPlay main = mainObject.GetComponent<MainPlay>();
        PlayClick click = mainObject.GetComponent<PlayClick>();
        main.popNextSkin = nextSkin;
        main.LineObject = lineObject;
        main.RactBallObject = ballObject;
        main.startBallObject = startBallObject;
        main.TopGrayBall = topGrayBall;
        main.txtLevel = Obj("txtLevel", canvas, typeof(Text)).GetComponent<Text>();
        main.panleBallNumber = Obj("panleBallNumber", canvas);
        main.panelTimer = Obj("panelTimer", canvas);
        main.txtTimer = Obj("txtTimer", main.panelTimer, typeof(Text)).GetComponent<Text>();
        Btn("pause", canvas, main.OnPauseGame, typeof(Image));
        Btn("resume", canvas, main.OnResumeGame, typeof(Image));

        main.SuccessBg = Obj("SuccessBg", canvas, typeof(Image));
        main.DialogSuccess = Obj("DialogSuccess", canvas);
        Obj("txtWin", main.DialogSuccess, typeof(Animator)).tag = "Finish";
        main.DialogFail = Obj("DialogFail", canvas);
        Obj("Imagefail", main.DialogFail, typeof(Animator), typeof(Image)).tag = "GameController";
        GameObject failButton = Obj("failButton", main.DialogFail);
        failButton.tag = "GameController";
        // RestartGame hides only the fail dialog, so restart is the fail dialog's and next the success one's.
        Btn("restart", failButton, click.OnRestart, typeof(Image));
        Btn("next", main.DialogSuccess, click.OnNext, typeof(Image));
        // Both the success dialog and failButton get buttons named home and level, so a click by
        // one of those names needs the index to reach the second.
        foreach (GameObject dialog in new[] { main.DialogSuccess, failButton })
        {
            Btn("home", dialog, click.OnHome, typeof(Image));
            Btn("level", dialog, click.OnSelectLevel, typeof(Image));
        }

        // The guide panel and all five of its pages start hidden.
        main.GuidePanel = Hidden(Obj("GuidePanel", canvas, typeof(Guide), typeof(GuideClick)));
        Guide guide = main.GuidePanel.GetComponent<Guide>();
        GuideClick guideClick = main.GuidePanel.GetComponent<GuideClick>();
        // Index i holds onGuide(i+1)Click, so guidepanel1 calls onGuide1Click and guidepanel5
        // calls onGuide5Click.
        UnityAction[] guideClicks = { guideClick.onGuide1Click, guideClick.onGuide2Click, guideClick.onGuide3Click, guideClick.onGuide4Click, guideClick.onGuide5Click };
        List<GameObject> panels = new List<GameObject>();
        for (int i = 0; i < 5; i++) panels.Add(Hidden(Btn("guidepanel" + (i + 1), main.GuidePanel, guideClicks[i], typeof(Image))));
        guide.guidepanel1 = panels[0];
        guide.guidepanel2 = panels[1];
        guide.guidepanel3 = panels[2];
        guide.guidepanel4 = panels[3];
        guide.guidepanel5 = panels[4];
        // guideImageTopBall sits on the second page and guideImageTimer on the fourth.
        guide.guideImageTopBall = Obj("guideImageTopBall", panels[1], typeof(Image));
        guide.guideImageTimer = Obj("guideImageTimer", panels[3], typeof(Image));
    }
}
