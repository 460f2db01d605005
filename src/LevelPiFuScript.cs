/*
 * Builds a paged grid of skin entries at startup. Start walks pages, rows and columns and numbers
 * each cell from 1. It places each cell with currectPosition plus a screen-width offset, then
 * fills its label, its two ball textures and its item record. currectPosition keeps startY in a
 * field, so the first cell of each page must be computed before the rest of that page.
 * onButtonClick swaps one child texture of a clicked grid cell, and the static GuiInstance holds
 * the last instance that ran Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;

public class LevelPiFuScript : MonoBehaviour
{
    static LevelPiFuScript guiInstance;
    public int xColumns;  //每行格子数
    public int yRow;     //每列格子数
    public int cityCount=0;
    public GameObject gridPrefab;
    private Vector3 currSpanPosition;
    public Transform parentTransForm;

    private Dictionary<int, string> levelBallMap = new Dictionary<int, string>();

    private int countNum = 50;   //总数 

    private float startY;      //控件的起始Y坐标

    //获得当前类的GUI实例
    public static LevelPiFuScript GuiInstance
    {
        get { return guiInstance; }
        set { guiInstance = value; }
    }

    // Use this for initialization
    void Awake()
    {
        guiInstance = this;
    }

    void Start()
    {
        for (int start = 0; start < cityCount; start++)
        {
            for (int k = 0; k < yRow; k++)
            {
                for (int i = 0; i < xColumns; i++)
                {
                    // Numbers cells from 1, page by page: with xColumns 3 and yRow 4, page 1, row
                    // 0, column 0 gives 0 + 1 + 12 = 13.
                    int index = k * xColumns + (i + 1) + xColumns * yRow * start;
                    if (index > countNum)
                    {
                        // This returns instead of breaking, so the first number above countNum
                        // also ends every remaining page.
                        return;
                    }
                    Vector3 position = currectPosition(i, k, start);  //返回控件的位置  
                    GameObject go = GameObject.Instantiate(gridPrefab, position, Quaternion.identity);
                    go.name = "NguiPifuPrefab_" + index;
                    // The parent is set before localPosition, so the adjusted position below is
                    // applied in the parent's space.
                    go.transform.SetParent(parentTransForm);

                    if ((Screen.width == 1125))
                    {
                        go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        // Width 1125 uses smaller cells and a 170-unit column step, and other
                        // widths use a 190-unit step; both add a fixed lift of 380 and move 5
                        // units lower per row.
                        position = new Vector3(position.x - 172 + i * 170, position.y - 5 * k + 380, 0);
                    }
                    else
                    {
                        go.transform.localScale = new Vector3(1f, 1f, 1);
                        position = new Vector3(position.x - 192 + i * 190, position.y - 5 * k + 380, 0);
                    }
                    go.transform.localPosition = position;  //返回控件的位置
                    go.transform.Find("level_text_gui").GetComponent<UILabel>().text = index.ToString();

                    // Texture show
                    UITexture ball1Texture = go.transform.Find("Texture_Ball1").GetComponent<UITexture>();
                    UITexture ball2Texture = go.transform.Find("Texture_Ball2").GetComponent<UITexture>();


                    PifuCubeEventItemBind bindItem = go.GetComponent<PifuCubeEventItemBind>();
                    if (bindItem == null)
                    {
                        bindItem = go.AddComponent<PifuCubeEventItemBind>();
                    }
                    bindItem.paramStr = index;


                    // Textures are found by cell number; for example, cell 13 loads skin/13-1 and
                    // skin/13-2.
                    ball1Texture.mainTexture = (Resources.Load("skin/" + index + "-1", typeof(Texture)) as Texture);
                    ball2Texture.mainTexture = (Resources.Load("skin/" + index + "-2", typeof(Texture)) as Texture);


                    // The item asset is loaded again for every cell.
                    ItemManager itemManager = Resources.Load<ItemManager>("DataAssets/Item");
                    if (itemManager != null && itemManager.dataArray != null && itemManager.dataArray.Length > 0)
                    {
                        // Cell numbers start at 1, so cell n reads entry n-1 of the item table.
                        bindItem.iteminfo = itemManager.dataArray[index - 1];

                        Transform item_name = go.transform.Find("level_ball_name");
                        item_name.GetComponent<UILabel>().text = bindItem.iteminfo.itemNameEn;
                    }

                }
            }

        }

    }

    /*	点击某个按钮所引发的方法    */
    public void onButtonClick(GameObject obj)   //这里的obj指的是gridPerfab
    {
        // Expects the clicked object to have a child named zhuangbei_texture that carries a
        // UITexture.
        Transform zhuangbei_texture = obj.transform.Find("zhuangbei_texture");
        zhuangbei_texture.GetComponent<UITexture>().mainTexture = (Resources.Load("level_icon_yellow_trans", typeof(Texture)) as Texture);


    }

    //根据二维数组的索引确定应该在什么位置放置控件
    public Vector3 currectPosition(float x, float y, float z)  //y代表的是行，x代表的是列
    {
        // The first cell of a page resets startY, and the other cells on that page read it. For a
        // non-1125 width with yRow 4 on page 1, startY is parentY - 10 - 910.
        if ((x == 0f) && (y == 0f))
        {
            if ((Screen.width == 1125))
            {
                startY = this.parentTransForm.position.y - 2 * yRow * z;
                if (Math.Abs(z) > 0.001f)
                {
                    startY = startY - 1.4f * z * 520;
                }
            }
            else
            {
                startY = this.parentTransForm.position.y - 2.5f * yRow * z;
                if (Math.Abs(z) > 0.001f)
                {
                    startY = startY - 1.4f * z * 650;
                }
            }
            return new Vector3(0, startY, 0);
        }

        if ((Screen.width == 1125))
        {
            // Columns are 2 units apart, starting at parentX - xColumns/2 + 1.5. Rows step down by
            // 200 at width 1125 and by 250 otherwise.
            return new Vector3(parentTransForm.position.x - xColumns / 2f + x + 1 * x + 1.5f, startY - y * 2 * 100, 0);
        }
        else
        {
            return new Vector3(parentTransForm.position.x - xColumns / 2f + x + 1 * x + 1.5f, startY - y * 2.5f * 100, 0);
        }
    }
}
