/*
 * Runs the main menu. It holds the static selections (SelectedMissionMode, SelectedLevel,
 * LevelStar) that LevelSelection reads, shows cash and score from Constants, and opens store and
 * free-cash pop-ups. A shared confirmation panel is filled by Rateus, OnClickUnlockAll,
 * OnClickRemoveAds, OnClickMoreGames or PrivcyPolicy, each of which sets valuepopup. YesClicked
 * then acts on that value, so one of those handlers must run before YesClicked. Purchases go
 * through IntegrationManager, whose success callback writes the flags that
 * LevelSelection.UnlockAll reads on its next enable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

    /// <summary>
    /// Set in Awake to this component.
    /// </summary>
    public static UIController instance;

    /// <summary>
    /// True while the store panel opened by StoreClicked is showing. ExitBtnClicked then closes the
    /// store instead of opening the quit dialog.
    /// </summary>
    bool storeopen = false;

    public Text popuptilte;
    public Text popupmsg;
    string valuepopup;

    public Text totalCash;
    public Text totalCash2;
    public Text totalScore;
    /// <summary>
    /// Static, so the values survive scene loads. Mode 1 to 3 picks LevelSelection's task table and
    /// PlayerPrefs keys, and the level number is 1-based.
    /// </summary>
    public static int SelectedMissionMode = 1;
    public static int SelectedLevel = 1;
    public static int LevelStar = 1;
    public GameObject storeUI;
    public GameObject storeUI2;
    public GameObject freeCash;
    public GameObject moreGames;
    
    public TweenPosition[] missionModeAnim;
    public GameObject BackBtn_LevelToMainSelection;
    public GameObject BackBtn_MainSelectionTomode;
    public GameObject MissionTitle_txt;
    public GameObject LevelTitle_txt;
    public GameObject LevelUI;
    public GameObject popuppanel;
    public GameObject storepanel;
    public GameObject quitpanel;
    public GameObject mainMenu_Ui;
    public GameObject modeSelectionUI;
    public GameObject VehicalSelection;

    /// <summary>
    /// The pop-up made by PopUpShow. Until it is destroyed, Unity's null check is false, so the
    /// store and free-cash buttons don't make a second copy.
    /// </summary>
    private GameObject PopUpObj;

    LevelSelection levelSelection;
    SoundController soundController;

    /// <summary>
    /// mode is set - "career" or "free"
    /// </summary>
    public void modeSelection(int selectedMode)
    {
         // 0 selects career; any other value selects free mode.
         if (selectedMode == 0)
         {
             Constants.gameMode = Constants.GameMode.Career;         
         }
         else
         {
             Constants.gameMode = Constants.GameMode.Free;
         }

         if (soundController != null)
         {
             soundController.ButtonSoundPlay();
         }
    }
    void Awake()
    {
        instance = GetComponent<UIController>();
    }
    void OnEnable()
    {
        
    }
    // Use this for initialization
    void Start ()
    {
        UpdateTotalCashUI();
        // Looked up once here. PressedMissionMode calls it without a null check, so a
        // LevelSelection must be in the scene.
        levelSelection = FindObjectOfType<LevelSelection>();
        soundController = FindObjectOfType<SoundController>();
        if (soundController != null)
        {
            soundController.MenuMusicPlay();
        }
        TotalScoreUIUpdate();

        // Clears the saved death flag each time the menu starts, so the next gameplay scene starts
        // with UIManager.isPlayerDieOnce false.
        PlayerPrefs.SetInt("isPlayerDieOnce", 0);
    }
    void HideBanner_LateShow()
    {
       
    }
    void OnApplicationQuit()
    {
        // Stores the current local time as the text of DateTime.ToBinary.
        PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
    }
    public void TotalScoreUIUpdate()
    {
        totalScore.text = Constants.GetTotalScore().ToString();
    }
    /// <summary>
    /// show UI or not on clicking to MissionMode
    /// </summary>
    /// <param name="val"></param>
    public void PressedMissionMode(int val)
    {
        // The mode must be stored before the refresh, because LevelSelection builds its keys from
        // it.
        SelectedMissionMode = val;
        levelSelection.CheckToUpdateLevelsUnlock();
     
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        
        HideBanner_LateShow();
    }
    public void ExitBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        if(storeopen)
        {
            storepanel.SetActive(false);
            storeopen = false;
        }
        else
        {
            quitpanel.SetActive(true);
        }

        // The back press is reported whether it closed the store or opened the quit dialog.
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.GameEvent(EventName.BackButton);
        }
    }
    public void SettingBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.GameEvent(EventName.SettingsButton);
        }
    }
    public void DailyBonusBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }
    public void MoreGameBtnClicked()
    {
        moreGames.SetActive(true);
    }
    public void FreeCashBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        if (PopUpObj == null)
        {
            PopUpShow(freeCash);
        }
    }
    public void StoreBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        if (PopUpObj == null)
        {
            PopUpShow(storeUI);
        }
    }
    public void StoreBtnClicked2()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        if (PopUpObj == null)
        {
            PopUpShow(storeUI2);
        }
    }
    void PopUpShow(GameObject freeCash)
    {
        PopUpObj = Instantiate(freeCash);
        // Passing false keeps the prefab's local layout under this object rather than its world
        // position.
        PopUpObj.transform.SetParent(gameObject.transform, false); 
    }
    /// <summary>
    /// Plays the tween animation.
    /// animMode = 1 means mode UI animate from center to off
    /// any other animMode means mode UI animate from off to center
    /// </summary>
    public void PlayTweenAnim(int animMode)
    {
        for (int i = 0; i < missionModeAnim.Length; i++)
        {
            if (animMode == 1)
            {
                missionModeAnim[i].PlayReverse();
            }
            else
            {
                missionModeAnim[i].PlayForward();
            }
        }
    }

    public void UpdateTotalCashUI()
    {
        totalCash.text = Constants.GetTotalCash().ToString();
        totalCash2.text = Constants.GetTotalCash().ToString();
    }
   
    public void Rateus()
    {
        popuppanel.SetActive(true);
        popuptilte.text = "RATE US";
        popupmsg.text = "It will take a moment please rate our game!";
        valuepopup = "RateUs";
    }
    public void OnClickUnlockAll()
    {
        popuppanel.SetActive(true);
        popuptilte.text = "UNLOCK ALL";
        popupmsg.text = "Would you like to purchase unlock all feature?";
        valuepopup = "UnlockAll";
    }
    public void OnClickRemoveAds()
    {
        popuppanel.SetActive(true);
        popuptilte.text = "REMOVE ADS";
        popupmsg.text = "Would you like to purchase no ads feature?";
        valuepopup = "RemoveAds";
    }
    public void OnClickMoreGames()
    {
        popuppanel.SetActive(true);
        popuptilte.text = "MORE GAMES";
        popupmsg.text = "Would you like to see our other games?";
        valuepopup = "MoreGames";
    }
    /// <summary>
    /// Dispatches on the last value a pop-up handler stored; a value with no matching branch does
    /// nothing.
    /// </summary>
    public void YesClicked()
    {
        if (valuepopup.Equals("RemoveAds"))
        {
            if (IntegrationManager.Instance)
            {
                // The flag is written only in the success callback, and with no IntegrationManager
                // the click does nothing.
                IntegrationManager.Instance.PurchaseProduct("remove_ads", delegate
                {
                    FunOnPurchasingItem("remove_ads");
                });
            }
        }

        else if (valuepopup.Equals("Policy"))
        {
            Application.OpenURL("https://studio.example/home");
        }

        else if (valuepopup.Equals("RateUs"))
        {
            RateUS_Popup.instance.btnRateClick();
        }
        else if (valuepopup.Equals("UnlockAll"))
        {
            if (IntegrationManager.Instance)
            {
                IntegrationManager.Instance.PurchaseProduct("unlock_all",delegate
                {
                    FunOnPurchasingItem("unlock_all");
                });
            }
        }
        else if (valuepopup.Equals("MoreGames"))
        {
            Application.OpenURL("https://store.example/developer?id=Studio+Example");
        }
    }

    /// <summary>
    /// Unlock-all also grants ad removal. Its "Unlock_All" value of 1 is what
    /// LevelSelection.UnlockAll checks before setting the unlocked count to 10.
    /// </summary>
    void FunOnPurchasingItem(string productID)
    {
        if (productID == "remove_ads")
        {
            Debug.Log("add Removed");
            PlayerPrefs.SetInt("remove_ads", 1);
        }
        else if(productID == "unlock_all")
        {
            PlayerPrefs.SetInt("remove_ads", 1);
            PlayerPrefs.SetString("UnlockAll", "Secessfull");
            PlayerPrefs.SetInt("Unlock_All", 1);
        }
        else if (productID == string.Empty)
        {

        }
    }
    public void PrivcyPolicy()
    {
        popuppanel.SetActive(true);
        popuptilte.text = "PRIVACY POLICY";
        popupmsg.text = "Would you read our privacy policy?";
        valuepopup = "Policy";
    }
      
    public void DisplayLevelSelection(int val)
    {
        // Refreshes the level buttons for the mode, then swaps the back buttons and titles to the
        // level view and hides LevelUI.
        PressedMissionMode(val);
        BackBtn_LevelToMainSelection.SetActive(true);
        BackBtn_MainSelectionTomode.SetActive(false);
        MissionTitle_txt.SetActive(false);
        LevelTitle_txt.SetActive(true);
        LevelUI.SetActive(false);
    }

    public void StoreClicked()
    {
        // Marks the store as open so the next exit press closes it.
        storepanel.SetActive(true);
        storeopen = true;
    }
}
