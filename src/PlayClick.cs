/*
 * Button handlers: home and level select load scenes directly, and level select closes the banner
 * first. Restart and next go through PopManager.instance, which must be set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayClick : MonoBehaviour
{
	public static Scene sceneWelcome;


    bool isNext = false;
	void Start ()
	{
       

    }
    
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnHome()
	{
		SceneManager.LoadScene("WelcomeScene");
	}
	public void OnRestart()
	{
		PopManager.instance.OnRestart();
	
	}
	public void OnNext()
	{
		PopManager.instance.OnNext();
		
	}
	public void OnSelectLevel()
	{
        JalvabexAdScript.CloseBannerWithAdkey();
		SceneManager.LoadScene("LevelScrollViewScene", LoadSceneMode.Single);
       
    }
}
