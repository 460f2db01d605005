/*
 * Builds the level-select grid. Each city gets yRow rows of xColumns cells numbered in sequence,
 * plus a title above its first cell. Levels up to LevelBean.GetLevelMax() use the open prefab and
 * later ones use the locked prefab, and building stops past level 150. currectPosition computes
 * startY when called for a city's first cell and reuses it for that city's other cells, so cell
 * (0,0) must be placed first. Each cell gets a CubeEventItemBind that carries its level number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NguiGameManager2 : MonoBehaviour
{
    private static NguiGameManager2 guiInstance;

    //列数：X轴的个数
    public int xColumns;
    //行数：Y轴的个数
    public int yRow;

    //每个城市的关卡数
    public int cityCount;

    public GameObject gridPrefab;

    public GameObject cityTitlePrefab;

    private Vector3 currSpanPosition;

    //每次产生的布局用父类transform指向
    public Transform parentTransForm;

    private GameObject gridlockPrefab;

    private GameObject currentGridPrefab;

    public static NguiGameManager2 GuiInstance
    {
        get
        {
            return guiInstance;
        }

        set
        {
            guiInstance = value;
        }
    }

    /// <summary>
    /// Sets the shared instance and loads the locked-cell prefab before Start builds the grid.
    /// </summary>
    void Awake()
    {
        guiInstance = this;
        gridlockPrefab = (GameObject)Resources.Load("LevelReloadPrefab/NguiLevelLock", (typeof(GameObject)));
    }

    #region 点击按钮后的事件处理

    void ButtonClick(GameObject button)
    {
        SceneManager.LoadScene("PlayScene");
    }
    #endregion

    #region 加载每个关卡的布局界面
    void Start()
    {
        // The flag is used once: when set, grid building is skipped for this load and the flag is
        // cleared.
        if (LeveBtManager.isSkin)
        {
            LeveBtManager.isSkin = false;
            return;
        }

        for (int i = 0; i < cityCount; i++)
        {
            for (int j = 0; j < yRow; j++)
            {
                for (int k = 0; k < xColumns; k++)
                {
                    // Level numbers are 1-based. With 3 columns and 4 rows, city i=1, row j=2,
                    // column k=0 gives 2*3+1+12 = 19.
                    int levelNumber = (j * xColumns + (k + 1)) + xColumns * yRow * i;
                    // Cleared levels and the highest reached level both use the open prefab; only
                    // the highest hides icon_right_ok further down.
                    if (levelNumber < LevelBean.GetLevelMax())
                    {
                        currentGridPrefab = gridPrefab;
                    }
                    else if (levelNumber == LevelBean.GetLevelMax())
                    {
                        currentGridPrefab = gridPrefab;
                    }
                    else
                    {
                        currentGridPrefab = gridlockPrefab;
                    }
                    Vector3 temp;
                    GameObject gridChild;

                    if (k == 0 && j == 0)
                    {
                        //NGUI的几个坐标
                        Vector3 currectPositionCity = currectPosition(k, j, i);

                        GameObject cityTitle = Instantiate(cityTitlePrefab, currectPositionCity, Quaternion.identity);

                        cityTitle.transform.SetParent(parentTransForm);
                        cityTitle.transform.localScale = new Vector3(1, 1, 1);

                        // The title is placed 280 units above its city's first cell.
                        currectPositionCity = new Vector3(currectPositionCity.x, currectPositionCity.y + 280, 0);
                        cityTitle.transform.localPosition = currectPositionCity;

                        cityTitle.transform.Find("city_lable_text").GetComponent<UILabel>().text = "City" + (i + 1);
                    }

                    // Returns from Start itself, ending every loop; a city whose first cell is
                    // past 150 still gets its title.
                    if (levelNumber > 150)
                    {
                        return;
                    }

                    //NGUI的几个坐标
                    temp = currectPosition(k, j, i);
                    gridChild = Instantiate(currentGridPrefab, temp, Quaternion.identity);

                    gridChild.transform.SetParent(parentTransForm);

                    // Custom backgrounds exist only for cleared levels 1 through 9.
                    if (levelNumber < LevelBean.GetLevelMax() && (levelNumber <= 9))
                    {
                        gridChild.transform.Find("level_bg").GetComponent<UI2DSprite>().sprite2D = Resources.Load("LevelBg/level_bg" + levelNumber, typeof(Sprite)) as Sprite;

                    }
                    if (levelNumber == LevelBean.GetLevelMax())
                    {
                        gridChild.transform.Find("icon_right_ok").gameObject.SetActive(false);
                    }

                    //2017-11-18 限制导航栏高度
                    if ((Screen.width == 1125))
                    {
                        gridChild.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        // On a 1125-wide screen, column k shifts by k*170-172 at scale 0.8; k=2
                        // gives +168. Otherwise it shifts by k*190-192.
                        temp = new Vector3(temp.x - 172 + k * 170, temp.y - 5 * j + 280, 0);
                    }
                    else
                    {
                        gridChild.transform.localScale = new Vector3(1, 1, 1);
                        temp = new Vector3(temp.x - 192 + k * 190, temp.y - 5 * j + 280, 0);
                    }
                    gridChild.transform.localPosition = temp;

                    gridChild.transform.Find("level_text_gui").GetComponent<UILabel>().text = levelNumber.ToString();

                    //2017-9-16 绑定响应
                    CubeEventItemBind cubeEventBind = gridChild.GetComponent<CubeEventItemBind>();
                    if (cubeEventBind == null)
                    {
                        cubeEventBind = gridChild.AddComponent<CubeEventItemBind>();
                    }
                    cubeEventBind.paramStr = levelNumber;
                }
            }
        }
    }

    /// <summary>
    /// Shared between calls: written by the (0,0) call for each city and read by that city's other
    /// cells.
    /// </summary>
    float startY;
    /// <summary>
    /// 根据索引位置，返回物体应该的位置
    /// </summary>
    /// <returns>The positon.</returns>
    /// <param name="x">宽度方向 列</param>
    /// <param name="y">高度方向 行</param>
    public Vector3 currectPosition(float x, float y, float z)
    {
        // A tolerance test, so (0,0) is recognised even though the indices arrive as floats.
        if (System.Math.Abs(x) < 0.001f && System.Math.Abs(y) < 0.001f)
        {

            //带右侧图标
            if (Screen.width == 1125)
            {
                // Example with yRow 4 and city z=1 on a 1125-wide screen: startY = parent.y - 8 -
                // 728 = parent.y - 736. Otherwise it is parent.y - 10 - 910.
                startY = parentTransForm.position.y - 2 * yRow * z;
                if (System.Math.Abs(z) > 0.001f)
                {
                    startY -= (1.4f * z) * 520;
                }
            }
            else
            {
                startY = parentTransForm.position.y - 2.5f * yRow * z;
                if (System.Math.Abs(z) > 0.001f)
                {
                    startY -= (1.4f * z) * 650;
                }
            }


            return new Vector3(0, startY, 0);
        }
        else
        {
            //增加菜单栏高度，2017-11-18
            if (Screen.width == 1125)
            {
                // x = parent.x - xColumns/2 + 2x + 1.5, and each row sits 200 units below startY,
                // or 250 units on other screen widths.
                return new Vector3(parentTransForm.position.x - xColumns / 2f + x + 1f * x + 1.5f, startY - y * 2 * 100, 0);
            }
            else
            {
                return new Vector3(parentTransForm.position.x - xColumns / 2f + x + 1f * x + 1.5f, startY - y * 2.5f * 100, 0);

            }
        }
    }
    #endregion
}
