/*
 * Controls the level-select scene and its two tabs, levels and skins, finding each button by
 * object name. Awake binds NGUI click handlers and opens the skin tab at once when isSkin was set
 * before the scene loaded. Each tab switch swaps the tab textures, clears the shared Scroll View,
 * replaces its grid builder component with a newly configured one and resets the view's position
 * and clip region. Start fills the progress display toward the next skin award and makes sure a
 * JalvabexAdScript is present for the remove-ads button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;



public class LeveBtManager : MonoBehaviour
{

    GameObject bt_left_level;
    GameObject bt_self;
    /// <summary>
    /// Set by HomeCubeItem.clickSkins; read here in Awake and not cleared by this class.
    /// </summary>
    public static bool isSkin = false;
    JalvabexAdScript adScript;
    void Awake()
    {
        bt_left_level = GameObject.Find("all_level_left");
        UIEventListener.Get(bt_left_level).onClick = loadAllLevel;
        bt_self = GameObject.Find("all_level_self");
        UIEventListener.Get(bt_self).onClick = loadPiFu;
        UIEventListener.Get(GameObject.Find("back_home")).onClick = loadHomeScene;
        // The remove-ads handler uses adScript, which is assigned only in Start.
        UIEventListener.Get(GameObject.Find("back_home_right_level")).onClick = doPayNoads;
        if (isSkin)
        {
             loadPiFu(bt_self);
        }
    }

    public void loadHomeScene(GameObject obj)
    {
        SceneManager.LoadScene("WelcomeScene");
    }
    public void doPayNoads(GameObject obj)
    {
        Debug.Log("点击了");
        adScript.DoPay();
    }
    public void loadAllLevel(GameObject obj)
    {
        bt_left_level.GetComponent<UITexture>().mainTexture = Resources.Load("selet_level_btn_1", typeof(Texture)) as Texture;
        bt_self.GetComponent<UITexture>().mainTexture = Resources.Load("select_ball_btn_2", typeof(Texture)) as Texture;
        NguiGameManager2 oldLevelGrid = bt_left_level.GetComponent<NguiGameManager2>();
        // Children of Scroll View are removed before the new grid is added, so items from the two
        // tabs never pile up together.
        NGUITools.DestroyChildren(GameObject.Find("Scroll View").transform);
        if (oldLevelGrid != null)
        {
            // Destroy is deferred to the end of the frame, so the old and new grid components
            // briefly sit together on the same button.
            Destroy(bt_left_level.GetComponent<NguiGameManager2>());
        }
        NguiGameManager2 levelGrid = bt_left_level.AddComponent<NguiGameManager2>();
        levelGrid.xColumns = 3;
        levelGrid.yRow = 3;
        // Levels tab: 3 columns by 3 rows per page and 8 city groups, built from the level-unlock
        // and city-title prefabs.
        levelGrid.cityCount = 8;
        levelGrid.parentTransForm = GameObject.Find("Scroll View").transform;
        levelGrid.cityTitlePrefab = (GameObject)Resources.Load("LevelReloadPrefab/CityGuiItem", typeof(GameObject));
        levelGrid.gridPrefab = (GameObject)Resources.Load("LevelReloadPrefab/NguiLevelUnLock", typeof(GameObject));
        GameObject.Find("Scroll View").transform.position = new Vector3(0, 0, 0);
        UIPanel panel= GameObject.Find("Scroll View").GetComponent<UIPanel>();
        // Clip region centred at (0, -110), 640 wide and 900 high; the offset is zeroed to match
        // the reset position.
        panel.clipRange = new Vector4(0, -110, 640, 900);
        panel.clipOffset = new Vector2(0, 0);
    }

    public void loadPiFu(GameObject obj)
    {
        bt_left_level.GetComponent<UITexture>().mainTexture = Resources.Load("selet_level_btn_2", typeof(Texture)) as Texture;
        bt_self.GetComponent<UITexture>().mainTexture = Resources.Load("select_ball_btn_1", typeof(Texture)) as Texture;
        LevelPiFuScript oldSkinGrid = bt_self.GetComponent<LevelPiFuScript>();
        NGUITools.DestroyChildren(GameObject.Find("Scroll View").transform);
        if (oldSkinGrid != null)
        {
            Destroy(bt_self.GetComponent<LevelPiFuScript>());
        }
        LevelPiFuScript skinGrid = bt_self.AddComponent<LevelPiFuScript>();
        skinGrid.xColumns = 3;
        // The skins tab uses a single group of 3 columns by 17 rows and sets no city title prefab.
        skinGrid.yRow = 17;
        skinGrid.cityCount = 1;
        skinGrid.parentTransForm = GameObject.Find("Scroll View").transform;
        skinGrid.gridPrefab = (GameObject)Resources.Load("LevelReloadPrefab/NguiPiFuPrefab", typeof(GameObject));
        GameObject.Find("Scroll View").transform.position = new Vector3(0, 0, 0);
        UIPanel panel = GameObject.Find("Scroll View").GetComponent<UIPanel>();
        panel.clipRange = new Vector4(0, -110, 640, 900);
        panel.clipOffset = new Vector2(0, 0);
    }

    // Use this for initialization
    void Start()
    {
        //读取已经解锁数目
        int max = LevelBean.GetLevelMax() % 5;
        // A skin award comes every 5 levels: with GetLevelMax() at 12, max is 2 and both labels
        // show 3 left; at a multiple of 5, max is 0 and they show 5.
        GameObject.Find("libao_level_notify").GetComponent<UILabel>().text = "Distance from New Skin Award " + (5 - max) + " Passes";
        GameObject.Find("number_label").GetComponent<UILabel>().text = (5 - max) + "";
        // With max 0 the bar is left as it is; otherwise it loads texture load_yellow_<max> and
        // scales the bar's width by max, for example 2 for two of five levels.
        if (max != 0)
        {
            GameObject obj = GameObject.Find("load_yellow_bg");
            UITexture texture = obj.GetComponent<UITexture>();
            texture.mainTexture = Resources.Load("load_yellow_" + max, typeof(Texture)) as Texture;
            obj.transform.localScale = new Vector3(max, 1, 1);
            obj.transform.localPosition = new Vector3(-228, 465, 0);
        }

        

        // Adds JalvabexAdScript only when it is missing, so a second start doesn't add another
        // component.
        adScript = this.gameObject.GetComponent<JalvabexAdScript>();
        if (adScript == null)
        {
            adScript = this.gameObject.AddComponent<JalvabexAdScript>();
        }
        adScript = this.gameObject.GetComponent<JalvabexAdScript>();



    }

    // Update is called once per frame
    void Update()
    {

    }


}
