using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty, so attaching this component has no effect.
/// </summary>
public class SkinEventItemBind : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
