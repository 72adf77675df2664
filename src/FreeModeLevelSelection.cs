using UnityEngine;

/// <summary>
/// The free mode mission offer, on UIManager.freemodeLevelSelection; UIManager.Awake sets instance
/// and uiManager. currentLevel is the mission running, null when none.
/// </summary>
public class FreeModeLevelSelection : MonoBehaviour
{
    public static FreeModeLevelSelection instance;
    [HideInInspector]
    public UIManager uiManager;
    [HideInInspector]
    public levelLimoSimulator_FreeMode currentLevel;
    levelLimoSimulator_FreeMode offeredLevel;

    /// <summary>
    /// Shows this panel for the level; the player's controls are already off.
    /// </summary>
    public void DisplayFreeModeSelection(levelLimoSimulator_FreeMode level, bool isCall)
    {
        offeredLevel = level;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A call may offer a level that is not shown, so the level object is shown here.
    /// </summary>
    public void AcceptBtnClicked()
    {
        currentLevel = offeredLevel;
        currentLevel.gameObject.SetActive(true);
        currentLevel.destination.gameObject.SetActive(true);
        TimeManage.instance.StartTime(currentLevel.TimeTocomplete);
        gameObject.SetActive(false);
        uiManager.EnableCarControlls();
    }

    public void DeclineBtnClicked()
    {
        gameObject.SetActive(false);
        uiManager.EnableCarControlls();
    }

    /// <summary>
    /// The running mission's destination is reached: its reward is paid and its object comes back
    /// 5 s later.
    /// </summary>
    public void MissionComplete()
    {
        TimeManage.instance.StopTime();
        Constants.SetTotalCash(currentLevel.reward);
        uiManager.freeModeSuccess.SetActive(true);
        currentLevel.destination.gameObject.SetActive(false);
        GameObject levelObject = currentLevel.gameObject;
        currentLevel = null;
        levelObject.SetActive(false);
        FreeModeLevelActivation.instance.ActiveObjectAfterDelay(levelObject);
    }
}
