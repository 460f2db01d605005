/*
 * Builds and runs a skin-offer popup. The constructor instantiates a prefab under the UI root,
 * sizes it to its anchors and loads two preview sprites named after the item's id. It also hooks
 * up both buttons. The left button only closes the popup. The right button saves the item id as
 * the chosen skin, calls the dialog's onCancel if one is set, then closes. ADCallBack shows the ad
 * count for key 7 against a target of 5 on the left label, and restyles the right button once the
 * target is reached.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MessageBoxUISkin
{
    GameObject messageBox;
    Button m_sureBtn;
    Button m_cancelBtn;
    Text sureBtnTxt;
    Text cancleBtnTxt;
    DialogPifuPop m_dialogInfo;
    Data.Item item;

    int newSkinPosition = 1;

    public MessageBoxUISkin(object val,Data.Item item)
    {

        this.item = item;
        messageBox = UnityEngine.Object.Instantiate(Resources.Load("LevelReloadPrefab/ads_pop_new_skin")) as GameObject;
        messageBox.transform.parent = GameUtils.Instance().UiRoot.transform;
        messageBox.transform.localPosition = Vector3.zero;
        messageBox.transform.localScale = Vector3.one;
        m_sureBtn =messageBox.transform.Find("Button_Left").GetComponent<Button>();
        m_cancelBtn = messageBox.transform.Find("Button_Right").GetComponent<Button>();

        var ball_hot1 = messageBox.transform.Find("ball_hot1").GetComponent<Image>();
        // Sprites are looked up as skin/<itemId>-1 and skin/<itemId>-2. If one is missing, the
        // `as` cast leaves the image's sprite null.
        ball_hot1.sprite = Resources.Load("skin/" + item.itemId + "-1", typeof(Sprite)) as Sprite;

        var ball_hot2 = messageBox.transform.Find("ball_hot2").GetComponent<Image>();
        ball_hot2.sprite = Resources.Load("skin/" + item.itemId + "-2", typeof(Sprite)) as Sprite;

        sureBtnTxt = messageBox.transform.Find("Button_Left/text_ok").GetComponent<Text>();
        cancleBtnTxt = messageBox.transform.Find("Button_Right/text_use_pifu").GetComponent<Text>();

        // A direct cast, so a val of any other type throws InvalidCastException.
        m_dialogInfo = (DialogPifuPop)val;


        m_sureBtn.onClick.AddListener(OnSureClick);
        m_cancelBtn.onClick.AddListener(OnCancelClick);
        RectTransform rectTran= messageBox.GetComponent<RectTransform>();
        // Zero offsets make the popup's rect match its anchors exactly.
        rectTran.offsetMin = new Vector2(0, 0);
        rectTran.offsetMax = new Vector2(0, 0);
    }

    void OnSureClick()
    {
        ClosePanel();
    }

    void OnCancelClick()
    {
        BallBean.SaveSkin(item.itemId);
        if (m_dialogInfo.onCancel != null)
        {
            m_dialogInfo.onCancel();
        }
        ClosePanel();
    }

    void ClosePanel()
    {
        UnityEngine.Object.Destroy(messageBox);
    }

    public void ADCallBack()
    {
        string[] sArray = "ADS0/5".Split('/');
        // The label is the first three characters of "ADS0" followed by count/5. Example: a count
        // of 2 shows ADS2/5.
        sureBtnTxt.text = sArray[0].Substring(0, 3) + JalvabexAdScript.GetActiveAdCount("7").ToString() + "/" + sArray[1];
        if (JalvabexAdScript.GetActiveAdCount("7") >= int.Parse(sArray[1]))
        {
            Debug.Log("进来了");
            m_cancelBtn.GetComponent<Image>().sprite = Resources.Load("ads_get_bg1", typeof(Sprite)) as Sprite;
            // Removing before adding keeps OnCancelClick from being registered a second time on
            // top of the constructor's listener.
            m_cancelBtn.onClick.RemoveListener(OnCancelClick);
            m_cancelBtn.onClick.AddListener(OnCancelClick);
        }
        Debug.Log("广告播放成功，计数清0" + sArray[1] + ":" + JalvabexAdScript.GetActiveAdCount("7"));
    }
}
