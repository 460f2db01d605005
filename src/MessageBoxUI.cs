/*
 * Shows the hot-skin ad dialog: the constructor instantiates its prefab under GameUtils' UiRoot,
 * fills both skin 7 images and the ad counter label, and wires the buttons. The left button runs
 * the caller's onSure and then asks the ad script to show an ad with ADCallBack as its callback;
 * the right runs onCancel and destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 首页热门皮肤(皮肤7)的广告弹窗：左边按钮看广告，看满5次解锁；右边按钮关闭
/// </summary>
public class MessageBoxUI
{
    GameObject messageBox;
    Button m_sureBtn;
    Button m_cancelBtn;
    Text sureBtnTxt;
    DialogInfo m_dialogInfo;
    JalvabexAdScript adScript;

    /// <summary>
    /// val must be a DialogInfo. Built like MessageBoxUISkin from its own prefab under UiRoot.
    /// </summary>
    public MessageBoxUI(object val, JalvabexAdScript adScript)
    {
        this.adScript = adScript;
        messageBox = Object.Instantiate(Resources.Load("LevelReloadPrefab/ads_pop_hot_skin")) as GameObject;
        messageBox.transform.parent = GameUtils.Instance().UiRoot.transform;
        messageBox.transform.localPosition = Vector3.zero;
        messageBox.transform.localScale = Vector3.one;
        // These Find paths must match the child names that the ads_pop_hot_skin prefab was built
        // with.
        m_sureBtn = messageBox.transform.Find("Button_Left").GetComponent<Button>();
        m_cancelBtn = messageBox.transform.Find("Button_Right").GetComponent<Button>();
        messageBox.transform.Find("ball_hot1").GetComponent<Image>().sprite = Resources.Load("skin/7-1", typeof(Sprite)) as Sprite;
        messageBox.transform.Find("ball_hot2").GetComponent<Image>().sprite = Resources.Load("skin/7-2", typeof(Sprite)) as Sprite;
        sureBtnTxt = messageBox.transform.Find("Button_Left/text_ok").GetComponent<Text>();
        // With 3 ads counted the label reads "ADS3/5".
        sureBtnTxt.text = "ADS" + JalvabexAdScript.GetActiveAdCount("7") + "/5";

        m_dialogInfo = (DialogInfo)val;
        m_sureBtn.onClick.AddListener(OnSureClick);
        m_cancelBtn.onClick.AddListener(OnCancelClick);
        // Zero offsets put the dialog's edges on its anchors, filling the anchored area.
        RectTransform rectTran = messageBox.GetComponent<RectTransform>();
        rectTran.offsetMin = new Vector2(0, 0);
        rectTran.offsetMax = new Vector2(0, 0);
    }

    void OnSureClick()
    {
        if (m_dialogInfo.onSure != null)
        {
            m_dialogInfo.onSure();
        }
        adScript.ShowAdWithCallback(ADCallBack);
    }

    void OnCancelClick()
    {
        if (m_dialogInfo.onCancel != null)
        {
            m_dialogInfo.onCancel();
        }
        Object.Destroy(messageBox);
    }

    //每看一次广告，热门皮肤计数加一，满5次弹出新皮肤
    public void ADCallBack()
    {
        adScript.AdActiveCountAdd(7);
        sureBtnTxt.text = "ADS" + JalvabexAdScript.GetActiveAdCount("7") + "/5";
        // The check is >= 5, so the fifth ad and every one after it open the new-skin window and
        // refresh Welcom's buttons.
        if (JalvabexAdScript.GetActiveAdCount("7") >= 5)
        {
            GameUtils.Instance().showGetNewPopWindow(GameUtils.TYPE_SKIN_HOT, 0);
            Welcom.instance.showBtView();
        }
    }
}
