using UnityEngine;
using UnityEngine.UI;

public class SelectAllLevelControl : MonoBehaviour
{
    public GameObject imagBackGridView;

    public Image image;
    // Use this for initialization
    void Start ()
    {
        // Replaces any object set in the Inspector with the scene object named "bt_second".
        imagBackGridView = GameObject.Find("bt_second");
        // Resources.Load takes a path relative to a Resources folder.
        image.overrideSprite = Resources.Load("bg_sun_1", typeof(Sprite)) as Sprite;
        image.color = Color.red;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
