/*
 * Drives the level-select screen for the current mission mode and keeps its progress in
 * PlayerPrefs under keys built from UIController.SelectedMissionMode. The unlocked count lives in
 * "MissionMode_<mode>": Initialize seeds it to 1, UnlockAll sets it to 10 when the "Unlock_All"
 * flag is 1, and SetTotalUnlockLevels advances it. Best star counts live in
 * "MissionModeStars_<mode>_<level>". CheckToUpdateLevelsUnlock turns the unlocked count into
 * enabled buttons. LevelsClick stores the chosen level in UIController.SelectedLevel and opens
 * that level's objective list. SelectedMissionMode must be set before these methods run, because
 * the progress keys are read from it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Per-level group of star objects. DisableAllStars touches indices 0 to 2 of totalStar, so
    /// each entry needs at least three.
    /// </summary>
    [Serializable]
    public class Stars
    {
        public string name;
        public GameObject[] totalStar;
    }
    public Stars[] levelwiseStars;
    public GameObject[] levelList;
    /// <summary>
    /// Indices 0 to 2 are rotated as unlocked button sprites and index 3 is the locked sprite, so
    /// at least four sprites are needed.
    /// </summary>
    public Sprite[] LevelImgList;
    /// <summary>
    /// Rotates 0, 1, 2 across unlocked buttons and is reset to 0 on each CheckToUpdateLevelsUnlock
    /// call.
    /// </summary>
    int LocalCounter;
    /// <summary>
    /// Objective rows. LevelObjectiveDescription enables the first N of them, so the list needs as
    /// many rows as the largest task count below (5).
    /// </summary>
    public GameObject[] totalObjectivesList;
    public GameObject LevelUIPanel;
    UIController uiController;
    public GameObject playBtn;
    public GameObject DiscriptionPanel;
    SoundController soundController;
   
    public Text levelNumber;
    public Image[] glows;
    /// <summary>
    /// Objective counts per level, indexed by level number minus 1, so level 2 shows 5 rows.
    /// Mission modes 1, 2 and 3 pick Easy, Medium and Hard.
    /// </summary>
    int[] EasyModeNoOfTask = new int[] { 4, 5, 4, 5, 4, 5, 4, 5, 4 ,5,5};
    int[] MediumModeNoOfTask = new int[] {4, 5, 4, 5, 4, 5, 4, 5, 4,5,5 };
    int[] HardModeNoOfTask = new int[] { 4, 5, 4, 5, 4, 5, 4, 5, 4 ,5,5};



    /// <summary>
    /// Runs before Start on first activation, so with the unlock-all flag set the stored count is
    /// already 10 when Initialize checks the key.
    /// </summary>
    void OnEnable()
    {
        UnlockAll();
        DiscriptionPanel.SetActive(false);
    }
    void Start ()
    {
        Initialize();
        CheckToUpdateLevelsUnlock();
        uiController = FindObjectOfType<UIController>();
        soundController = FindObjectOfType<SoundController>();

        for (int i =0; i<glows.Length; i++)
        {
            glows[i].enabled = false;
        }
        // Lights the glow of the highest unlocked level: a count of 3 lights glows[2]. glows needs
        // as many entries as the stored count can reach.
        glows[GetTotalUnlockLevels() - 1].enabled = true;

        // Preselects the newest unlocked level as the current one.
        UIController.SelectedLevel = GetTotalUnlockLevels();
    }
    
    void Initialize()
    {
        // Writes 1 only the first time a mode is seen, so level 1 starts playable. An existing
        // count is left as it is.
        string levelsCompleteKey = "MissionMode_" + UIController.SelectedMissionMode;
        if (!PlayerPrefs.HasKey(levelsCompleteKey))
        {
            PlayerPrefs.SetInt(levelsCompleteKey, 1);
        }
    }
    
    void UnlockAll()
    {
        if(PlayerPrefs.GetInt("Unlock_All", 0) == 1)
        {
            PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, 10);
        }
    }
    /// <summary>
    /// Reads 0 if the key was never written, because PlayerPrefs.GetInt defaults to 0.
    /// </summary>
    public static int GetTotalUnlockLevels()
    {
        return PlayerPrefs.GetInt("MissionMode_" + UIController.SelectedMissionMode);
    }

    /// <summary>
    /// Unlocks the next level only when the level just played is the newest unlocked one; replaying
    /// an earlier level changes nothing. Example: count 4 with SelectedLevel 4 stores 5, while
    /// SelectedLevel 2 leaves 4. Levels 11 and above never advance it, so the count stops at 11.
    /// </summary>
    public static void SetTotalUnlockLevels()
    {
        if(UIController.SelectedLevel < 11)
        {
            if (UIController.SelectedLevel == GetTotalUnlockLevels())
            {
                int levelsComplete = GetTotalUnlockLevels();
                levelsComplete++;
                PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, levelsComplete);
            }
        }
        
    }

    /// <summary>
    /// Levels never saved read as 0 stars.
    /// </summary>
    public static int GetTotalStarsInEachLevel(int levelno)
    {
        return PlayerPrefs.GetInt("MissionModeStars_" + UIController.SelectedMissionMode +"_"+ levelno,0);
    }

    /// <summary>
    /// Saves only when this run's LevelStar beats the stored value, clamped to 3, so the best
    /// count is kept. Example: stored 1, LevelStar 2, newVal 2 gives 2.
    /// </summary>
    public static void SetTotalStarsInEachLevel(int newVal)
    {
        if (UIController.LevelStar > GetTotalStarsInEachLevel(UIController.SelectedLevel))
        {
            int stars = newVal;
            if (stars > 3)
            {
                stars = 3;
            }
            PlayerPrefs.SetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + UIController.SelectedLevel, stars);
        }
    }




    void DisableAllStars()
    {
        for(int i =0; i < levelwiseStars.Length; i++)
        {
            for(int j =0; j<3; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(false);
            }
        }
    }
    /// <summary>
    /// First locks every button: it disables the button, applies sprite 3 and hides the first
    /// child. It then reopens the first N buttons, where N is the stored count, rotating sprites 0,
    /// 1, 2. Example: N = 5 gives sprites 0, 1, 2, 0, 1. Calling Initialize first keeps N at least
    /// 1 for a new mode, and levelList needs at least N entries.
    /// </summary>
    public void CheckToUpdateLevelsUnlock()
    {
        print("Call from checktopupdate level function");
        Initialize();
        DiscriptionPanel.SetActive(false);
        int counter =0;
        for (int i=0;i<levelList.Length;i++)
        {
            levelList[i].GetComponent<Button>().interactable = false;
            levelList[i].GetComponent<Image>().sprite = LevelImgList[3];
            levelList[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        counter = GetTotalUnlockLevels();
        LocalCounter = 0;

        for (int i = 0; i < counter; i++)
        {
            levelList[i].GetComponent<Image>().sprite = LevelImgList[LocalCounter];
            levelList[i].GetComponent<Button>().interactable = true;
            levelList[i].transform.GetChild(0).gameObject.SetActive(true);

            if (LocalCounter == 2)
            {
                LocalCounter = 0;
            }
            else
            {
                LocalCounter++;
            }

        }

    }

    /// <summary>
    /// val is 1-based. It selects glows[val - 1] and, through LevelObjectiveDescription, the task
    /// count at val - 1.
    /// </summary>
    public void LevelsClick(int val)
    {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].enabled = false;
        }
        glows[val - 1].enabled = true;


        UIController.SelectedLevel = val;
        LevelObjectiveDescription(val);
        playBtn.SetActive(true);
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    public void PlayBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // Uses the UIController looked up in Start, so that object must exist before the play
        // button is pressed.
        uiController.VehicalSelection.SetActive(true);
    }
    public void BackBtnClicked()
    {
        DiscriptionPanel.SetActive(false);
        // Objective rows are hidden 0.1 s later by the coroutine called with val 0. The panel
        // jumps to local x 440, and PlayTweenAnim(2) plays the mode tweens forward.
        StartCoroutine(WaitForDelay(0));
        LevelUIPanel.transform.localPosition = new Vector2(440, LevelUIPanel.transform.localPosition.y);
        uiController.PlayTweenAnim(2);
        playBtn.SetActive(false);
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }
    IEnumerator WaitForDelay(int val)
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the rows stay visible until
        // time resumes. Only val 0 does any work after the wait.
        yield return new WaitForSeconds(0.1f);
        if (val == 0)
        {
            for (int i = 0; i < totalObjectivesList.Length; i++)
            {
                totalObjectivesList[i].SetActive(false);
            }
        }
        else
        {
            
        }
    }
    void LevelObjectiveDescription(int val)
    {
        int totalTasks = 0;
        // A mode outside 1 to 3 leaves totalTasks at 0, so the panel opens with no rows.
        if(UIController.SelectedMissionMode == 1)
        {
            totalTasks = EasyModeNoOfTask[val - 1];
        }
        else if(UIController.SelectedMissionMode == 2)
        {
            totalTasks = MediumModeNoOfTask[val - 1];
        }
        else if(UIController.SelectedMissionMode == 3)
        {
            totalTasks = HardModeNoOfTask[val - 1];
        }
         // The panel is switched off while rows are reset and back on once the first totalTasks
         // rows are enabled.
         DiscriptionPanel.SetActive(false);
         for (int i = 0; i < totalObjectivesList.Length; i++)
         {
             totalObjectivesList[i].SetActive(false);
         }
         for (int i = 0; i < totalTasks; i++)
         {
             totalObjectivesList[i].SetActive(true);
         }
         DiscriptionPanel.SetActive(true);
    }
}
