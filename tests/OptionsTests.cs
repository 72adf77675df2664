/*
 * Drives the options panel from the main menu. It checks that each toggle writes its PlayerPrefs
 * key and swaps its sprite, and that the music toggle also starts or stops the sound controller's
 * AudioSource.
 */
using UnityEngine;
using Xunit;
using static TestScene;

public class OptionsTests
{
    [Fact]
    public void MusicSoundAndControlsFollowTheOptions()
    {
        Fresh();
        var audio = SoundController.instance.GetComponent<AudioSource>();
        Load("MainMenu");
        var panel = UIController.instance.transform.Find("Options").gameObject;
        UIController.instance.SettingBtnClicked();
        panel.SetActive(true);
        // One frame after activation lets the panel set its sprites from the empty prefs, so music
        // starts on the on image and controls start on buttons.
        Host.RunFrame(0.1f);
        var options = panel.GetComponent<OptionsUIController>();
        Sprite on = options.btnOn_Img, off = options.btnOff_Img, checkOn = options.checkboxOn, checkOff = options.checkboxOff;
        Assert.Same(on, options.music_Img.sprite);
        Assert.Same(checkOn, options.button_Img.sprite);

        // A music value of 1 means off: the sprite turns to off and playback stops. The second
        // click writes 0 and playback resumes.
        options.MusicClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Same(off, options.music_Img.sprite);
        Assert.False(audio.isPlaying);
        options.MusicClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Same(on, options.music_Img.sprite);
        Assert.True(audio.isPlaying);

        options.SoundClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Same(off, options.sound_Img.sprite);

        // The two control checkboxes act as a pair, so picking buttons also clears tilt.
        options.CheckBoxClicked("tilt");
        Assert.Equal("tilt", PlayerPrefs.GetString("VehicleControl"));
        Assert.Same(checkOn, options.tilt_Img.sprite);
        options.CheckBoxClicked("buttons");
        Assert.Equal("buttons", PlayerPrefs.GetString("VehicleControl"));
        Assert.Same(checkOn, options.button_Img.sprite);
        Assert.Same(checkOff, options.tilt_Img.sprite);
    }
}
