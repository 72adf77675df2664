/*
 * Tracks bonus levels. Each entry in luckyLevels has a PlayerPrefs flag named luckyLevelStatus
 * plus its index, 0 for unclaimed and 1 for claimed. On start it finds the next unclaimed bonus
 * level, and on a level-clear screen for that exact level it unlocks the bonus button.
 * showRewardPOP grants random cash, and disableCongratsPanel marks the bonus claimed and moves on
 * to the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatePanel : MonoBehaviour 
{
    public GameObject ref_HandPointing;
	public AudioClip CoinSound;
    public int[] luckyLevels;
    private int selectedLevel, levelStatus;
    private int currentLuckyLevel;
    public Text ref_BonusText , ref_bonusMsg;
    public Button ref_Bonus_btn;
    public GameObject ref_congratsPanel;
    public Image ref_Locker, ref_inventory;
    public Sprite[] ref_inventorySprites;
    private int luckyNo , luckyIndex;
    public bool isLevelClearState;
    private SoundController soundController;

    void setLuckyLevelStatus()
    {
        selectedLevel = UIController.SelectedLevel;
        for (int i = 0; i < luckyLevels.Length; i++)
        {
            levelStatus = PlayerPrefs.GetInt("luckyLevelStatus" + i, 0);
            // Picks the first unclaimed entry at or above the selected level. With luckyLevels {3,
            // 7, 10} and level 5, index 0 is skipped because 5 > 3, so index 1 shows "on Level:
            // 7". If nothing matches, luckyIndex keeps its previous value and the text is
            // unchanged.
            if (selectedLevel <= luckyLevels[i] && levelStatus == 0)
            {
                luckyIndex = i;
                currentLuckyLevel = luckyLevels[i];
                ref_BonusText.text = "on Level: " + currentLuckyLevel;
                updateBonusStatus();
                break;
            }
        }
    }

    private void updateBonusStatus()
    {
        if (!isLevelClearState)
            return;

        if (selectedLevel == luckyLevels[luckyIndex])
        {
            ref_Bonus_btn.interactable = true;
            if (ref_HandPointing != null)
            {
                ref_HandPointing.SetActive(true);
            }
            if (ref_Locker != null)
            {
                ref_Locker.enabled = false;
            }
        }
    }

    void Start()
    {
        setLuckyLevelStatus();
        soundController=FindObjectOfType<SoundController>();
    }

    public void openStore()
    {

    }

    public void showRewardPOP()
    {
        // Random.Range with ints excludes the upper bound, so with 4 sprites luckyNo is 1, 2 or 3,
        // and the sprite shown is at index luckyNo - 1.
        luckyNo = Random.Range(1, ref_inventorySprites.Length);
        Debug.Log("HELLO " + luckyNo);
        ref_inventory.sprite = ref_inventorySprites[(luckyNo-1)];
        if(luckyNo==1)
        {
            ref_bonusMsg.text = "You have been awarded with 100 Cash";
            Constants.SetTotalCash(100);
        }
        else if(luckyNo==2)
        {
            ref_bonusMsg.text = "You have been awarded with 150 Cash";
            Constants.SetTotalCash(150);
        }
        else if(luckyNo==3)
        {
            ref_bonusMsg.text = "You have been awarded with 200 Cash";
            Constants.SetTotalCash(200);
        }

        ref_congratsPanel.SetActive(true);
    }

    public void disableCongratsPanel()
    {
        PlayerPrefs.SetInt("luckyLevelStatus" + luckyIndex, 1);
        luckyIndex++;
        // Clamps at the last entry, so after the final bonus is claimed the label keeps showing
        // that last level.
        if (luckyIndex > (luckyLevels.Length-1))
        {
            luckyIndex = (luckyLevels.Length - 1);
        }
        currentLuckyLevel = luckyLevels[luckyIndex];
        ref_BonusText.text = "On Level: "+currentLuckyLevel;
      
        ref_Bonus_btn.interactable = false;
        ref_congratsPanel.SetActive(false);
        if (ref_HandPointing != null)
        {
            ref_HandPointing.SetActive(false);
        }
        if (ref_Locker != null)
        {
            ref_Locker.enabled = true;
        }
    }

    void Update()
    {

    }

    public void bonusClick()
    {
        if (soundController!=null)
        {
            soundController.ButtonSoundPlay();
        }

        ref_congratsPanel.SetActive(true);
    }
}
