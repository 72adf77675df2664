/*
 * Crash pop-up that offers either to end the run or to watch a rewarded video and continue. On
 * continue it hides the crash UI, resumes the timer, returns control to the hovercraft and resets
 * its health. The player stays invincible for two seconds, until makeMortal clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrashPopUP : MonoBehaviour 
{
	public LevelManager levelManager;
	UIManager uIManager;	
	public Text msg;
	RHC_HovercraftCamera vehicleCamera;
    public GameObject FreeMode;
    public GameObject freeModeBtns,CareerModeBtns;
	// Use this for initialization
	void Start () 
	{
	
	}

    void OnEnable()
    {
        // The Unity object truth test is true when a current level is assigned, which shows the
        // Career buttons; otherwise the free-mode buttons are shown.
        if (levelManager.currlevel)
        {
            freeModeBtns.SetActive(false);
            CareerModeBtns.SetActive(true);
        }
        else
        {
            freeModeBtns.SetActive(true);
            CareerModeBtns.SetActive(false);
        }
    }

    public void WatchVideoToContinue()
    {
        if (IntegrationManager.Instance)
        {
            // RestartGame runs only from the video's completion callback, and nothing happens when
            // IntegrationManager is absent.
            IntegrationManager.Instance.ShowRewardedVideo(()=>{
                RestartGame();
            });
        }
    }

	public void MsgChange(string val)
	{
		msg.text=val;
		print("Msg Change");
	}
	
	public void BackBtn()
	{
		uIManager=FindObjectOfType<UIManager>();
		
		if(Constants.gameMode==Constants.GameMode.Career)
		{
			uIManager.GameOver();
		}
	}
	
	public void btnHome()
	{
		if(uIManager==null)
		{
			uIManager=FindObjectOfType<UIManager>();
		}
		uIManager.GameOver();
	}
	
	void RestartGame()
	{
		UIManager.isInvinsible =true;
		uIManager=FindObjectOfType<UIManager>();
		vehicleCamera=FindObjectOfType<RHC_HovercraftCamera>();
		uIManager.crashedImg.SetActive(false);
		uIManager.TimeImg.SetActive (false);
		TimeManage.instance.ResumeTime();
        GameObject userPlayer = FindObjectOfType<RHC_HovercraftController>().gameObject;
        userPlayer.GetComponent<RHC_HovercraftController>().canControl = true;
        uIManager.vehiclesBtn.SetActive(true);
		uIManager.EnableCarControlls();
		userPlayer.GetComponent<HealthManager>().ResetHealth();

		Invoke("makeMortal",2f);
		this.gameObject.SetActive(false);
	}

	void makeMortal()
	{
		UIManager.isInvinsible=false;
	}
}
