/*
 * Turns a level-select item into a button. Start adds a UIEventListener and a BoxCollider if they
 * are missing. It wires a click only when the highest reached level is at least paramStr, and that
 * click stores the level and loads MainPlayScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CubeEventItemBind : MonoBehaviour
{
    private GameObject itemObj;
    private BoxCollider boxCollider;
    /// <summary>
    /// Number of the level this item opens, set per item in the inspector.
    /// </summary>
    public int paramStr=1;
    public GameObject ItemObj
    {
        get { return itemObj; }
        set { itemObj = value; }
    }
    public void OnClickCubeItem(BaseEventData data = null)
    {


    }
    void Awake()
    {
    }
    void Start()
    {
        //获取组件
        itemObj = gameObject;
        if (itemObj.GetComponent<UIEventListener>() == null)
        {
            itemObj.AddComponent<UIEventListener>();
        }
        boxCollider = itemObj.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            boxCollider = itemObj.AddComponent<BoxCollider>();
        }
       
        if (LevelBean.GetLevelMax() >= this.paramStr)
        {
            UIEventListener.Get(itemObj).onClick = loadPlayScene;
            // For levels 55 and above the collider stays off for one second. Invoke then calls
            // ONEnable by its string name, so renaming that method would stop the collider coming
            // back on.
            if (this.paramStr >= 55)
            {
                boxCollider.enabled = false;
                Invoke("ONEnable", 1f);
            }

        }
    }

    public void loadPlayScene(GameObject obj)
    {
        LevelBean.CurrentLevel = this.paramStr;
        SceneManager.LoadScene("MainPlayScene");

    }
    public void ONEnable()
    {
        boxCollider.enabled = true;
    }


}
