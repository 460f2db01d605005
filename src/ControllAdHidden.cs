/*
 * Makes sure its GameObject has a JalvabexAdScript, shows that script's ad video in Awake and
 * removes it in OnDestroy. The reference is static, so each new instance's Awake replaces it.
 */
using UnityEngine;

public class ControllAdHidden : MonoBehaviour
{
    private static JalvabexAdScript adScript;
    void Awake()
    {
        adScript = gameObject.GetComponent<JalvabexAdScript>();
        if (adScript == null)
        {
            adScript = gameObject.AddComponent<JalvabexAdScript>();
        }
        adScript = gameObject.GetComponent<JalvabexAdScript>();
        adScript.ShowJalvabexAdVideo();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnDestroy()
    {
        adScript.RemoveJalvabexAdVideo();
    }
}
