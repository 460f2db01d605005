/*
 * Manages a pop-up that offers the skin closest to being unlocked by ads before the game restarts
 * or moves on. OnRestart and OnNext record the direction in isNext and ask getBehandSkin for the
 * skin needing the fewest ads. They either show the pop-up or go straight to MainPlay's
 * RestartGame or NextGame. The pop-up button plays an ad through OnSureClick. ADCallBack updates
 * the progress text and, once the goal is met, rewires the button to OnUseSkinClick, which saves
 * the skin. closePop hides the pop-up and continues in the recorded direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class PopManager : MonoBehaviour
{
	public static Scene sceneWelcome;
    private Button Button_Ads_Bt;
    private Text text_new_use;
    private Image Image_bg;

    private Button bt_Close;
    bool isNext = false;
    /// <summary>
    /// Static, so each Start overwrites it with the component of its own object.
    /// </summary>
    static private JalvabexAdScript adScript;
    /// <summary>
    /// Set in Start and cleared in OnDestroy; PlayClick calls through it, so it is null before
    /// Start and after destruction.
    /// </summary>
    public static PopManager instance;
    /// <summary>
    /// 1-based index of the offered skin, or -1 when unset. ADCallBack fills it on the first ad of
    /// a showing, and closePop resets it.
    /// </summary>
    public int positionNextSkin =-1;

    /// <summary>
    /// Item data of the skin last chosen by getBehandSkin; ADCallBack reads its type and goal from
    /// it.
    /// </summary>
    Data.Item currentSkinInfo;

    // Use this for initialization
    void Start ()
	{
        adScript = this.gameObject.GetComponent<JalvabexAdScript>();
        if (adScript == null)
        {
            adScript = this.gameObject.AddComponent<JalvabexAdScript>();
        }
        adScript = this.gameObject.GetComponent<JalvabexAdScript>();
        instance = this;
        initView();

    }
    public void initView() {
        // The null check makes the lookups and listener wiring run once, so repeated calls add no
        // duplicate listeners. GameObject.Find returns null for missing or inactive objects, which
        // makes GetComponent throw.
        if (Button_Ads_Bt == null)
        {
            Button_Ads_Bt = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt").GetComponent<Button>();
            bt_Close = GameObject.Find("Canvas_ShowSkinNext/shutdown_bt").GetComponent<Button>();
            text_new_use = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>();
            Image_bg = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/Image_bg").GetComponent<Image>();
            Button_Ads_Bt.onClick.AddListener(OnSureClick);
            bt_Close.onClick.AddListener(closePop);
        }

    }
    /// <summary>
    /// Drops the cached UI references and the static instance, and destroys the
    /// GameObjectManagerPop object as well.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("销毁");
        Button_Ads_Bt = null;
        bt_Close = null;
        text_new_use = null;
        Image_bg = null;
        instance = null;
        Destroy(GameObject.Find("GameObjectManagerPop"));
    }
    // Update is called once per frame
    void Update ()
	{
	}

	public void OnHome()
	{
		SceneManager.LoadScene("WelcomeScene");
	}
	public void OnRestart()
	{
        isNext = false;

        // The pop-up shows only if some ad-gated skin is still locked and IsNoAd is false;
        // otherwise the banner closes and the game restarts at once.
        if (getBehandSkin() != -1 && !JalvabexAdScript.IsNoAd())
        {
            MainPlay.GetInstance().showNextSkinPop();

            // Listeners are replaced, not added, because ADCallBack may have switched the button
            // to OnUseSkinClick during an earlier showing.
            Button_Ads_Bt.onClick.RemoveAllListeners();
            Button_Ads_Bt.onClick.AddListener(OnSureClick);
            // Invoke finds showCloseBt by name after 2 seconds, so renaming that method breaks the
            // delayed close button without a compile error.
            Invoke("showCloseBt", 2);
        }
        else
        {
            JalvabexAdScript.CloseBannerWithAdkey();
            MainPlay.GetInstance().RestartGame();
        }

    }
    /// <summary>
    /// Plays the 1014 ad, using the _Android field on Android and the plain field elsewhere, with
    /// ADCallBack as the callback.
    /// </summary>
    public void OnSureClick()
    {
        Debug.Log("点击了2");
        if (Application.platform == RuntimePlatform.Android)
        {
            adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1014_Android);
        }
        else {
            adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1014);
        }


    }
    public void closePop() {
        
        // Also runs at the end of OnUseSkinClick. Resetting positionNextSkin makes the next
        // showing pick a skin afresh. isNext then decides between NextGame and RestartGame.
        positionNextSkin = -1;
        Debug.Log("点击了1");
        MainPlay.GetInstance().popNextSkin.SetActive(false);

        if (isNext)
        {
            Debug.Log("点击了111");
            JalvabexAdScript.CloseBannerWithAdkey();
            MainPlay.GetInstance().NextGame();

        }
        else
        {
            JalvabexAdScript.CloseBannerWithAdkey();
            MainPlay.GetInstance().RestartGame();
        }
           
        
    }

    public void ADCallBack()
    {
        // Resolved once per showing, so later ads keep counting toward the same skin; nothing
        // below runs if currentSkinInfo is null.
        if (positionNextSkin == -1) {
            positionNextSkin = getBehandSkin();
        }
        Debug.Log("播放"+ positionNextSkin);
        string argsStr = currentSkinInfo != null ? currentSkinInfo.default_lock_text_en : null;
        if (currentSkinInfo !=null)
        {
            // For 累积广告 the count comes from GetAdCount and is not raised here. The text reads like
            // "2/3 GET", and reaching the goal swaps the button sprite and listener to
            // OnUseSkinClick.
            if (currentSkinInfo.itemTypeName.Equals("累积广告"))
            {
                string[] str = argsStr.Split('/');
                if (JalvabexAdScript.GetAdCount() >= int.Parse(str[1]))
                {

                    Text  label_text_new_use = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>();
                    label_text_new_use.text = JalvabexAdScript.GetAdCount().ToString()+"/"+ str[1]+" GET";
                   
                    Debug.Log("进来了");
                    Button_Ads_Bt.GetComponent<Image>().sprite= Resources.Load("pop_new_skin_use", typeof(Sprite)) as Sprite;
                    Button_Ads_Bt.onClick.RemoveAllListeners();
                    Button_Ads_Bt.onClick.AddListener(OnUseSkinClick);
                }
                else {
                    Text  label_text_new_use = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>();
                    label_text_new_use.text = JalvabexAdScript.GetAdCount().ToString() + "/" + str[1]+" GET";

                }



            }
            else
            {
                Debug.Log("调用了");
                // Other types raise the active count keyed by positionNextSkin before comparing
                // it. 热门皮肤 uses a fixed goal of 5. Reaching the goal also opens the GameUtils
                // window for the skin.
                adScript.AdActiveCountAdd(positionNextSkin);

                if (currentSkinInfo.itemTypeName.Equals("热门皮肤"))
                {
                    argsStr = "ADS0/5";
                }

                string[] str = argsStr.Split('/');
                if (JalvabexAdScript.GetActiveAdCount(positionNextSkin.ToString()) >= int.Parse(str[1]))

                {
                    Text  label_text_new_use = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>();
                    label_text_new_use.text = JalvabexAdScript.GetActiveAdCount(positionNextSkin.ToString()).ToString() + "/" + str[1]+" GET";

                    Debug.Log("进来了");
                    Button_Ads_Bt.GetComponent<Image>().sprite = Resources.Load("pop_new_skin_use", typeof(Sprite)) as Sprite;

                    Button_Ads_Bt.onClick.RemoveAllListeners();
                    Button_Ads_Bt.onClick.AddListener(OnUseSkinClick);

                    GameUtils.Instance().showGetNewPopWindow(GameUtils.TYPE_SEE_ADS, positionNextSkin);
                }
                else
                {
                    Text  label_text_new_use = GameObject.Find("Canvas_ShowSkinNext/Button_Ads_Bt/text_new_use").GetComponent<Text>();
                    label_text_new_use.text = JalvabexAdScript.GetActiveAdCount(positionNextSkin.ToString()).ToString() + "/" + str[1]+" GET";

                }
            }
        }
       
    }
    /// <summary>
    /// Returns the 1-based index of the locked ad-gated skin with the fewest ads left, or -1 if
    /// there is none. A skin needing exactly one more ad is taken at once. Otherwise the strict
    /// comparison keeps the earliest of equal counts, and skins needing 200 or more are never
    /// chosen. E.g. remaining 3, 2, 2 at indexes 0, 1, 2 return 2. It also sets currentSkinInfo and
    /// passes the result to setNextShowSkin.
    /// </summary>
    public int getBehandSkin()
    {
        string argsStr = null;
        int behandSkin = -1;
        int neededAdsCount = 200;
        Data.ItemManager itemManager = Resources.Load<Data.ItemManager>("DataAssets/Item");
        for (int i = 0; i < itemManager.dataArray.Length; i++)
        {
            
            Data.Item temp = itemManager.dataArray[i];
            argsStr = temp.default_lock_text_en;
            if (temp.itemTypeName.Equals("累积广告"))
            {
                string[] str = argsStr.Split('/');
                if (JalvabexAdScript.GetAdCount() < int.Parse(str[1]))
                {
                    int needAdCount = int.Parse(str[1])- JalvabexAdScript.GetAdCount();
                    

                    if (needAdCount == 1)
                    {
                        behandSkin = (i + 1);
                        neededAdsCount = 1;
                        currentSkinInfo = temp;
                        break;
                    }
                    else {
                        if (neededAdsCount > needAdCount) {
                            neededAdsCount = needAdCount;
                            behandSkin = (i + 1);
                            currentSkinInfo = temp;
                        }
                    }
                }

            }
            else if (temp.itemTypeName.Equals("主动广告")|| temp.itemTypeName.Equals("热门皮肤"))
            {
                // Active counts are keyed by the 1-based index as a string, the same key
                // ADCallBack later raises through positionNextSkin.
                int activeCount = JalvabexAdScript.GetActiveAdCount((i + 1).ToString());
                if (temp.itemTypeName.Equals("热门皮肤"))
                {
                    argsStr = "ads0/5";
                }
               
                string[] str = argsStr.Split('/');
                if (JalvabexAdScript.GetActiveAdCount((i + 1).ToString()) < int.Parse(str[1]))
                {
                    int needAdCount =
                        int.Parse(str[1]) - activeCount;
                    if (needAdCount == 1) {
                        neededAdsCount = 1;
                        behandSkin = (i + 1);
                        currentSkinInfo = temp;
                        break;
                    }
                    else {
                        if (neededAdsCount > needAdCount)
                        {
                            neededAdsCount = needAdCount;
                            behandSkin = (i + 1);
                            currentSkinInfo = temp;
                        }
                    }
                }
            }
        }
        JalvabexAdScript.setNextShowSkin(behandSkin);
        return behandSkin;
    }
    /// <summary>
    /// Listener set by ADCallBack once the goal is met: saves positionNextSkin as the ball skin,
    /// then closes the pop-up and continues.
    /// </summary>
    void OnUseSkinClick() {

        BallBean.SaveSkin(positionNextSkin);
        closePop();
    }
    
	public void OnNext()
    {
        isNext = true;
        if (getBehandSkin()!= -1 && !JalvabexAdScript.IsNoAd())
        {
            MainPlay.GetInstance().showNextSkinPop();
            Button_Ads_Bt.onClick.RemoveAllListeners();
            Button_Ads_Bt.onClick.AddListener(OnSureClick);
            Invoke("showCloseBt",2);
        }
        else
        {

            JalvabexAdScript.CloseBannerWithAdkey();
            MainPlay.GetInstance().NextGame();
        }
    }
    /// <summary>
    /// Runs 2 seconds after the pop-up opens; does nothing if MainPlay's closePop reference is
    /// null.
    /// </summary>
    public void showCloseBt() {
        if (MainPlay.GetInstance().closePop != null)
        {
            MainPlay.GetInstance().closePop.SetActive(true);
        }

    }
	public void OnSelectLevel()
	{
        JalvabexAdScript.CloseBannerWithAdkey();
        SceneManager.LoadScene("LevelScrollViewScene", LoadSceneMode.Single);
	}

}
