/*
 * Shared button handlers for in-game panels: replay, home, resume, and opening settings or the
 * store. Each handler plays the click sound when a SoundController was found, and resets
 * Time.timeScale to 1 before leaving a paused screen.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour {

	private SoundController soundController;
	private UIManager uiManager;

    void OnEnable () 
	{
	}

	// Use this for initialization
    void Start ()
    {
		soundController =FindObjectOfType<SoundController> ();
		uiManager=FindObjectOfType<UIManager> ();
    }

	public  void Replay()
	{
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay ();
		}
		Time.timeScale=1f;
		// Reloads the scene that is currently loaded. The time scale reset above matters because
		// Time.timeScale carries over into the reloaded scene.
		Application.LoadLevel(Application.loadedLevel);
		if(IntegrationManager.Instance){
		IntegrationManager.Instance.GameEvent(EventName.Replay);
		}
	}
	
	public  void  Home()
	{
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay ();
		}
		Time.timeScale=1f;
		Application.LoadLevel("MainMenu");
		if(IntegrationManager.Instance){
		IntegrationManager.Instance.GameEvent(EventName.MainMenu);
		}
	}
	
	public  void  Resume()
	{
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay ();
		}
		uiManager.MainCamStatus(true);
		Time.timeScale=1f;
		this.gameObject.SetActive(false);
	}
	
	public  void VehicleSettingsClicked()
	{
		// Looks UIManager up again here, so this works even if Start has not run on this panel
		// yet.
		uiManager = FindObjectOfType<UIManager>();
		uiManager.InstantiatePopUp(uiManager.controlSettings);
	}
	
	public void StoreBtnClicked()
	{
		uiManager = FindObjectOfType<UIManager>();
		uiManager.storeUI.SetActive(true);
	}
}
