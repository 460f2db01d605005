/*
 * Runs a five-screen tutorial. startGuide stores this component in the static instance and shows
 * the first panel. GuideClick handlers on the panels' buttons advance the tutorial through
 * Guide.instance, so startGuide has to run before any of them. Screens two and four place a
 * pointer image next to a MainPlay panel and call back into MainPlay to tap, resume or mark the
 * guide done. Screens three and five open only when guide3 and guide5 are called.
 */
using UnityEngine;

public class Guide : MonoBehaviour {
    //通用引导界面
    public GameObject guidepanel1;
    //特殊游戏元素引导界面
    public GameObject guidepanel2;
    public GameObject guidepanel3;
    public GameObject guidepanel4;
    //最后一个界面的引导
    public GameObject guidepanel5;



    //要指引的游戏物体
    public GameObject guideImageTopBall;
    public GameObject guideImageTimer;

    public static Guide instance;
    private int step = 1;
    string skinPath = "guide/";
    void Start () {
	}
    
	
	void Update () {
	}

	//开始引导
	public void startGuide(){
		instance = this;
		gameObject.SetActive(true);
		guide1 ();

	}

	//显示第一屏引导
	public void guide1(){
		guidepanel1.SetActive (true);
	}

	//显示第二屏引导
	public void guide2(){
		guidepanel1.SetActive (false);
		guidepanel2.SetActive (true);
		//设置指引的位置
		Vector3 vect =  MainPlay.GetInstance ().panleBallNumber.transform.position;
		// The pointer sits 0.6 units left of and 0.2 above the ball-count panel in world space; a
		// panel at (1, 2, 0) puts it at (0.4, 2.2, 0).
		guideImageTopBall.transform.position = new Vector3 (vect.x - 0.6f, vect.y + 0.2f, vect.z);
	}

	//隐藏第二屏引导
	public void HideGuide2(){
		guidepanel2.SetActive (false);
        // Hides the panel first, then passes the tap on to MainPlay.
        MainPlay.GetInstance().OnTapClick();
	}

	//显示第三屏引导
	public void guide3(){
		guidepanel3.SetActive (true);
	}

	//隐藏第三屏引导
	public void guide4(){
		guidepanel3.SetActive (false);
		guidepanel4.SetActive (true);

		//设置指引的位置
		Vector3 vect =  MainPlay.GetInstance().panelTimer.transform.position;
		// Same placement rule for the timer panel, offset 0.4 left and 0.4 up.
		guideImageTimer.transform.position = new Vector3 (vect.x - 0.4f, vect.y + 0.4f, vect.z);
        MainPlay.GetInstance().OnTapClick();
    }

    //隐藏第四屏引导
    public void HideGuide4()
    {
        // Resumes play before hiding the fourth panel.
        MainPlay.GetInstance().OnResumeGame();
        guidepanel4.SetActive(false);
    }
    //显示第五屏引导
    public void guide5()
    {
        guidepanel5.SetActive(true);
    }

    //隐藏第五屏引导
    public void guideFinish(){
		guidepanel5.SetActive (false);
        MainPlay.GetInstance().SetGuidingFinish();
    }

	public void OnNext(){
		// With step at its initial 1, case 1 takes no action.
		switch ( step ){
		case 1:
			break;
		}
	}
}

public class GuideClick : MonoBehaviour{
    void Start()
    {

    }


    void Update()
    {

    }
    //引导1
    public void onGuide1Click()
    {
        // These handlers rely on Guide.instance, which only startGuide sets.
        Guide.instance.guide2();
    }
    //引导2
    public void onGuide2Click()
    {
        Guide.instance.HideGuide2();
    }
    //引导3
    public void onGuide3Click()
    {
        Guide.instance.guide4();
    }
    //引导4
    public void onGuide4Click()
    {
        Guide.instance.HideGuide4();
    }
    //引导5
    public void onGuide5Click()
    {
        Guide.instance.guideFinish();
    }


}
