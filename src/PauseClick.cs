using UnityEngine;

public class PauseClick : MonoBehaviour
{

    public GameObject yellow_spr;
    public GameObject yellow_spr2;

    void Start()
    {
		

	}
   void OnClick()
    {
        GameObject cubeobj = GameObject.Find("Cube");
        GameObject cubetag = GameObject.FindWithTag("Finish");
        GameObject[] cubetags = GameObject.FindGameObjectsWithTag("Finish");
        Debug.Log("Button Clicked. ClickHandler2.");
        // The child must be named "bg_third" and carry a UI Image, or this throws; the three
        // lookups above are not used.
        UnityEngine.UI.Image bg_first = transform.Find("bg_third").GetComponent<UnityEngine.UI.Image>();
        Sprite bg_res = Resources.Load("ball_show_bg", typeof(Sprite)) as Sprite;
        bg_first.sprite = bg_res;
    }
    void Update()
    {


    }
    public void Click()
    {
        // Swaps the "icon" child's sprite for the same resource OnClick uses.
        UnityEngine.UI.Image bg_first = transform.Find("icon").GetComponent<UnityEngine.UI.Image>();
        Sprite bg_res = Resources.Load("ball_show_bg", typeof(Sprite)) as Sprite;
        bg_first.sprite = bg_res;

    }
    public void showTime()
    {
        MainPlay.GetInstance().RestartGame();
    }
}
