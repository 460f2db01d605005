using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SettingDialog : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs once per frame; OpenSettingDialog has an empty body, so nothing changes.
        OpenSettingDialog();
    }

    private void OpenSettingDialog()
    {
    }
}
