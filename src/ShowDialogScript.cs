/*
 * Controls when the three home-screen buttons appear. Start caches each button with
 * GameObject.Find before hiding any of them, since Find skips inactive objects. On a first launch
 * it hides them and shows them after six seconds via Invoke; otherwise it shows them at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowDialogScript : MonoBehaviour {
	private GameObject hot_pifu;
	private GameObject bt_home_noads;
	private GameObject bt_home_skins;
	void Start () {
		if(Welcom.isFirst){
			hot_pifu = GameObject.Find ("bt_hot_pifu");
			hot_pifu.SetActive(false);
			bt_home_noads = GameObject.Find ("bt_home_noads");
			bt_home_noads.SetActive(false);
			bt_home_skins = GameObject.Find ("bt_home_skins");
			bt_home_skins.SetActive(false);
			Invoke ("showBtView",6.0f);
		}else{
			hot_pifu = GameObject.Find ("bt_hot_pifu");
			bt_home_noads = GameObject.Find ("bt_home_noads");
			bt_home_skins = GameObject.Find ("bt_home_skins");
			showBtView();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//显示首页按钮
	public void showBtView(){
		if(JalvabexAdScript.GetActiveAdCount("7")>=5){
			hot_pifu.SetActive(true);
			// Once position 7 has five or more recorded clicks, the button gets a new sprite and
			// its image child is hidden. The parent is activated first so that Find can locate the
			// child.
			hot_pifu.GetComponent<Image>().sprite = Resources.Load("get_hot_pifu_noclick" ,typeof(Sprite)) as Sprite;
			GameObject.Find ("bt_hot_pifu/pifu_image").SetActive(false);
		}else{
			hot_pifu.SetActive(true);
		}
		bt_home_noads.SetActive(true);
		bt_home_skins.SetActive(true);
	}
}
