/*
 * Splash screen that starts menu music and keeps the screen awake. On the first SceneChange call
 * it loads MainMenu and shows a static "Loading..." label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashUI : MonoBehaviour 
{
	private SoundController soundController;

	public GameObject[] hideObj;

	public	Text Loading_txt;
	
	bool isSceneClicked;

	Color initialColor;

	void Start() 
	{
		initialColor = Loading_txt.color;
		if(FindObjectOfType<SoundController>()!= null)
		{
			soundController=FindObjectOfType<SoundController>();
			soundController.MenuMusicPlay();
		}
		
		isSceneClicked=false;

		Screen.sleepTimeout = SleepTimeout.NeverSleep; //never sleep mode for screen on
	}
		
	public void SceneChange()
	{
		// isSceneClicked makes further clicks do nothing once loading has started.
		if(isSceneClicked ==false)
		{
            SceneManager.LoadScene ("MainMenu");// Scene Loader
			Loading_txt.GetComponent<Animator>().enabled = false;
            Loading_txt.color = initialColor;
			Loading_txt.text = "Loading...";
			isSceneClicked=true;
		}
	}
}
