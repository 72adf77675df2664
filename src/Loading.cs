/*
 * Shows a loading screen that fills a progress image and then opens the "GamePlay" scene. A career
 * or free panel is chosen by game mode, and a heading shows the selected level. OnEnable arms the
 * fill. Update adds 0.01 per frame until the fill reaches 1, then calls ContinueBtnClicked, whose
 * coroutine waits 0.1 s before loading the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour {

    public Image ProgressBarSlider;
    public  GameObject ProgressBarPanel;
    private bool isProgBarStart;
    public GameObject loading;

    SoundController soundController;

    public GameObject freemode;
    public GameObject careerMode;

    public Text levelNo;

    void OnEnable()
    {
        isProgBarStart = true;
        // Free mode shows the free panel; any other mode shows the career panel.
        if (Constants.gameMode == Constants.GameMode.Free)
        {
            freemode.SetActive(true);
            careerMode.SetActive(false);
        }
        else
        {
            freemode.SetActive(false);
            careerMode.SetActive(true);
        }
    }
	// Use this for initialization
	void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
        LevelNoHeadingUpdateUI();
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // Starting from an empty fill this takes about 100 frames. Image.fillAmount is clamped to
	    // 1, so the >= 1 check ends the fill and starts the load once.
	    if(ProgressBarSlider.fillAmount <= 1f && isProgBarStart == true)
        {
            ProgressBarSlider.fillAmount = ProgressBarSlider.fillAmount + 0.01f;
            print("Scene Loading Update");
            if (ProgressBarSlider.fillAmount >= 1f)
            {
                isProgBarStart = false;
                ContinueBtnClicked();
                ProgressBarPanel.SetActive(false);
            }
        }
    }


    void LevelNoHeadingUpdateUI()
    {
        levelNo.text = "level # " + UIController.SelectedLevel;
    }

    public void ContinueBtnClicked()
    {
        StartCoroutine(WaitForDelay());
    }
    IEnumerator WaitForDelay()
    {
         yield return new WaitForSeconds(0.1f);
        // The loading object is shown just before LoadScene replaces the current scene.
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
        print("WaitForDelay Scene Loading Update");
    }

   

    /// <summary>
    /// Loads a scene by the given name directly, skipping the progress bar.
    /// </summary>
    public void levelName(string yourLevel)
    {
        SceneManager.LoadScene(yourLevel);
    }

    

}
