/*
 * In free mode, switches on level markers grouped by vehicle index and colors them by whether the
 * selected vehicle reaches that group. It then keeps showing a job prompt on a repeating timer
 * while no level is in progress. PickCall picks a level from groups up to the selected vehicle,
 * hands it to FreeModeLevelSelection and reschedules the prompt. Outside free mode the second
 * child is hidden instead.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FreeModeLevelActivation : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> ActivatedLevels;

    [System.Serializable]
    public class FreemodeLevel
    {
        public List<GameObject> levels;
    }
    public List<FreemodeLevel> freeModeLevel;

    public static FreeModeLevelActivation instance;
    public GameObject message;
    int CarIndex;
    private void Awake()
    {
        instance = GetComponent<FreeModeLevelActivation>();
    }
    void Start()
    {
        message.SetActive(false);
        if (Constants.gameMode == Constants.GameMode.Free)
        {
            CarIndex = PlayerPrefs.GetInt("SelectedVehicle", 0);
            FreeModeLevels();
            // Integer Random.Range excludes its maximum, so the first prompt comes after 10 to 14
            // seconds and then repeats every 60 to 79.
            InvokeRepeating("Call", Random.Range(10, 15), Random.Range(60, 80));
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    public void FreeModeLevels()
    {
        int enemyLevelCount = 6;
        for (int i = 0; i < 3; i++)
        {
            // Red markers come from groups above the selected vehicle. When there are none,
            // Random.Range(CarIndex + 1, Count) returns its minimum, which fails the check: with 4
            // groups and CarIndex 3, all six markers come out green.
            int tempCarIndex = Random.Range(CarIndex + 1, freeModeLevel.Count);
            if (freeModeLevel.Count > tempCarIndex)
            {
                // Each red marker placed takes one away from the green count, so six picks are
                // made in all. The same marker can be picked twice, which leaves fewer distinct
                // active levels.
                enemyLevelCount--;
                int LevelIndex = Random.Range(0, freeModeLevel[tempCarIndex].levels.Count);
                freeModeLevel[tempCarIndex].levels[LevelIndex].SetActive(true);
                freeModeLevel[tempCarIndex].levels[LevelIndex].GetComponent<ParticleSystem>().startColor = Color.red;
                freeModeLevel[tempCarIndex].levels[LevelIndex].GetComponent<makeMapObject>().color = Color.red;
            }
        }
        for (int i = 0; i < enemyLevelCount; i++)
        {
            // Green markers come from groups 0 to CarIndex, so CarIndex must be below the group
            // count.
            int tempCarIndex = Random.Range(0, CarIndex + 1);
            int LevelIndex = Random.Range(0, freeModeLevel[tempCarIndex].levels.Count);
            freeModeLevel[tempCarIndex].levels[LevelIndex].SetActive(true);
            freeModeLevel[tempCarIndex].levels[LevelIndex].GetComponent<ParticleSystem>().startColor = Color.green;
            freeModeLevel[tempCarIndex].levels[LevelIndex].GetComponent<makeMapObject>().color = Color.green;
        }
    }

    IEnumerator activeObject(GameObject curentLevel)
    {
        yield return new WaitForSeconds(5);
        curentLevel.SetActive(true);
    }

    void Call()
    {
        if (FreeModeLevelSelection.instance.currentLevel == null)
        {
            message.SetActive(true);
        }
    }
    public void PickCall()
    {
        int carIndex = Random.Range(0, CarIndex + 1);
        int LevelIndex = Random.Range(0, freeModeLevel[carIndex].levels.Count);
        FindObjectOfType<PlayerController>().DisablePlayerControls();
        FreeModeLevelSelection.instance.DisplayFreeModeSelection(freeModeLevel[carIndex].levels[LevelIndex].GetComponent<levelLimoSimulator_FreeMode>(),true);
        ResetCallTime(60,60);
    }

    public void ResetCallTime(int start, int end)
    {
        CancelInvoke("Call");
        // For example, ResetCallTime(60, 60) gives a first prompt after 50 to 69 seconds and the
        // same range between repeats.
        InvokeRepeating("Call", Random.Range(start-10, start+10), Random.Range(end-10, end+10));
        message.SetActive(false);
    }

    public void ActiveObjectAfterDelay(GameObject currentobject)
    {
        StartCoroutine(activeObject(currentobject));
    }
}
