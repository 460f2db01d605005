/*
 * Freezes the attached Animator by setting its speed to zero when setComplete is called.
 */
using UnityEngine;

public class AniController : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        
    }

    public void setComplete(string id)
    {
        GetComponent<Animator>().speed = 0;
    }

}
