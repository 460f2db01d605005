/*
 * Runs the home screen. On the first load in a session it plays the intro video and hides the
 * logo, skin and music buttons, fades the play button in after 4 seconds and shows the hot-skin
 * button after 6. Later loads skip the video and show these at once. Start also starts TalkingData
 * and AppsFlyer analytics and sends a START_UP event with the device ID. The music toggle keeps
 * its state in PlayerPrefs, and getMusicBtnState copies that state into the static isMusic flag
 * and the button sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class Welcom : MonoBehaviour {

    public GameObject btnPlay;
    /// <summary>
    /// Static, so it survives scene reloads: only the first Start in a process plays the intro, and
    /// later loads take the short path.
    /// </summary>
    public static bool isFirst = true;
    private Image image;
    private VideoPlayer videoPlayer;
    public GameObject imgLogo;
    private int framesValue;
    RenderTexture renderTexture;
    Texture2D videoFrameTexture;
    /// <summary>
    /// True means music on; getMusicBtnState overwrites it from PlayerPrefs whenever the stored
    /// value is 0 or 1.
    /// </summary>
    public static bool isMusic = true;
    GameObject hot_pifu;
    GameObject bt_home_skins;
    public static Welcom instance;
    GameObject bt_home_music;
    void Awake() {
        Debug.Log("awake");
        // bt_home_music is still null here, so this call finds the button, shows it and adds the
        // clickHomeMusic listener; Start's later calls skip that branch.
        getMusicBtnState();
        // Looked up before any Start: ShowDialogScript's Start hides these buttons, and
        // GameObject.Find does not find hidden objects.
        hot_pifu = GameObject.Find("bt_hot_pifu");
        bt_home_skins = GameObject.Find("bt_home_skins");
    }

    void Start() {
        instance = this;
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "TAP_CHANNEL_1003");
        Debug.Log("Unity SDK  init completed ");
        initAppFlyer();
        Dictionary<string, System.Object> parameters = new Dictionary<string, System.Object>();
        parameters.Add("DEVICE_ID", TalkingDataGA.GetDeviceId());
        TalkingDataGA.OnEvent("START_UP", parameters);
        TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);
        image = btnPlay.GetComponentInChildren<Image>();
        videoFrameTexture = new Texture2D(2, 2);
        videoPlayer = FindObjectOfType<VideoPlayer>();
        if (isFirst)
        {
            imgLogo.SetActive(false);
            // A zero duration hides the play graphic at once, so OnVideoFinish can fade it back
            // in.
            image.GetComponentInChildren<Graphic>().CrossFadeAlpha(0, 0, false);
            hot_pifu.SetActive(false);
            bt_home_skins.SetActive(false);
            // Find succeeds because Awake's call left the button active; it stays hidden until
            // OnVideoFinish shows it.
            bt_home_music = GameObject.Find("bt_home_music");
            bt_home_music.SetActive(false);
            // Both delays run in order: at 4 seconds OnVideoFinish fades in the play button and
            // shows the skin and music buttons, and at 6 seconds showBtView shows the hot-skin
            // button.
            Invoke("OnVideoFinish", 4);
            Invoke("showBtView", 6);
            videoPlayer.Play();
            isFirst = false;
            getMusicBtnState();
        }
        else
        {
            // The player is disabled so the intro does not replay.
            videoPlayer.enabled = false;
            imgLogo.SetActive(true);
            hot_pifu = GameObject.Find("bt_hot_pifu");
            showBtView();
            getMusicBtnState();
            Debug.Log("else---");
           
        }
    }
    
    private void initAppFlyer() {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            AppsFlyer.setAppID("YOUR_APP_ID");
            AppsFlyer.trackAppLaunch();
        } else if (Application.platform == RuntimePlatform.Android) {
            AppsFlyer.setAppID("YOUR_APP_ID");
            AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
        }
    }
    /** Below are callback from AppsFlyer SDK  See
	 * 
	 * https://support.appsflyer.com/hc/en-us/articles/207032116-AppsFlyer-SDK-Integration-Unity#delegate
	 * 
	 * for details */
    public void AppsFlyerTrackerCallbacks() {
        Debug.Log("AF回调");
    }
    public void showBtView() {
        // The no-click sprite is used and pifu_image is hidden when ad "7" has 5 or more active,
        // or IsNoAd returns true; a count of 4 with IsNoAd false only shows the button.
        if (JalvabexAdScript.GetActiveAdCount("7") >= 5
            || JalvabexAdScript.IsNoAd()) {
            hot_pifu.SetActive(true);
            hot_pifu.GetComponent<Image>().sprite = Resources.Load("get_hot_pifu_noclick", typeof(Sprite)) as Sprite;
            // GameObject.Find skips inactive objects, so the child is hidden only while it is
            // active.
            if (GameObject.Find("bt_hot_pifu/pifu_image")!=null) {
                GameObject.Find("bt_hot_pifu/pifu_image").SetActive(false);
            }
            
        } else {
            hot_pifu.SetActive(true);
        }
    }

	void Update () {
        
	}

    void OnVideoFinish()
    {
        // Fades the play graphic from the zero alpha set in Start to full over 2 seconds, then
        // runs JalvabexAdScript's init and banner setup.
        image.GetComponentInChildren<Graphic>().CrossFadeAlpha(1f, 2, false);
        bt_home_skins.SetActive(true);
        bt_home_music.SetActive(true);
        getMusicBtnState();
        JalvabexAdScript.InitJalvabexAdSDK();
        JalvabexAdScript.SetBannerConfig();
    }
    
    void OnNewFrame(VideoPlayer source, long frameIdx)
    {
        // On the 100th frame it copies the video frame into videoFrameTexture, resizing it to
        // match. It makes the render texture active so ReadPixels reads from it, then clears the
        // active target. Finally it unsubscribes and stops frame events, so the copy happens once.
        framesValue++;
        if (framesValue == 100)
        {
            renderTexture = source.texture as RenderTexture;

            if (videoFrameTexture.width != renderTexture.width || videoFrameTexture.height != renderTexture.height)
            {
                videoFrameTexture.Resize(renderTexture.width, renderTexture.height);
            }

            RenderTexture.active = renderTexture;
            videoFrameTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            videoFrameTexture.Apply();
            RenderTexture.active = null;
            videoPlayer.frameReady -= OnNewFrame;
            videoPlayer.sendFrameReadyEvents = false;
        }
    }
    void clickHomeMusic() {
        // Flips isMusic, swaps the sprite to match and saves the new state.
        if (isMusic) {
            bt_home_music.GetComponent<Image>().sprite = Resources.Load("music_close", typeof(Sprite)) as Sprite;
            isMusic = false;
            saveMusicState(isMusic);
        } else {
            bt_home_music.GetComponent<Image>().sprite = Resources.Load("music_open", typeof(Sprite)) as Sprite;
            isMusic = true;
            saveMusicState(isMusic);
        }
    }

    void saveMusicState(bool isMusic) {
        if (isMusic) {
            // A stored 0 means music on and 1 means off. PlayerPrefs.GetInt returns 0 for a
            // missing key, so a fresh install starts with music on.
            PlayerPrefs.SetInt("isMusic", 0);
        } else {
            PlayerPrefs.SetInt("isMusic", 1);
        }
    }
    int getMusicState() {
        return PlayerPrefs.GetInt("isMusic");
    }
    void getMusicBtnState() {
        int state = getMusicState();
        print("state---"+state);
        if (bt_home_music != null) {

            print("isNull---");
            // Any stored value other than 0 or 1 leaves isMusic and the sprite unchanged.
            if (state == 0)
            {
                isMusic = true;
                bt_home_music.GetComponent<Image>().sprite = Resources.Load("music_open", typeof(Sprite)) as Sprite;
            }
            else if (state == 1)
            {
                isMusic = false;
                bt_home_music.GetComponent<Image>().sprite = Resources.Load("music_close", typeof(Sprite)) as Sprite;
            }

        } else {
            Debug.Log("bt_home_music");
            // The field stays set after this, so the lookup and the listener happen only on this
            // instance's first call.
            bt_home_music = GameObject.Find("bt_home_music");
            bt_home_music.SetActive(true);
            bt_home_music.GetComponent<Button>().onClick.AddListener(clickHomeMusic);
            if (state == 0)
            {
                isMusic = true;
                bt_home_music.GetComponent<Image>().sprite = Resources.Load("music_open", typeof(Sprite)) as Sprite;
            }
            else if (state == 1)
            {
                isMusic = false;
                bt_home_music.GetComponent<Image>().sprite = Resources.Load("music_close", typeof(Sprite)) as Sprite;
            }
        }
    }

}
