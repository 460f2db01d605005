/*
 * Runs one level of the ball game. PlayInit builds the level from LevelBean.CurrentLevel, draws
 * gray tracks for every player ball and auto ball, starts the auto balls at once, and marks where
 * the first player ball will start. Each accepted tap launches the next player ball and advances
 * CurrentBallIndex. After the last launch, SetTimeOut counts down once a second and then calls
 * GameSuccess; MarkGameFail instead schedules GameOver. _Status gates input and both end paths,
 * isMarkFail stops a win once a failure is pending, and both endings feed GameEnd's static
 * counters that decide when a video ad plays.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Vectrosity;

/// <summary>
/// Play界面的控制类
/// 
/// 优化 1.最后一个小球通过后的成功判断，应该是小球的运动最后一个点 ==  终点 启动计时，而不仅仅是最后一个点的位置判断
/// 
/// 问题： 如果最后一个小球的轨迹 恰好在通过轨迹后停住，
/// 那么这时你选择TO NEXT按钮，下个关卡的最后一个小段轨迹的小段还是能通过当前关卡的小球继续运动
/// 
/// </summary>
public class MainPlay : MonoBehaviour
{

    /// <summary>
    /// Assigned at the end-of-setup step in PlayInit and returned by GetInstance, so it refers to
    /// whichever MainPlay last ran PlayInit.
    /// </summary>
    private static MainPlay _PlayInstance;
    
    /// <summary>
    /// _Status is never set before the first tap, so it starts as Runnig, the first member, and a
    /// fresh level accepts taps immediately.
    /// </summary>
    public enum GameStatus
    {
        Runnig,      //运行状态
        Success,       //通过状态
        Pause,        //暂停状态        
        Faile,          //失败状态
        
        FailFlag       //游戏失败标记  
    }

    /// <summary>
    /// 缩放比，当设备尺寸缩放时，以为小球静止动画一直是固定的，所以在开始小球运动的时候根据小球的scall 计算出缩放比
    /// </summary>
    public static float cordRate = 1;

    public LevelBean levelBean;

    public GameObject DialogSuccess;
    public GameObject SuccessBg;
    public GameObject DialogFail;
    public GameObject LineObject;
    public GameObject RactBallObject;
    public GameObject startBallObject;

    public GameObject popNextSkin;
    public GameObject GuidePanel;

    GameObject Imagefail;
    GameObject FailButton;

    List<GameObject> listTopBall;

    private List<GameObject> listBallObj;

    GameObject txtWin;

    public GameObject panleBallNumber;
    public GameObject panelTimer;
    /// <summary>
    /// Number of countdown seconds after the last launch; it is also the timer text shown before
    /// the countdown starts.
    /// </summary>
    int _successCount=3;
    LineRenderer lineRendererCurrent;

    public GameObject TopGrayBall;
    public GameObject TopYellowBall;

    public GameObject adObject;

    public Text txtLevel;
    public Text txtTimer;

    GameObject startBall;

    public Sound sound;

    GameStatus _Status;
    /// <summary>
    /// Set by MarkGameFail when a loss is scheduled and cleared when GameOver runs; while true,
    /// GameSuccess does nothing.
    /// </summary>
    bool isMarkFail = false;
    /// <summary>
    /// Index into levelBean.listBall of the next ball to launch; it equals listBall.Count once
    /// every ball has gone.
    /// </summary>
    int CurrentBallIndex;

    /// <summary>
    /// 是否绘制开始球
    /// </summary>
    public static bool isStartBall=true;

    /// <summary>
    /// Countdown seconds already shown; GameOver and GameSuccess reset it to 0.
    /// </summary>
    int _timeCount;

    /// <summary>
    /// 广告相关
    /// 内容：统计连续失败和成功的次数为3次的时候展示Banner，在点击返回的时候清0
    /// 失败时：直接展示，成功时(［0]1秒钟后展示Banner)
    /// </summary>
    private JalvabexAdScript adScript;

    /// <summary>
    /// Static, so these tallies survive scene reloads between levels; GameEnd compares their sum
    /// with ADInterval.
    /// </summary>
    private static int SuccessCount = 0;
    private static int FailCount = 0;
    private static int ADInterval = 3;

    GameObject Image_play_bg_success;

    //[幻影方块]
    string skinPath = "skin/ball1_";

    //获取下一个皮肤小球的界面
    public GameObject closePop;

    /// <summary>
    /// Starts music before Start runs and caps rendering at 60 frames per second.
    /// </summary>
    private void Awake()
    {
        // 播放背景音乐
        if (Welcom.isMusic)
        {
            playBgMusic();
        }
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Fills the next-skin popup with the two sprites named "skin/{n}-1" and "skin/{n}-2". It hides
    /// the close button and, when the unlock target is not yet met, shows ad progress as
    /// "count/target GET".
    /// </summary>
    public void showNextSkinPop()
    {
        //显示下款皮肤的Panel
        if (popNextSkin != null)
        {
            popNextSkin.SetActive(true);
        }

        // Treated as a 1-based skin number: sprite names use it directly, and the data array is
        // read at realNext - 1.
        int realNext = JalvabexAdScript.GetNextShowSkin();

        GameObject.Find("Canvas_ShowSkinNext/next_ball1").GetComponent<Image>().sprite = Resources.Load("skin/" + realNext +"-1", typeof(Sprite)) as Sprite;
        GameObject.Find("Canvas_ShowSkinNext/next_ball2").GetComponent<Image>().sprite = Resources.Load("skin/" + realNext + "-2", typeof(Sprite)) as Sprite;


        closePop = GameObject.Find("Canvas_ShowSkinNext/shutdown_bt").gameObject;
        closePop.SetActive(false);

        Data.ItemManager dataSource = Resources.Load<Data.ItemManager>("DataAssets/Item");
        Data.Item item = dataSource.dataArray[realNext - 1];
        // For cumulative-ad items, the lock text is split on '/', and the part after the slash is
        // the required total ad count.
        if (item.itemTypeName.Equals("累积广告"))
        {
            string[] putongArray = item.default_lock_text_en.Split('/');
            if (JalvabexAdScript.GetAdCount() < Int32.Parse(putongArray[1]))
            {
                GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt").GetComponent<Button>().GetComponent<Image>().sprite = Resources.Load("pop_new_skin_ads", typeof(Sprite)) as Sprite;
                GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>().text = JalvabexAdScript.GetAdCount() + "/" + putongArray[1] + " GET";
            }
        }
        else if (item.itemTypeName.Equals("主动广告") || item.itemTypeName.Equals("热门皮肤"))
        {
            string defaultLockText;
            if (item.itemTypeName.Equals("热门皮肤"))
            {
                // Hot skins ignore the item text and use a fixed target; "ads0/5" splits into a
                // target of 5 views for this skin.
                defaultLockText = "ads0/5";
            }
            else
            {
                defaultLockText = item.default_lock_text_en;
            }
            string[] activeArray = defaultLockText.Split('/');
            if (JalvabexAdScript.GetActiveAdCount(realNext.ToString()) < Int32.Parse(activeArray[1]))
            {
                GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt").GetComponent<Button>().GetComponent<Image>().sprite = Resources.Load("pop_new_skin_ads", typeof(Sprite)) as Sprite;
                GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>().text = JalvabexAdScript.GetActiveAdCount(realNext.ToString()) + "/" + activeArray[1] + " GET";
            }
        }
    }

    /// <summary>
    /// PlayInit must run before the banner call, because it is the step that looks up adScript.
    /// </summary>
    void Start()
    {
        popNextSkin.SetActive(false);
        TDGAMission.OnBegin("进入关卡"+LevelBean.CurrentLevel);
 
        PlayInit();

        if (!JalvabexAdScript.IsNoAd())
        {
            adScript.showBannerBottom();
        }
    }

    void Update()
    {
        //如果游戏已经结束或者判定结束，点击暂停不再响应
        if (!IsGameOver() && !IsGameSuccess() && !IsGamePause() && Input.GetMouseButtonDown(0) && !isGuiding())
        {
            // Taps only launch balls while running: not after success or failure, not while
            // paused, and not while the guide owns the screen.
            OnTapClick();
        }
    }


    /// <summary>
    /// Order matters. skinPath and levelBean must exist before any ball or track is drawn, and the
    /// vector canvas needs its camera before VectorLine.Draw. DrawStartBall runs with
    /// CurrentBallIndex still 0, so it marks the first ball.
    /// </summary>
    void PlayInit()
    {
        //用来存储小球对象
        listBallObj = new List<GameObject>();
        //引导开始，2017-11-5 根据皮肤索引构建索引文件路径
        skinPath = "skin/" + BallBean.GetSkin()+"-";
        
        //初始化关卡数据
        levelBean = new LevelBean(LevelBean.CurrentLevel);

        //为矢量画布赋值Camera对象
        VectorLine.SetCanvasCamera(GameObject.Find("Main Camera").GetComponent<Camera>());

        // Gray outlines for the player balls; the current ball's black highlight is drawn later by
        // DrawStartBall through onDrawCurrentLine.
        onDrawLinePath();

        DrawStartBall();

        // true draws the auto-ball tracks; RestartGame passes false because those tracks are still
        // on screen.
        onDrawAutoBall(true);

        DialogFail.SetActive(false);
        DialogSuccess.SetActive(false);
     
        Image_play_bg_success = GameObject.Find("Image_play_bg_success");
        Image_play_bg_success.gameObject.SetActive(false);
        SuccessBg.SetActive(false);

        adObject = GameObject.Find("Canvas_NewSkin");

        _PlayInstance = this;

        txtLevel.text = "Level " + levelBean.Levelid;
    
        initTopBall();

        txtTimer.text = _successCount.ToString();
        panelTimer.SetActive(false);

        // Half of the visible world width divided by 4. Example: orthographicSize 5 on a 1080x1920
        // screen gives 5*2*1080/1920/8 ≈ 0.70.
        cordRate = Camera.main.orthographicSize * 2 * Screen.width*1.0f/Screen.height / 8;

        adScript = GameObject.Find("ADController").GetComponent<JalvabexAdScript>();

        //引导关布置
        if (isGuiding())
        {
            GuidePanel.GetComponent<Guide>().startGuide();
        }
    }

    /// <summary>
    /// One gray icon per player ball in the top panel; OnTapClick swaps the matching icon when that
    /// ball is launched.
    /// </summary>
    void initTopBall()
    {
        listTopBall = new List<GameObject>();

        // Panel width is count*30+25, and icon i sits at x = i*30+25. With 4 balls the panel is
        // 145 wide, with icons at 25, 55, 85 and 115.
        panleBallNumber.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, levelBean.getBallCount()*30 + 25);
        for (int i = 0; i < levelBean.getBallCount(); i++)
        {
            GameObject topObject = GameObject.Instantiate(TopGrayBall, new Vector3(i * 30+25, 0, 0), Quaternion.identity);
            
             topObject.transform.SetParent(panleBallNumber.transform, false);
            listTopBall.Add(topObject);
        }
    }

    /// <summary>
    /// Replays the level without reloading the scene. It keeps levelBean and the drawn tracks,
    /// resets status and index, re-marks ball 0, respawns the auto balls and turns every top icon
    /// back to play_ball1.
    /// </summary>
    public void  RestartGame()
    {
        //reset皮肤
        skinPath = "skin/" + BallBean.GetSkin() + "-";

        //banner 关闭广告
        JalvabexAdScript.CloseBannerWithAdkey();

        playBgMusic();
        //初始化关卡数据
        _Status = GameStatus.Runnig;
        CurrentBallIndex = 0;
        DialogFail.SetActive(false);
        DrawStartBall();

        onDrawAutoBall(false);

        panelTimer.SetActive(false);
        for (int i = 0; i < levelBean.getBallCount(); i++)
        {
            listTopBall[i].GetComponent<Image>().sprite = Resources.Load("play/play_ball1", typeof(Sprite)) as Sprite;
        }
    }


    /// <summary>
    /// The static CurrentLevel is bumped before the reload, so the new scene's PlayInit builds the
    /// next level.
    /// </summary>
    public void NextGame()
    {
        JalvabexAdScript.CloseBannerWithAdkey();

        LevelBean.CurrentLevel++;
        SceneManager.LoadScene("MainPlayScene");
        destroyLine();
    }

    /// <summary>
    /// Driven only by Invoke, first scheduled 1s after the last launch and then once a second after
    /// that.
    /// </summary>
    void SetTimeOut()
    {
        // While paused, the method polls again after a second without advancing _timeCount, so a
        // pause freezes the countdown.
        if (IsGamePause())
        {
            //暂停菜单界面时
            Invoke("SetTimeOut", 1);
            return;
        }

        // With _successCount 3 this runs at 1s and 2s after the last launch and shows 2, then 1.
        // The call at 3s shows 0 and schedules GameSuccess, so the win comes about 3.1s after the
        // last tap.
        if (_timeCount < _successCount-1)
        {
            _timeCount++;
            playMusic("timeOut", Resources.Load<AudioClip>("Audios/count_down_music"), false);
            txtTimer.text = (_successCount - _timeCount).ToString();
            Invoke("SetTimeOut", 1);
            return;
        }
        // Last step: the timer reads 0 and the win is scheduled 0.1s later, which lets a pending
        // failure still block it through isMarkFail.
        txtTimer.text = "0";
        Invoke("GameSuccess",0.1f);

    }

    //游戏失败的时候显示提示信息
    public void GameOver()
    {

        // Guards against a second failure; once status is Faile, later calls return at once.
        if (IsGameOver())
        {
            return;
        }

        _Status = GameStatus.Faile;

        stopPlayBgMusic();
        playMusic("fail",Resources.Load<AudioClip>("Audios/defeat_music"), false);

        _timeCount = 0;
        DialogFail.SetActive(true);
        // Drops only the references to launched balls; the ball objects themselves are not
        // destroyed here.
        listBallObj.Clear();

        // 失败
        TDGAMission.OnFailed("通关失败"+LevelBean.CurrentLevel, "通关失败");

        Destroy(startBall);
        // Cancels the pending countdown and win so a lost level cannot later succeed. GameEnd runs
        // after this, so its ad Invoke is not cancelled.
        CancelInvoke();


        // Locates the fail image and button by tag and name. If either is not found, the object
        // from an earlier lookup is kept.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("GameController");

        foreach (GameObject go in gos)
        {
            if (go.name.Equals("Imagefail"))
            {
                Imagefail = go;

            }
            if (go.name.Equals("failButton"))
            {
                FailButton = go;
            }
        }

        Animator an = Imagefail.GetComponent<Animator>();
        an.speed = 1; //an.speed 动画速度
        an.Play("imagefail");

        // Makes the button transparent at once, then fades it back in over 0.5s after a 2s delay.
        FadeMenu(FailButton, 0, 0);
        Invoke("FadeOpenMenu", 2);
        isMarkFail = false;


        GameEnd(false);

        //失败时候弹出banner
        if (!JalvabexAdScript.IsNoAd())
        {
            adScript.showBannerTop();
            adScript.showBannerBottom();
        }
    }

    public void  FadeOpenMenu()
    {
        FadeMenu(FailButton, 1, 0.5f);
    }

    /// <summary>
    /// Fades every Graphic under targetGO, the target included, ignoring Time.timeScale; with
    /// duration 0 the alpha changes immediately.
    /// </summary>
    public static void FadeMenu(GameObject targetGO, float alpha, float duration)
    {
        var graphics = targetGO.GetComponentsInChildren<Component>();
        foreach (var comp in graphics)
        {
            if (comp is Graphic)
            {
                (comp as Graphic).CrossFadeAlpha(alpha, duration, true);
            }
        }

    }

    /// <summary>
    /// 用来标记游戏为失败，只有在这个状态之后才认为游戏结束了
    /// </summary>
    public void MarkGameFail(float time)
    {
        // Only the first call schedules GameOver. Later calls are ignored until GameOver clears
        // the flag, so the earliest delay wins.
        if (!isMarkFail)
        {
            isMarkFail = true;
            Invoke("GameOver", time);
        }
    }

    /// <summary>
    /// Runs from the countdown. If a failure is already pending or shown, nothing happens.
    /// </summary>
    public void GameSuccess()
    {
        //判断GAMEOVER FAIL SUCCESS状态，GameSuccess方法只会在PLAY状态被调用
        if (!IsGameOver() && !isMarkFail)
        {
            //首先将小球碰撞器禁止
            for (int i = 0; i < listBallObj.Count; i++)
            {
                // Done on every launched ball before the status changes to Success.
                listBallObj[i].GetComponent<FlowRact>().RemoveCollider();
            }

            stopPlayBgMusic();
            playMusic("success", Resources.Load<AudioClip>("Audios/succeed_music"), false);

            _Status = GameStatus.Success;
            _timeCount = 0;
            // Saves Levelid + 1 as the new level maximum, which unlocks the next level in the
            // level grid.
            levelBean.SaveLevelMax(levelBean.Levelid + 1);
            DialogSuccess.SetActive(true);
            SuccessBg.SetActive(true);

            Image_play_bg_success.SetActive(true);

            //引导关
            if (isGuiding())
            {
                GuidePanel.GetComponent<Guide>().guide5();
            }

            txtWin = GameObject.FindGameObjectWithTag("Finish");
            // The win label is found by the "Finish" tag and animated through its isShow
            // parameter.
            txtWin.GetComponent<Animator>().SetBool("isShow", true);

            //成功回调
            TDGAMission.OnCompleted("通关成功"+LevelBean.CurrentLevel);
            GameEnd(true);

            if (!JalvabexAdScript.IsNoAd())
            {
                adScript.showBannerTop();
                adScript.showBannerBottom();
            }
        }
    }

    /// <summary>
    /// 广告展示逻辑,在游戏成功和失败的时候调用
    /// </summary>
    /// <param name="isSuccess">Is success.</param>
    protected void GameEnd(bool isSuccess)
    {

        // 游戏结束的音效
        if (isSuccess)
        {
            //成功计数
            print("gameEnd  isSuccess");
            // Success or failure plays its sound and adds one to its own static counter.
            pausePlayBgMusic();
            playMusic("success", Resources.Load<AudioClip>("Audios/succeed_music"), false);
            SuccessCount++;
        }
        else
        {
            //失败计数
            print("gameEnd elseSuccess");
            pausePlayBgMusic();
            playMusic("fail", Resources.Load<AudioClip>("Audios/defeat_music"), false);
            FailCount++;
        }

        print("成功次数："+SuccessCount +"  失败次数："+FailCount);

        //触发广告显示
        if (SuccessCount + FailCount > ADInterval)
        {
            // The sum must exceed ADInterval. From zero, the fourth finished level plays an ad
            // 1.2s later, and every later finish does too until ADCallBack resets the counts.
            Invoke("showAd",1.2f);
        }     
    }

    //展示视频广告
    public void showAd()
    {
        print("播放广告");

        // Each platform has its own ad key; the same key name is then reported with the platform
        // and device id.
        string pointKey;
        Dictionary<string, object> dict = new Dictionary<string, object>();

        if (Application.platform == RuntimePlatform.Android)
        {
            adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1001_Android);
            pointKey = "ads_key_1001_Android";
            dict.Add("PLATFORM", "Android");
        }
        else
        {
            adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1001);
            pointKey = "ads_key_1001";
            dict.Add("PLATFORM", "IOS");
        }
        //广告播放进度上报
        dict.Add("DEVICE_ID", TalkingDataGA.GetDeviceId());
        TalkingDataGA.OnEvent("ADS_POINT_" + pointKey, dict);
    }

    /// <summary>
    /// 展示视频广告回调
    /// </summary>
    public void ADCallBack()
    {
        // Resetting both tallies restarts the count toward the next ad.
        SuccessCount = 0;
        FailCount = 0;
        print("广告播放成功，计数清0");
    }

    /// <summary>
    /// 游戏是否结束
    /// </summary>
    /// <returns>The ended.</returns>
    public bool IsGameOver()
    {
        // True only in Faile; a failure that is merely scheduled by MarkGameFail still reports
        // false.
        if (_Status == GameStatus.Faile)
        {
            return true;
        }
        return false;
    }

    #region 判断游戏击球通过状态

    public bool IsGameSuccess()
    {
        if (_Status == GameStatus.Success)
        {
            return true;
        }
        return false;
    }
    #endregion

    public bool IsGamePause()
    {
        if (_Status == GameStatus.Pause)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Overwrites any status with Pause; OnResumeGame sets Runnig back, which Update and SetTimeOut
    /// both check.
    /// </summary>
    public void OnPauseGame()
    {
        _Status = GameStatus.Pause;
    }

    public void OnResumeGame()
    {
        _Status = GameStatus.Runnig;

    }

    /// <summary>
    /// Does nothing once every player ball is launched. Otherwise it spawns the ball at its start
    /// point and passes its BallBean through "startRun". It then advances the index and moves the
    /// start marker on.
    /// </summary>
    public void OnTapClick()
    {
        if (CurrentBallIndex < levelBean.listBall.Count)
        {
            playMusic("push_ball", Resources.Load<AudioClip>("Audios/push_ball_music"), false);

            GameObject ball = GameObject.Instantiate(RactBallObject, GetCurrentBall().StartPosition, Quaternion.identity);
            
            // Skin sprites alternate by index parity: ball 0 uses "-1", ball 1 uses "-2", ball 2
            // uses "-1" again.
            ball.GetComponent<SpriteRenderer>().sprite = Resources.Load(skinPath + (CurrentBallIndex%2+1), typeof(Sprite)) as Sprite;
            // The name is the launch index, so each spawned ball can be told apart by its name.
            ball.name = CurrentBallIndex.ToString();
            ball.SendMessage("startRun", GetCurrentBall());

            listBallObj.Add(ball);

            listTopBall[CurrentBallIndex].GetComponent<Image>().sprite = Resources.Load("play/play_ball2", typeof(Sprite)) as Sprite;

            CurrentBallIndex ++;
            DrawStartBall();
            // True right after the last launch; the countdown panel appears, and the first
            // SetTimeOut runs one second later.
            if (CurrentBallIndex >= levelBean.listBall.Count)
            {
                panelTimer.SetActive(true);
                //显示倒计时3秒
                Invoke("SetTimeOut", 1);
            }



            //引导关 --第一个小球受到冲量后，弹出提示的小手
            if (isGuiding())
            {
                // Guide steps: after the first ball, guide3 pauses the game 0.6s later; the second
                // tap resumes it, and guide4 pauses it again.
                if (CurrentBallIndex == 1)
                {
                    Invoke("OnGuide3", 0.6f);
                }

                if (CurrentBallIndex == 2)
                {
                    OnResumeGame();
                    Invoke("OnGuide4", 0.01f);
                }
            }

        }



    }

    //绘制静态小球路径
    void onDrawLinePath()
    {
        // Draws one gray track per player ball. Circles use a LineRenderer object, and other
        // shapes use a VectorLine built from the ball's ListPosition.
        for (int i = 0; i < levelBean.listBall.Count; i++)
        {
            //轨迹图层绘制
            LineRenderer lineRenderer = 
                GameObject.Instantiate(LineObject, new Vector3(0, 0, 0), Quaternion.identity)
                .GetComponent<LineRenderer>();

            lineRenderer.startWidth = 0.08f;
            lineRenderer.endWidth = 0.08f;
            lineRenderer.startColor = Color.gray;
            lineRenderer.endColor = Color.gray;

            //圆形要自己进行绘制，矢量插件得出的圆形轨迹有缺失
            if (levelBean.listBall[i].ballType == BallBean.BallType.TypeCircle)
            {
                //圆形
                Debug.Log("type---circle");
                // Gives 36 segments of 10 degrees; 37 points, so the last point repeats the first
                // and closes the ring.
                int linePointCount = 36;
                CircleBallBean circleBall = (CircleBallBean)levelBean.listBall[i];
                lineRenderer.positionCount = linePointCount + 1;
                for (int j = 0; j < linePointCount + 1; j++)
                {
                    // Sin for x and cos for y start at the top, (cx, cy+R), and go clockwise; j=9
                    // gives 90 degrees, so the point is (cx+R, cy).
                    float x = Mathf.Sin((360F / linePointCount) * j * Mathf.Deg2Rad) * circleBall.R + circleBall.Center.x;
                    float y = Mathf.Cos((360F / linePointCount) * j * Mathf.Deg2Rad) * circleBall.R + circleBall.Center.y;
                    lineRenderer.SetPosition(j, new Vector3(x, y, 0));
                }

            }
            else
            {
                List<Vector3> listPosition = levelBean.listBall[i].ListPosition;
                // Non-circle tracks go into vectorLines so that destroyLine can release them
                // together.
                VectorLine line = new VectorLine("onDrawableLine", listPosition, lineMaterial, 8, LineType.Continuous);
                vectorLines.Add(line);
                line.color = Color.gray;
                line.Draw();
            }
        }
    }

    /// <summary>
    /// 绘制自动小球 
    /// </summary>
    /// <param name="isDrawPath">是否绘制路径，在测试模式下有可能不绘制</param>
    void onDrawAutoBall(bool isDrawPath)
    {
        // Auto balls start running as soon as they are created, without taps, and do not count
        // toward CurrentBallIndex.
        for (int i = 0; i < levelBean.listAutoBall.Count; i++)
        {
            if (isDrawPath)
            {
                if (levelBean.listAutoBall[i].ballType == BallBean.BallType.TypeCircle)
                {
                    //轨迹图层绘制
                    LineRenderer lineRenderer =
                        GameObject.Instantiate(LineObject, new Vector3(0, 0, 0), Quaternion.identity)
                        .GetComponent<LineRenderer>();

                    lineRenderer.startWidth = 0.08f;
                    lineRenderer.endWidth = 0.08f;
                    lineRenderer.startColor = Color.gray;
                    lineRenderer.endColor = Color.gray;

                    //圆形
                    int linePointCount = 36;
                    CircleBallBean circleBall = (CircleBallBean)levelBean.listAutoBall[i];
                    lineRenderer.positionCount = linePointCount + 1;
                    for (int j = 0; j < linePointCount + 1; j++)
                    {
                        float x = Mathf.Sin((360F / linePointCount) * j *Mathf.Deg2Rad) * circleBall.R + circleBall.Center.x;
                        float y = Mathf.Cos((360F / linePointCount) * j * Mathf.Deg2Rad) * circleBall.R + circleBall.Center.y;
                        lineRenderer.SetPosition(j, new Vector3(x, y, 0));
                    }
                }
                else
                {
                    List<Vector3> listPosition = levelBean.listAutoBall[i].ListPosition;
                    VectorLine line = new VectorLine("onDrawableLine", listPosition, lineMaterial, 8, LineType.Continuous);
                    vectorLines.Add(line);
                    line.color = Color.gray;
                    line.Draw();
                }
            }

            GameObject ball = GameObject.Instantiate(RactBallObject, levelBean.listAutoBall[i].StartPosition, Quaternion.identity);

            // Uses CurrentBallIndex parity. Both callers have it at 0 here, so every auto ball
            // gets the "-1" sprite.
            ball.GetComponent<SpriteRenderer>().sprite = Resources.Load(skinPath + (CurrentBallIndex % 2 + 1), typeof(Sprite)) as Sprite;
            // Names continue after the player indices: with 3 player balls, auto balls are named
            // "3", "4" and so on.
            ball.name = (levelBean.listBall.Count + i).ToString();
            ball.SendMessage("startRun", levelBean.listAutoBall[i]);
        }
    }

    //绘制当前的小球路径
    private List<VectorLine> vectorLines = new List<VectorLine>();

    /// <summary>
    /// Swaps the black highlight to the next ball's track. It removes the previous highlight and
    /// draws nothing once every ball is launched.
    /// </summary>
    void onDrawCurrentLine()
    {
        if (lineRendererCurrent != null  && isStartBall)
        {       
            // The old circle highlight is only destroyed while isStartBall is true.
            Destroy(lineRendererCurrent.gameObject);
        }

        if(currentVectorLine != null)
        {
            VectorLine.Destroy(ref currentVectorLine);
        }

        if (CurrentBallIndex >= levelBean.listBall.Count)
        {
            return;
        }

        GameObject lineCurr = GameObject.Instantiate(LineObject, new Vector3(0, 0, 0), Quaternion.identity);
        List<Vector3> listPosition = GetCurrentBall().ListPosition;

        lineRendererCurrent = lineCurr.GetComponent<LineRenderer>();

        lineRendererCurrent.startWidth = 0.08f;
        lineRendererCurrent.endWidth = 0.08f;
        lineRendererCurrent.startColor = Color.black;
        lineRendererCurrent.endColor = Color.black;

        if (GetCurrentBall().ballType == BallBean.BallType.TypeCircle)
        {
            // Twice the gray circle's resolution: 72 segments of 5 degrees.
            int linePointCount = 72;
            CircleBallBean circleBall = (CircleBallBean)GetCurrentBall();

            lineRendererCurrent.positionCount = linePointCount + 1;

            for (int j = 0; j < linePointCount + 1; j++)
            {
                float x = Mathf.Sin((360F / linePointCount) * j *Mathf.Deg2Rad) * circleBall.R + circleBall.Center.x;
                float y = Mathf.Cos((360F / linePointCount) * j * Mathf.Deg2Rad) * circleBall.R + circleBall.Center.y;
                lineRendererCurrent.SetPosition(j, new Vector3(x, y, 0));
            }
        }
        else
        {
            currentVectorLine = new VectorLine("onDrawCurrentLine", listPosition, lineMaterial, 8, LineType.Continuous);
            vectorLines.Add(currentVectorLine);
            currentVectorLine.color = Color.black;
            currentVectorLine.Draw();
        }
    }

    //绘制开始小球
    void DrawStartBall()
    {
        // The marker is destroyed and recreated on every call, so Rotate always starts from
        // identity and the rotation never stacks.
        if (startBall != null)
        {
            Destroy(startBall);
            startBall = null;
        }

        if (startBall == null && isStartBall)
        {
            startBall = GameObject.Instantiate(startBallObject, GetCurrentBall().StartPosition, Quaternion.identity);

        }

        // With isStartBall false, no marker exists, and this block, including the highlight
        // update, is skipped.
        if (startBall != null)
        {
            if (CurrentBallIndex < levelBean.listBall.Count)
            {
                startBall.transform.position = GetCurrentBall().StartPosition;

                //2017-09-17 避免将小球转向误认为：整体图形矩形框的旋转
                startBall.transform.Rotate(new Vector3(0,0,1), GetCurrentBall().getRotation()+90);
            }
            else
            {
                // Past the last ball, GetCurrentBall returns ball 0, so the marker is made and
                // then removed. onDrawCurrentLine then clears the highlight.
                Destroy(startBall);
                startBall = null;
            }
            onDrawCurrentLine();
        }
    }


    /// <summary>
    /// Falls back to listBall[0] once every ball is launched, so callers never index past the end;
    /// listBall must not be empty.
    /// </summary>
    BallBean GetCurrentBall()
    {
        if (CurrentBallIndex < levelBean.listBall.Count)
        {
            return levelBean.listBall[CurrentBallIndex];
        }
        else
        {
            return levelBean.listBall[0];
        }
    }

    /// <summary>
    /// The guide runs only on level 1 until SetGuidingFinish writes 1; PlayerPrefs keeps it off in
    /// later sessions.
    /// </summary>
    public bool isGuiding()
    {
        //判断是否需要引导关卡标志
        if (levelBean.Levelid == 1 && PlayerPrefs.GetInt("IsGuiding", 0) < 1)
        {
            return true;
        }
        return false;
    }

    public void SetGuidingFinish()
    {
        PlayerPrefs.SetInt("IsGuiding", 1);
    }

    /// <summary>
    /// Pausing makes Update ignore taps and holds the countdown while the guide step is shown.
    /// </summary>
    public void OnGuide3()
    {
        OnPauseGame();
        GuidePanel.GetComponent<Guide>().guide3();
    }

    public void OnGuide4()
    {
        OnPauseGame();
        GuidePanel.GetComponent<Guide>().guide4();
    }

    public static MainPlay GetInstance()
    {
        return _PlayInstance;
    }

    Material lineMaterial;

    VectorLine currentVectorLine;

   VectorLine currentCircleLine;

    /// <summary>
    /// Releases every VectorLine collected from the track and highlight drawing; LineRenderer
    /// circles are separate GameObjects.
    /// </summary>
    public void destroyLine()
    {
        if (vectorLines != null)
        {
            VectorLine.Destroy(vectorLines);
        }
    }
    //退出Play界面的时候，触发关闭音频方法
    private void OnDestroy()
    {
        // Also runs when NextGame reloads the scene, so lines and audio are cleared on every exit.
        destroyLine();
        AudioManager.Instance.clearAll();
    }

    /// <summary>
    /// Music and sound helpers do nothing when Welcom.isMusic is off, while the stop helpers run
    /// regardless.
    /// </summary>
    private void playBgMusic()
    {
        if (Welcom.isMusic == true)
        {
            AudioManager.Instance.PlayBGM(Resources.Load<AudioClip>("Audios/bg_music"), true);
        }
    }

    private void pausePlayBgMusic()
    {
        if (Welcom.isMusic == true)
        {
            AudioManager.Instance.PauseBGM();
        }

    }

    private void stopPlayBgMusic()
    {
        AudioManager.Instance.StopBGM();
    }

    private void playMusic(string name,AudioClip audioClip,bool isLoop)
    {
        //常规音效
        if (Welcom.isMusic == true)
        {
            AudioManager.Instance.PlayMusic(name, audioClip, isLoop);
        }
    }

    private void pausePlayMusic()
    {
        if (Welcom.isMusic == true && sound != null)
        {
            // Flips the playing state, so one call pauses and the next resumes.
            sound.playing = !sound.playing;
        }
    }

    private void stopPlayMusic(string name)
    {
        AudioManager.Instance.StopMusic(name);
    }
}
