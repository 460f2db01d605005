/*
 * Sets up one skin cell and handles its clicks. Start reads iteminfo and, by itemTypeName, shows
 * the cell unlocked or locked. The 免费 type is always unlocked. The 通关 type unlocks by level
 * reached, and the ad types unlock by ad counts. An unlocked cell gets a "USE" button wired to
 * setBallStatus. A locked cell gets a lock or video icon with a progress label. Locked active-ad
 * cells send clicks to showActiveAds, whose callback ADCallBack raises this skin's count and
 * unlocks the cell in place once the goal is met. The static selectBalls list holds the cells
 * drawn as selected, so setBallStatus can reset them before marking itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Data;
using System;

public class PifuCubeEventItemBind : MonoBehaviour {

	/// <summary>
	/// Must be assigned before Start runs, which reads itemTypeName and default_lock_text_en from
	/// it.
	/// </summary>
	public Data.Item iteminfo;//cube每一个玩具信息

	 /// <summary>
	 /// Set to this GameObject in Start, so lookups through itemObj and through this.gameObject
	 /// reach the same children.
	 /// </summary>
	 private GameObject itemObj;//cube物体
    private GameObject bt_zhuangbei;
    /// <summary>
    /// Static and shared by every cell: each Start overwrites it, so showActiveAds and ADCallBack
    /// use the component of whichever cell started last.
    /// </summary>
    static private JalvabexAdScript adScript;
    /// <summary>
    /// Number of this skin. It is compared with BallBean.GetSkin and saved through SaveSkin. As a
    /// string it keys the active ad count and forms the analytics event name.
    /// </summary>
    public int paramStr = 1;


    public GameObject ItemObj
	{
		get { return itemObj; }
		set { itemObj = value; }
	}

	public void OnClickCubeItem(BaseEventData data = null)
	{
		
	}
    /// <summary>
    /// Cells currently shown as selected; setBallStatus resets all of them and then leaves only
    /// itself in the list.
    /// </summary>
    static private List<GameObject> selectBalls = new List<GameObject>();
    void Awake()
    {
        // Every cell's Awake replaces the shared list with an empty one, dropping whatever earlier
        // cells had added.
        PifuCubeEventItemBind.selectBalls = new List<GameObject>();
        PifuCubeEventItemBind.selectBalls.Clear();
    }
	void Start ()
	{

		itemObj = this.gameObject;
        // Reuses the ad component already on the object or adds one, so the static field never
        // ends up null here.
        adScript = itemObj.GetComponent<JalvabexAdScript>();
        if (adScript == null)
        {
            adScript = itemObj.AddComponent<JalvabexAdScript>();
        }
        adScript = itemObj.GetComponent<JalvabexAdScript>();

        // Ensures the cell root has a UIEventListener; the click handlers below are attached to
        // the zhuangbei_texture child instead.
        if (itemObj.GetComponent<UIEventListener>() == null)
        {
                 
            itemObj.AddComponent<UIEventListener>();
        }
       
		// Default locked look before the type switch: the label shows the raw lock text, the
		// status icon is on, and the selection marker and level text are off. Each branch below
		// changes only what differs. An itemTypeName matching no branch keeps this look with no
		// click handler from this code.
		UILabel lab_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
        lab_text.text = iteminfo.default_lock_text_en;
            itemObj.transform.Find("select_pifu").gameObject.SetActive(false);
        itemObj.transform.Find("bottom_bt_label").gameObject.SetActive(true);
        itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(true);
        itemObj.transform.Find("level_text_gui").gameObject.SetActive(false);
      
		// The 免费 type needs no condition: yellow background, USE label, and a click selects the
		// skin.
		if (iteminfo.itemTypeName.Equals ("免费")) 
		{
			itemObj.transform.Find ("pifu_status_icon").gameObject.SetActive(false);

			UITexture bg_texture = this.gameObject.transform.Find ("zhuangbei_texture").GetComponent<UITexture> ();
			bg_texture.mainTexture = Resources.Load ("pifu_yellow_bg", typeof(Texture)) as Texture;
			
            UIEventListener.Get(itemObj.transform.Find("zhuangbei_texture").gameObject).onClick = setBallStatus;

			itemObj.transform.Find("bottom_bt_label").gameObject.SetActive(true);
            UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
                label_text.text = "USE";

		}
	
		else if (iteminfo.itemTypeName.Equals ("通关")) {
          
            // The 通关 type keeps the required level after the first five characters of its lock
            // text; e.g. "abcde12" gives 12. A text of five characters or fewer, or a rest that is
            // not a non-negative integer, throws here.
            string defaultTextEn=  iteminfo.default_lock_text_en;
            string levelText = defaultTextEn.Substring(5, defaultTextEn.Length - 5);
            uint levelTextUint = uint.Parse(levelText);
            // The cell unlocks when the required level is at most LevelBean.GetLevelMax().
            // Otherwise only the lock icon is shown, and this code sets no click handler.
            if (levelTextUint <= LevelBean.GetLevelMax())
            {

                itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(false);
                itemObj.transform.Find("bottom_bt_label").gameObject.SetActive(true);

                UITexture bg_texture = this.gameObject.transform.Find("zhuangbei_texture").GetComponent<UITexture>();
                bg_texture.mainTexture = Resources.Load("pifu_yellow_bg", typeof(Texture)) as Texture;
                UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
                label_text.text = "USE";

                UIEventListener.Get(itemObj.transform.Find("zhuangbei_texture").gameObject).onClick = setBallStatus;


            }
            else {

                itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(true);
                UITexture icon_text = this.gameObject.transform.Find("pifu_status_icon").GetComponent<UITexture>();
                icon_text.mainTexture = Resources.Load("lock", typeof(Texture)) as Texture;

            }

        } else if (iteminfo.itemTypeName.Equals("累积广告"))
        {
            // For 累积广告 the lock text is split on '/' and str[1] is the goal for
            // JalvabexAdScript.GetAdCount. Without a '/' followed by an integer, the indexing or
            // parsing throws. IsNoAd unlocks the cell whatever the count.
            string[] str = iteminfo.default_lock_text_en.Split('/');

            if (JalvabexAdScript.GetAdCount() >= int.Parse(str[1]) || JalvabexAdScript.IsNoAd ())
            {
                
                itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(false);
                itemObj.transform.Find("bottom_bt_label").gameObject.SetActive(true);

                UITexture bg_texture = this.gameObject.transform.Find("zhuangbei_texture").GetComponent<UITexture>();
                bg_texture.mainTexture = Resources.Load("pifu_yellow_bg", typeof(Texture)) as Texture;
                UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
                label_text.text = "USE";

                UIEventListener.Get(itemObj.transform.Find("zhuangbei_texture").gameObject).onClick = setBallStatus;

            }
            else
            {
                // Locked cells of this type get the lock icon and a progress label, but no click
                // handler.
                itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(true);
                UITexture icon_text = this.gameObject.transform.Find("pifu_status_icon").GetComponent<UITexture>();
                icon_text.mainTexture = Resources.Load("lock", typeof(Texture)) as Texture;
                UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
                // Label is the first three characters of the part before '/', then the current
                // count, then the goal. For example, "abc/3" with a count of 1 shows "abc1/3". If
                // that part is shorter than three characters, Substring throws.
                label_text.text = str[0].Substring(0,3)+JalvabexAdScript.GetAdCount()+"/"+str[1];

            }

           

        } else if (iteminfo.itemTypeName.Equals("主动广告")|| iteminfo.itemTypeName.Equals("热门皮肤"))
        {
            // Both types use a per-skin count keyed by paramStr. 热门皮肤 ignores its lock text and
            // always needs 5, from the fixed "ads0/5".
            string argsStr;
            if (iteminfo.itemTypeName.Equals("热门皮肤")) {
                argsStr = "ads0/5";
            }
            else {
                argsStr = iteminfo.default_lock_text_en;
            }
            string[] str = argsStr.Split('/');
            // Unlocked once this skin's active count reaches str[1], or when IsNoAd is true.
            if (JalvabexAdScript.GetActiveAdCount( paramStr.ToString())>= int.Parse(str[1]) || JalvabexAdScript.IsNoAd())
            {
                itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(false);
                itemObj.transform.Find("bottom_bt_label").gameObject.SetActive(true);

                UITexture bg_texture = this.gameObject.transform.Find("zhuangbei_texture").GetComponent<UITexture>();
                bg_texture.mainTexture = Resources.Load("pifu_yellow_bg", typeof(Texture)) as Texture;
                UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
                label_text.text = "USE";

                UIEventListener.Get(itemObj.transform.Find("zhuangbei_texture").gameObject).onClick = setBallStatus;
            }
            else {

                // Locked: video icon and a label like "ads2/5" for a 热门皮肤 cell at count 2. A click
                // plays an ad through showActiveAds instead of selecting.
                itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(true);
                UITexture icon_text = this.gameObject.transform.Find("pifu_status_icon").GetComponent<UITexture>();
                icon_text.mainTexture = Resources.Load("video", typeof(Texture)) as Texture;
                UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
               
                label_text.text = str[0].Substring(0, 3) + JalvabexAdScript.GetActiveAdCount(paramStr.ToString()) + "/" + str[1];
                
                UIEventListener.Get(itemObj.transform.Find("zhuangbei_texture").gameObject).onClick = showActiveAds;
            }
               
           

        }
        // Runs after any branch and ignores the lock state. If BallBean.GetSkin matches this
        // cell's paramStr, the button and label hide and the selection marker shows. The cell also
        // joins selectBalls, so a later setBallStatus can deselect it.
        if (BallBean.GetSkin() == paramStr)
        {
            this.gameObject.transform.Find("bottom_bt_label").gameObject.SetActive(false);
            this.gameObject.transform.Find("zhuangbei_texture").gameObject.SetActive(false);
            this.gameObject.transform.Find("select_pifu").gameObject.SetActive(true);
            selectBalls.Add(itemObj);
        }
        
    }

    

    /// <summary>
    /// Click handler of an unlocked cell. It resets every cell in selectBalls to the unselected USE
    /// look and saves paramStr through BallBean.SaveSkin. It then reports
    /// USER_SKIN_CLICK_&lt;paramStr&gt; with the device id and makes this cell the only selected
    /// one. The obj argument is not read.
    /// </summary>
    public void setBallStatus(GameObject obj) {
        foreach (GameObject gameBallButton in selectBalls) {

            gameBallButton.transform.Find("zhuangbei_texture").gameObject.SetActive(true);
            gameBallButton.transform.Find("select_pifu").gameObject.SetActive(false);
            gameBallButton.transform.Find("bottom_bt_label").gameObject.SetActive(true);

            UITexture bg_texture = gameBallButton.transform.Find("zhuangbei_texture").GetComponent<UITexture>();
            bg_texture.mainTexture = Resources.Load("pifu_yellow_bg", typeof(Texture)) as Texture;
            UILabel label_text = gameBallButton.transform.Find("bottom_bt_label").GetComponent<UILabel>();
            label_text.text = "USE";
        }

        BallBean.SaveSkin(paramStr);
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("DEVICE_ID", TalkingDataGA.GetDeviceId());
        TalkingDataGA.OnEvent("USER_SKIN_CLICK_"+paramStr.ToString(), dic);

        // Clear before Add so the list holds exactly this cell after a selection.
        selectBalls.Clear();
        selectBalls.Add(gameObject);
        // Sets the background before hiding it, so the button already has the yellow texture when
        // a later selection elsewhere shows it again.
        UITexture bg_texturens = this.gameObject.transform.Find("zhuangbei_texture").GetComponent<UITexture>();
        bg_texturens.mainTexture = Resources.Load("pifu_yellow_bg", typeof(Texture)) as Texture;
        this.gameObject.transform.Find("bottom_bt_label").gameObject.SetActive(false);
        this.gameObject.transform.Find("zhuangbei_texture").gameObject.SetActive(false);
        this.gameObject.transform.Find("select_pifu").gameObject.SetActive(true);
    }
    /// <summary>
    /// Click handler of a locked active-ad cell. The lock text picks one ad key, taking the
    /// _Android field on Android and the plain field on any other platform. Each branch passes
    /// ADCallBack as the callback to the static adScript, and adKey keeps the field's name for the
    /// analytics event.
    /// </summary>
    public void showActiveAds(GameObject obj) {
         string adKey;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Any platform other than Android, the editor included, takes the second branch and is
        // reported as "IOS".
        if (Application.platform == RuntimePlatform.Android)
        {
            dic.Add("PLATFORM", "Android");
            if (iteminfo.default_lock_text_en.Equals("moon sun")) {
                adKey = "ads_key_1002_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1002_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("hat"))
            {
                adKey = "ads_key_1003_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1003_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("cookies"))
            {
                adKey = "ads_key_1004_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1004_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("batman"))
            {
                adKey = "ads_key_1005_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1005_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("car"))
            {
                adKey = "ads_key_1006_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1006_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("fruit"))
            {
                adKey = "ads_key_1007_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1007_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("Christmas"))
            {
                adKey = "ads_key_1008_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1008_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("cat&dog"))
            {
                adKey = "ads_key_1009_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1009_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("penguin"))
            {
                adKey = "ads_key_1010_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1010_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("mushroom"))
            {
                adKey = "ads_key_1011_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1011_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("monkey"))
            {
                adKey = "ads_key_1012_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1012_Android);
            }
            else if (iteminfo.default_lock_text_en.Equals("robot"))
            {
                adKey = "ads_key_1013_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1013_Android);
            }
            else
            {
                // A lock text matching none of the names falls back to the 1003 key.
                adKey = "ads_key_1003_Android";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1003_Android);
            }
        }
        else {
            dic.Add("PLATFORM", "IOS");
            if (iteminfo.default_lock_text_en.Equals("moon sun"))
            {
                adKey = "ads_key_1002";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1002);
            }
            else if (iteminfo.default_lock_text_en.Equals("hat"))
            {
                adKey = "ads_key_1003";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1003);
            }
            else if (iteminfo.default_lock_text_en.Equals("cookies"))
            {
                adKey = "ads_key_1004";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1004);
            }
            else if (iteminfo.default_lock_text_en.Equals("batman"))
            {
                adKey = "ads_key_1005";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1005);
            }
            else if (iteminfo.default_lock_text_en.Equals("car"))
            {
                adKey = "ads_key_1006";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1006);
            }
            else if (iteminfo.default_lock_text_en.Equals("fruit"))
            {
                adKey = "ads_key_1007";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1007);
            }
            else if (iteminfo.default_lock_text_en.Equals("Christmas"))
            {
                adKey = "ads_key_1008";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1008);
            }
            else if (iteminfo.default_lock_text_en.Equals("cat&dog"))
            {
                adKey = "ads_key_1009";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1009);
            }
            else if (iteminfo.default_lock_text_en.Equals("penguin"))
            {
                adKey = "ads_key_1010";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1010);
            }
            else if (iteminfo.default_lock_text_en.Equals("mushroom"))
            {
                adKey = "ads_key_1011";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1011);
            }
            else if (iteminfo.default_lock_text_en.Equals("monkey"))
            {
                adKey = "ads_key_1012";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1012);
            }
            else if (iteminfo.default_lock_text_en.Equals("robot"))
            {
                adKey = "ads_key_1013";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1013);
            }
            else
            {
                // Same fallback as on Android: unmatched lock texts use the plain 1003 key.
                adKey = "ads_key_1003";
                adScript.ShowAdWithCallback(ADCallBack, JalvabexAdScript.ads_key_1003);
            }
        }
        
        // The event is sent right after ShowAdWithCallback returns, whatever the callback later
        // does; e.g. "cookies" on Android gives ADS_POINT_ads_key_1004_Android.
        dic.Add("DEVICE_ID", TalkingDataGA.GetDeviceId());
        TalkingDataGA.OnEvent("ADS_POINT_" + adKey, dic);
        

    }

    /// <summary>
    /// Callback given to ShowAdWithCallback by showActiveAds. It adds one to this skin's active
    /// count through adScript and rebuilds the progress label from the new count. If the goal is
    /// met, it switches the cell to the USE look wired to setBallStatus. Unlike Start it does not
    /// check IsNoAd. The closing GameUtils window opens whether or not the goal was reached.
    /// </summary>
    public void ADCallBack() {
        MonoBehaviour.print("unity-->调用了回调ADCallBack主动广告--->");
        adScript.AdActiveCountAdd(paramStr);
        // Goal rules match Start: 热门皮肤 uses "ads0/5", other types use their lock text.
        string argsStr;
        if (iteminfo.itemTypeName.Equals("热门皮肤"))
        {
            argsStr = "ads0/5";
        }
        else
        {
            argsStr = iteminfo.default_lock_text_en;
        }
        string[] str = argsStr.Split('/');
        UILabel label_text = this.gameObject.transform.Find("bottom_bt_label").GetComponent<UILabel>();
        // The label is written first and is overwritten with USE below when the goal is met; e.g.
        // going from 4 to 5 of "ads0/5" ends at USE.
        label_text.text = str[0].Substring(0, 3) + JalvabexAdScript.GetActiveAdCount(paramStr.ToString()) + "/" + str[1];
        if (JalvabexAdScript.GetActiveAdCount(paramStr.ToString()) >= int.Parse(str[1]))
        {
            itemObj.transform.Find("pifu_status_icon").gameObject.SetActive(false);
            itemObj.transform.Find("bottom_bt_label").gameObject.SetActive(true);

            UITexture bg_texture = this.gameObject.transform.Find("zhuangbei_texture").GetComponent<UITexture>();
            bg_texture.mainTexture = Resources.Load("pifu_yellow_bg", typeof(Texture)) as Texture;
           
            label_text.text = "USE";

            

            UIEventListener.Get(itemObj.transform.Find("zhuangbei_texture").gameObject).onClick = setBallStatus;
        }
        Debug.Log("广告播放成功，计数清0");
        GameUtils.Instance().showGetNewPopWindow(GameUtils.TYPE_SEE_ADS, iteminfo.itemId);
    }

}
