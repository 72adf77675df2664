/*
 * Controls the in-game HUD and overlays: pause, help, game-over, level-complete, race prompt,
 * task-description tween and the one-time controls pop-up. Most overlays stop play by setting
 * Time.timeScale to 0; CloseHelp, GoToRace and RaceDialogOff set it back to 1. Awake publishes
 * this component as UIManager.uiInstence and hands it to FreeModeLevelSelection. Start resets the
 * per-run statics and, once per install, shows the controls pop-up. SkipToContinueClick reads and
 * spends cash through Constants.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{



    /// <summary>
    /// Index-aligned pairs: entry i of the first list is the greeting for the task whose bay is
    /// named at entry i of the second.
    /// </summary>
    String[] TaskDescriptionList = new string[] { "Hi,\n Car Painting Start", "Hi,\n Car Washing Start", "Hi,\n Car Suspension Start", "Hi,\n Car Oil Changing Start", "Hi,\n Car Engine Repair Start" };
    String[] TaskDescriptionList2 = new string[] { "Proceed to the Paint Booth", "Proceed to the Wash and Vacuum Bay", "Proceed to the Scissor Lift for Suspension Repair", "Proceed to the Oil Change Bay", "Proceed to the Engine Tuning Bay" };
    public GameObject gameOver;
    public GameObject levelComplete;
    public GameObject pause;
    public GameObject controlSettings;
    public GameObject taskTimerPanel;
    public Text gameTotalTask_txt;
    public Text eachTaskTimer_txt;
    [HideInInspector]
    public bool istasktimerStart;
    private float localtasktimer;
    private int counterOfTaskDone = -1;
    private LevelManager levelManager;
    private SoundController soundController;
    public static bool isInvinsible = false;
    public GameObject VehicleControlsPanel;

    public TweenPosition taskDesPanel;
    public Text msgTaskDoing;

    public GameObject crashedImg;
    public GameObject TimeImg;

    VehicleCamera vehicleCamera;
    PlayerController playerController;
    bool isGameOver;

    /// <summary>
    /// Static per-run flags and counters shared through the class. Start resets the star flag and
    /// the ring counter each time the scene starts.
    /// </summary>
    public static bool isPlayerDieOnce;
    public static bool isStarCollect;
    public static int RingCrossingCounter;
    public GameObject crashPopUp;

    public GameObject mainCam;

    public GameObject storeUI;
    public GameObject vehiclesBtn;
    public GameObject freemodeLevelSelection;
	public GameObject freeModeSuccess;
    public GameObject helpMenu;

    public GameObject RaceDialog;
    public CanvasGroup mainCamvas;
    public GameObject RacePoint;
    public static UIManager uiInstence;

    private GameObject genPopUpObj;

    void OnEnable()
    {
        if (IntegrationManager.Instance != null)
        {
         
        }

    }
    void Awake()
    {
        uiInstence = GetComponent<UIManager>();
        isInvinsible = false;
        levelManager = FindObjectOfType<LevelManager>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();

        //Free mode Level selection initilization
        FreeModeLevelSelection.instance = freemodeLevelSelection.GetComponent<FreeModeLevelSelection>();
		FreeModeLevelSelection.instance.uiManager = GetComponent<UIManager>();
       
    }
  
    // Use this for initialization
    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        if (soundController != null)
        {
            soundController.IngameMusicPlay();
        }

        playerController = FindObjectOfType<PlayerController>();
        // When the saved flag is 0 the static starts false. Any other saved value keeps whatever
        // the static held before, which survives scene loads.
        if (PlayerPrefs.GetInt("isPlayerDieOnce") == 0)
        {
            isPlayerDieOnce = false;
        }

        isStarCollect = false;
        RingCrossingCounter = 0;

        ControlsSettingsPopUp();

    }
    public void RaceDialogOn()
    {
        // Freezes play and blocks the main canvas until GoToRace or RaceDialogOff restores both.
        RaceDialog.SetActive(true);
        mainCamvas.interactable=false;
        Time.timeScale=0f;
    }
    public void GoToRace()
    {
        RaceDialog.SetActive(false);
        mainCamvas.interactable = true;
        Time.timeScale=1f;

        SceneManager.LoadScene("RaceGamePlay");
    }

    public void RaceDialogOff()
    {
        RaceDialog.SetActive(false);
       mainCamvas.interactable = true;
        Time.timeScale=1f;
        // Invoke runs on scaled time, which was just set back to 1, so the race point reappears
        // after 2 s.
        Invoke("enableRacePoint", 2f);
    }

    void enableRacePoint()
    {
        RacePoint.SetActive(true);
    }


    void ControlsSettingsPopUp()
    {
        // The pop-up is shown only once per install: the flag is saved right after the pop-up is
        // created.
        if (PlayerPrefs.GetInt("ControlsPopUpOnceShow", 0) == 0)
        {
            GameObject obj = Instantiate(controlSettings);
            obj.transform.SetParent(gameObject.transform, false);
            PlayerPrefs.SetInt("ControlsPopUpOnceShow", 1);
        }
    }

    void Update()
    {
    }

    public void EnableCarControlls()
    {

        PlayerController vehicle = FindObjectOfType<PlayerController>();
        if (vehicle)
        {
            // Raises the vehicle 0.5 units, switches its Rigidbody to dynamic and detaches it
            // before enabling control. The vehicle needs a Rigidbody and an
            // RHC_HovercraftController.
            vehicle.transform.position += new Vector3(0.0f, 0.5f, 0.0f);
            vehicle.GetComponent<Rigidbody>().isKinematic = false;
            vehicle.transform.parent = null;
            vehicle.GetComponent<RHC_HovercraftController>().canControl = true;
        }
       
            istasktimerStart = false;
            if (soundController != null)
            {
                soundController.GreetingSound(-1);
            }
    }
  
    /// <summary>
    /// It shows the task description panel, called from the levelmanager script -
    /// val = 1 brings the panel in,
    /// any other val moves the panel out of screen.
    /// </summary>
    public void PopUpShow_TaskDesciptionPanel(int val, string des)
    {
        if (val == 1)
        {
            taskDesPanel.enabled = true;
            taskDesPanel.PlayForward();
            msgTaskDoing.text = des;

        }
        else
        {
            taskDesPanel.enabled = true;
            taskDesPanel.PlayReverse();
            msgTaskDoing.text = des;
           
        }
    }

    public void TaskTimerShow()
    {
    }

    public void SkipToContinueClick()
    {
        // Skipping needs more than 10 cash, so exactly 10 is refused. On success, 10 is spent and
        // the local timer is zeroed. EnableCarControlls clears istasktimerStart, which also blocks
        // skipping.
        if (istasktimerStart == true && Constants.GetTotalCash() > 10)
        {
            localtasktimer = 0;
            Constants.ConsumeTotalCash(10);
        }
        else
        {
            print("popup show not enough cash");
        }
    }
    private void CurrentTaskMsg(String val)
    {
        print("index = " + counterOfTaskDone);
        gameTotalTask_txt.text = string.Empty + val;
        gameTotalTask_txt.color = Color.white;
    }

   
    public void VideoPopUpDelay()
    {
        Invoke("WatchVideoPopUpShow", 4f);
    }
    public void WatchVideoPopUpShow()
    {
        crashPopUp.SetActive(true);
        vehiclesBtn.SetActive(false);
    }
    public void DelayPopUpShow(string val, float timeVal)
    {
        // val names a method on this component to call after timeVal scaled seconds. While
        // timeScale is 0 the call waits until time resumes.
        Invoke(val, timeVal);

        print("GameOver");
    }
    public void InstantiatePopUp(GameObject obj)
    {
        GameObject gobj = Instantiate(obj);
        gobj.transform.SetParent(gameObject.transform, false); 
    }
    
    public void GameOver()
    {
        // The guard turns repeated calls into no-ops, so the sound, camera switch and save happen
        // once per scene.
        if (isGameOver == false)
        {
            isGameOver = true;
        }
        else
        {
            return;
        }        
        Time.timeScale = 0;

        gameOver.SetActive(true);

        if (soundController != null )
        {
            soundController.GameOverSound();
        }
        vehicleCamera.CameraSwitch();
        PlayerPrefs.SetInt("isPlayerDieOnce", 0);
        isPlayerDieOnce = true;
    }

    public void LevelComplete()
    {
        // Unlike GameOver this has no guard, so each call shows the panel and replays the sound
        // again.
        Time.timeScale = 0;

        
        levelComplete.SetActive(true);
        if (soundController != null)
        {
            soundController.LevelCompleteSound();
        }
    }

    public void GamePause()
    {
        // Hides the main camera object before pausing; MainCamStatus(true) turns it back on.
        MainCamStatus(false);
        Time.timeScale = 0;
        pause.SetActive(true);
        if(IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.GameEvent(EventName.GamePause);
        }
      
    }
    public void MainCamStatus(bool val)
    {
        mainCam.SetActive(val);
    }
 
    public void ShowHelp()
    {
        // Stops time while help is open, and CloseHelp restarts it at normal speed.
        Time.timeScale = 0;
        helpMenu.SetActive(true);
    }
    public void CloseHelp()
    {
        Time.timeScale = 1;
        helpMenu.SetActive(false);
    }
}
