/*
 * Runs the race HUD. Start locks the player and, in race levels, counts down 3, 2, 1, Go through
 * repeated Invoke calls, giving control back at Go. GameOver shows a crash or finish banner with
 * position and cash, blocks canvas input and opens the game over dialog two seconds later. The
 * buttons pause, resume, restart or leave, reset timeScale where they load scenes, and report
 * events to IntegrationManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RaceUIController : MonoBehaviour {


    public bool isRaceScene;
    public Text startTimer;
   


    public Text cashRewardTxt;
    [HideInInspector]
    public bool isEndLineReachedByPlayer;
    public GameObject gameOverDialog;
    public GameObject pouseDialog;
    [HideInInspector]
    public bool[] isEndLineReached = new bool[2];
    int timerCount = 3;
    public CanvasGroup mainCanvas;
    public Text playerPositionTxt;
    public Text cashAwardedTxt;
    public GameObject[] skyJets;
    public static RaceUIController raceUiInstence;
    public GameObject crashed, raceEnd;

    void Awake () {
        // GetComponent returns this component; RaceFinishChecker and PlayerController reach the
        // race UI through this static field.
        raceUiInstence = GetComponent<RaceUIController>();
	}
    private void OnEnable()
    {
        // Resets the banners and countdown state each time the object is enabled, so a reused
        // controller starts clean.
        pouseDialog.SetActive(false);
        crashed.SetActive(false);
        raceEnd.SetActive(false);

        isEndLineReachedByPlayer = false;
        timerCount = 3;
    }

    void Start () {

        RHC_HovercraftController player = FindObjectOfType<RHC_HovercraftController>();
        player.canControl = false;
        // Outside race levels no countdown runs and control stays off here.
        if (FindObjectOfType<levelJetSkiSimulator>().isRaceLevel == true)
        {
            startTimer.gameObject.SetActive(true);
            isRaceScene = FindObjectOfType<levelJetSkiSimulator>().isRaceLevel;
            Invoke("timerCall", .1f);
        }
    }
    void timerCall()
    {
        // Trace from 3: shows 3, 2 and 1 a second apart. At 0 it shows Go, enables control and
        // schedules one more call 0.1 seconds later. At -1 it restores canvas input, hides the
        // text and resets the count to 3.
        if (timerCount > 0)
        {
            startTimer.text = "" + timerCount;
            timerCount--;
            Invoke("timerCall", 1f);
        }
        else if (timerCount == 0)
        {
            startTimer.text = "Go";
            timerCount--;
            Invoke("timerCall", .1f);

            RHC_HovercraftController player = FindObjectOfType<RHC_HovercraftController>();
            player.canControl = true;
        }
        else
        {

            mainCanvas.blocksRaycasts = true;
            mainCanvas.interactable = true;
            startTimer.gameObject.SetActive(false);
            timerCount = 3;
        }
    }


    public void GameOver(int playerPosition,int cashAwarded,bool isCrashed,string cashEarnedTxt)
    {
        Debug.Log("Player Position value in Gameover funtion by dana :" + playerPosition);
        Debug.Log("Cash cashAwarded value in Gameover funtion by dana :" + cashAwarded);
        Debug.Log("Is Crahsed true/false value in Gameover funtion by dana :" + isCrashed);
        Debug.Log("Cash Earned Text in Gameover funtion by dana :" + cashEarnedTxt);

        if (isCrashed)
        {
            crashed.SetActive(true);
        }
        else
        {
            raceEnd.SetActive(true);
        }
        // The caller's text becomes the label; the finish line's best result, for example, gives
        // Winner : with 1 and 200.
        cashRewardTxt.text =  cashEarnedTxt +" :";
        playerPositionTxt.text = playerPosition.ToString();
        cashAwardedTxt.text =  cashAwarded.ToString();
        mainCanvas.blocksRaycasts = false;
        mainCanvas.interactable = false; 

        Invoke("gameOverDialogOn", 2);

        }
    void gameOverDialogOn()
    {
       
      
        gameOverDialog.SetActive(true);
        // Only the finish banner is hidden when the dialog opens; the crash banner stays.
        raceEnd.SetActive(false);
    }

    public void OnClickMain()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
        IntegrationManager.Instance.GameEvent(EventName.mainMenu);
    }

    public void OnClickPouse()
    {
        pouseDialog.SetActive(true);
        mainCanvas.blocksRaycasts = false;
        mainCanvas.interactable = false;
        // timeScale 0 freezes physics and Invoke timers. It persists across scene loads, which is
        // why restart and main menu reset it before loading.
        Time.timeScale = 0f;
        IntegrationManager.Instance.GameEvent(EventName.pause);
    }

    public void OnClickUnPouse()
    {
        pouseDialog.SetActive(false);
        mainCanvas.blocksRaycasts = true;
        mainCanvas.interactable = true;
        // Undoes exactly what OnClickPouse set.
        Time.timeScale = 1f;
    }

    public void OnClickRestart()
    {
        Time.timeScale = 1f;
        pouseDialog.SetActive(false);
        SceneManager.LoadScene("RaceGamePlay");
        IntegrationManager.Instance.GameEvent(EventName.restart);
    }

    public void OnClickFreeMode()
    {
        SceneManager.LoadScene("GamePlay");
    }
}
