/*
 * Handles the home-screen buttons. Start makes sure a JalvabexAdScript sits on this object and
 * keeps it in a static field, which the ad dialog and the remove-ads button then use. The skins
 * button closes the banner and opens the level scene on its skin tab.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class HomeCubeItem :MonoBehaviour
{
    /// <summary>
    /// Static, so every HomeCubeItem shares it and the last one to start sets it.
    /// </summary>
    private static JalvabexAdScript adScript;
    void  Start ()
    {
        adScript = this.gameObject.GetComponent<JalvabexAdScript>();
        if (adScript == null)
        {
            adScript = this.gameObject.AddComponent<JalvabexAdScript>();
        }
        adScript = this.gameObject.GetComponent<JalvabexAdScript>();
    }
	
	void  Update ()
    {
    }

    public void showAdsDialog()
    {
        Debug.Log("点击了================");
        new MessageBoxUI(new DialogInfo()
        {
            openType = OpenMessageType.SureandCancle,
            onSure = TestSure
        },
            adScript
          );
    }
    static void TestSure()
    {

    }
    //去广告
    public void clickNOADS()
    {
        Debug.Log("点击了去广告按钮");
        adScript.DoPay();
    }
    //皮肤
    public void clickSkins()
    {
        //隐藏按钮
        JalvabexAdScript.CloseBannerWithAdkey();
        Debug.Log("点击了皮肤按钮");
        // Read by LeveBtManager.Awake in the loaded scene, which then opens the skin tab instead
        // of the level tab.
        LeveBtManager.isSkin = true;
        SceneManager.LoadScene("LevelScrollViewScene");
    }
}
