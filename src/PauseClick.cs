/*
 * Button handlers that put the "ball_show_bg" sprite on a child Image (the "bg_third" child in
 * OnClick, the "icon" child in Click) and restart the game through MainPlay in showTime.
 */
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
        Debug.Log("Button Clicked. ClickHandler2.");
        // The child must be named "bg_third" and carry a UI Image, or this throws.
        UnityEngine.UI.Image bg_third = transform.Find("bg_third").GetComponent<UnityEngine.UI.Image>();
        bg_third.sprite = Resources.Load("ball_show_bg", typeof(Sprite)) as Sprite;
    }
    void Update()
    {


    }
    public void Click()
    {
        // As in OnClick, a child named "icon" with a UI Image must exist, or this throws.
        UnityEngine.UI.Image icon = transform.Find("icon").GetComponent<UnityEngine.UI.Image>();
        icon.sprite = Resources.Load("ball_show_bg", typeof(Sprite)) as Sprite;

    }
    public void showTime()
    {
        MainPlay.GetInstance().RestartGame();
    }
}
