/*
 * Level-complete screen. On Start it awards a star if the player never died, unlocks levels, and
 * saves the star count when it beats the stored best. It then shows the bonuses and adds them to
 * the saved totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI 
{
	public Text levelBonus_lbl;
	public Text starCollectBonus_lbl;
	public Text ringBonus_lbl;
	public Text totalBonus_lbl;
	
	private int levelBonus;
	private int starBonus;
	private int ringBonus;
	private int totalBonus;
	
	public GameObject doubleBonusBtn;
	public AudioClip scoreCounter_Clip;

    void OnEnable()
    {
    }
	
	// Use this for initialization
	void Start () 
	{
        if (UIManager.isPlayerDieOnce == false)
        {
            UIController.LevelStar++;
        }
        LevelSelection.SetTotalUnlockLevels();
		
        if ( LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
        {
            LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);		/// set the no of star in the level
        }
        UpdateUI();

     
    }

    private void UpdateUI()
    {
        // The bonus is 100 for finishing, 50 more if the star was collected, and 5 per ring
        // crossed. A collected star plus 12 rings gives 100 + 50 + 60 = 210, which is added to
        // both cash and score.
        levelBonus = 100;

        if (UIManager.isStarCollect)
        {
            starBonus = 50;
        }
        else
        {
            starBonus = 0;
        }

        ringBonus = UIManager.RingCrossingCounter * 5;

        totalBonus = levelBonus + starBonus + ringBonus;

        levelBonus_lbl.text = string.Empty + levelBonus;
        starCollectBonus_lbl.text = string.Empty + starBonus;
        ringBonus_lbl.text = string.Empty + ringBonus;
        totalBonus_lbl.text = string.Empty + totalBonus;

        Constants.SetTotalCash(totalBonus);
        Constants.SetTotalScore(totalBonus);
    }

    public void NextPressed()
    {
        Time.timeScale = 1;
        // Home from BaseUI loads the main menu; the GameEnded event is sent afterwards.
        Home();
        show_ads();
    }

    private void show_ads()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.GameEvent(EventName.GameEnded);
        }
    }
}
