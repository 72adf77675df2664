/*
 * Sets the options screen's music, sound and vehicle-control buttons from saved settings and
 * toggles them on click. Music and sound state goes through Constants: setMusic and setSound
 * receive 1 for off and 0 for on. setBtns writes 0 for a missing "music" or "sound" key and shows
 * the on sprite, so a fresh install starts with both on. The control choice is stored as "tilt" or
 * "buttons". Each click also plays the button sound through the SoundController found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsUIController : MonoBehaviour {

    public Sprite btnOn_Img;
    public Sprite btnOff_Img;
    public Image music_Img;
    public Image sound_Img;
    public Image tilt_Img;
    public Image button_Img;
    public Sprite checkboxOn;
    public Sprite checkboxOff;
    SoundController soundController;

	void Start ()
    {
        

        // setBtns runs before soundController is looked up and does not use it.
        setBtns ();
        soundController = FindObjectOfType<SoundController>();
        VehicleControlsUpdateUI();
    }
    void setBtns()
    {
        if (!PlayerPrefs.HasKey ("music")) 
        {
            PlayerPrefs.SetInt ("music", 0);
            music_Img.sprite = btnOn_Img;
        }
        else 
        {
            if (!Constants.isMusicOn ()) {
                music_Img.sprite = btnOff_Img;
            } 
            else 
            {
                music_Img.sprite = btnOn_Img;
            }
        }
        if (!PlayerPrefs.HasKey ("sound")) 
        {
            PlayerPrefs.SetInt ("sound", 0);
            sound_Img.sprite = btnOn_Img;
        } 
        else 
        {
            if (!Constants.isSoundOn ()) {
                sound_Img.sprite = btnOff_Img;
            } 
            else 
            {
                sound_Img.sprite = btnOn_Img;
            }
           
        }
   
    }
    /// <summary>
    /// Turning music off stops it, and turning it on starts the menu music. A SoundController must
    /// be in the scene, because the click handlers call it without a null check.
    /// </summary>
    public void MusicClicked()
    {
        if (Constants.isMusicOn ()) 
        {
            music_Img.sprite = btnOff_Img;
            Constants.setMusic (1);
            soundController.StopMusicCheck ();
        
        } 
        else 
        {
            music_Img.sprite = btnOn_Img;
            Constants.setMusic (0);
            soundController.MenuMusicPlay ();
        }
        soundController.ButtonSoundPlay();
    }
    public void SoundClicked()
    {
        if (Constants.isSoundOn ()) 
        {
            sound_Img.sprite = btnOff_Img;
            Constants.setSound (1);
        } 
        else 
        {
            sound_Img.sprite = btnOn_Img;
            Constants.setSound (0);
        }
        soundController.ButtonSoundPlay();
    }
    public void BackPressed()
    {
        soundController.ButtonSoundPlay();
        // Frees assets that nothing references any more once the options screen closes.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Any stored control value other than "tilt" shows the buttons checkbox as chosen.
    /// </summary>
    void VehicleControlsUpdateUI()
    {
        if (Constants.GetVehicleControl() == "tilt")
        {
            tilt_Img.sprite = checkboxOn;
            button_Img.sprite = checkboxOff;
        }
        else
        {
            tilt_Img.sprite = checkboxOff;
            button_Img.sprite = checkboxOn;
        }
    }
    public void CheckBoxClicked(string val)
    {
        // Any argument other than "tilt" saves "buttons".
        if(val == "tilt")
        {
            tilt_Img.sprite = checkboxOn;
            button_Img.sprite = checkboxOff;
            Constants.SetVehicleControl("tilt");
        }
        else
        {
            tilt_Img.sprite = checkboxOff;
            button_Img.sprite = checkboxOn;
            Constants.SetVehicleControl("buttons");
        }
        soundController.ButtonSoundPlay();
    }
}
