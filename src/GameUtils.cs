/*
 * Decides when to offer a new skin: showGetNewPopWindow scans the item table loaded from
 * Resources/DataAssets/Item and matches items by type id and by a progress count read from level
 * data or PlayerPrefs. For each match it opens a skin dialog and sends analytics events. It also
 * finds the current UI root, preferring an object named Canvas_NewSkin over one named Canvas. The
 * item table is loaded only by Instance(), so showGetNewPopWindow matches nothing until Instance()
 * has run once.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

public class GameUtils : MonoBehaviour
{
    /// <summary>
    /// Type ids compared with Item.type_id in showGetNewPopWindow; type 0 has no branch there, so
    /// it never opens a dialog.
    /// </summary>
    public static int TYPE_FREE_DEFAULT = 0;
    public static int TYPE_CROSS_NEW_LEVEL = 1;
    public static int TYPE_SEE_ADS = 2;
    public static int TYPE_COUNT_ADS = 3;
    public static int TYPE_SKIN_HOT = 4;
    private GameObject uiRoot = null;
    private static GameUtils _instance = null;
    /// <summary>
    /// Item table shared by all callers, loaded once, on the first Instance() call that finds no
    /// instance.
    /// </summary>
    private static ItemManager manager;
    public void Awake()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
    public static GameUtils Instance()
    {
        if (_instance == null)
        {
            manager = Resources.Load<ItemManager>("DataAssets/Item");
            _instance = new GameUtils();
        }
        return _instance;
    }

    public GameObject UiRoot
    {
        get { return GetUIRoot(); }
    }

    /// <summary>
    /// 获取当前移动端屏幕窗口根节点
    /// </summary>
    /// <returns></returns>
    private GameObject GetUIRoot()
    {
        try
        {
            
            // Both branches take the same steps, so the result is the same whether or not a Canvas
            // component exists: Canvas_NewSkin if found, else the object named Canvas. If neither
            // is found, the thrown exception is logged and null is returned.
            if (GameObject.FindObjectOfType<Canvas>() != null)
            {
                //如果没有皮肤状态则为其他
                if (GetUIRootNewSkinMain() == null)
                {
                    uiRoot = GameObject.Find("Canvas").gameObject;
                }
                else
                {
                    uiRoot = GetUIRootNewSkinMain();
                }
                return uiRoot;
            }
            else
            {
                if (GetUIRootNewSkinMain() == null)
                {
                    uiRoot = GameObject.Find("Canvas").gameObject;
                }
                else
                {
                    uiRoot = GetUIRootNewSkinMain();
                }
                return uiRoot;
            }

        }
        catch (System.Exception ex)
        {
            Debug.Log("获取根节点失败原因：" + ex);
        }
        return null;
    }

    /// <summary>
    /// 获取皮肤中默认的父容器UI
    /// </summary>
    /// <returns></returns>
    private GameObject GetUIRootNewSkinMain()
    {
        // GameObject.Find returns null when no object has this name, so .gameObject throws; the
        // catch logs it and returns null, which GetUIRoot reads as no skin canvas. A hit also
        // overwrites the uiRoot field.
        try
        {
            //查找皮肤中的资源
            uiRoot = GameObject.Find("Canvas_NewSkin").gameObject;
            return uiRoot;

        }
        catch (System.Exception ex)
        {
            Debug.Log("获取根节点失败原因：" + ex);
        }
        return null;
    }

    /// <summary>
    /// 跳转至新皮肤界面
    /// </summary>
    public void showGetNewPopWindow(int type,int position)
    {
        if (manager != null && manager.dataArray!=null)
        {
            // Every item is checked, so several items of one type can each open a dialog in a
            // single call.
            for (int i=0 ; i< manager.dataArray.Length ; i++)
            {
                Item item = manager.dataArray[i];
                if (item.type_id == type)
                {
                    if (type == TYPE_CROSS_NEW_LEVEL)
                    {
                        // Example: with GetLevelMax() returning 6, an item whose need_count is 5
                        // is shown.
                        if (LevelBean.GetLevelMax() - 1 == item.need_count)
                        {
                            Debug.Log(LevelBean.GetLevelMax() + ":" + item.itemId+ "：" + item.need_count);
                            showNewADSDialog(item);
                        }
                    }
                    else if(type == TYPE_SEE_ADS)
                    {
                        // position is 1-based: position 3 matches the item at index 2, and its
                        // counter is read from the PlayerPrefs key "3".
                        if (position == (i+1))
                        {
                            if (PlayerPrefs.GetInt((i + 1).ToString(),0) == item.need_count)
                            {
                                showNewADSDialog(item);
                            }
                        }
                    }else if(type == TYPE_COUNT_ADS)
                    {
                        // Shows the item only when the stored ad count equals need_count exactly,
                        // not when it is higher.
                        if (PlayerPrefs.GetInt("ADCount", 0) == item.need_count)
                        {
                            showNewADSDialog(item);
                        }
                    }
                    else if (type == TYPE_SKIN_HOT)
                    {
                        if (PlayerPrefs.GetInt("7", 0) == item.need_count)
                        {
                            showNewADSDialog(item);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 展示皮肤数据窗口
    /// </summary>
    private void showNewADSDialog(Item item)
    {

        Debug.Log("点击了================");
        // The dialog gets the item; confirming calls TestSure, which does nothing.
        new MessageBoxUISkin(new DialogPifuPop()
        {
            openType = OpenMessageTypeSkin.SureandCancle,
            onSure = TestSure
        },item);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("DEVICE_ID", TalkingDataGA.GetDeviceId());
        parameters.Add("ITEM_POSITION", item.itemId);
        TalkingDataGA.OnEvent("解锁"+item.itemName, parameters);
        Dictionary<string, object> countParameters = new Dictionary<string, object>();
        countParameters.Add("DEVICE_ID", TalkingDataGA.GetDeviceId());
        // skinCount() increments the stored counter before the event is sent, so the first skin
        // shown reports COUNT_NEW_SKIN1.
        TalkingDataGA.OnEvent("COUNT_NEW_SKIN" + skinCount(), countParameters);
    }

    public string skinCount()
    {
        // Each call adds one to the persistent counter and returns the new total, so even a call
        // made only to read the value changes it.
        PlayerPrefs.SetInt("COUNT_NEW_SKIN",PlayerPrefs.GetInt("COUNT_NEW_SKIN", 0)+1);
        return PlayerPrefs.GetInt("COUNT_NEW_SKIN", 0).ToString();
    }
    private void TestSure()
    {

    }
}
