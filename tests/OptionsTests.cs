using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static TestScene;

public class OptionsTests
{
    [Fact]
    public void MusicSoundAndControlsFollowTheOptions()
    {
        Fresh();
        var audio = SoundController.instance.GetComponent<AudioSource>();
        var root = Go("Options");
        var options = root.AddComponent<OptionsUIController>();
        Sprite on = new Sprite(), off = new Sprite(), checkOn = new Sprite(), checkOff = new Sprite();
        options.btnOn_Img = on; options.btnOff_Img = off; options.checkboxOn = checkOn; options.checkboxOff = checkOff;
        options.music_Img = Add<Image>("music", root); options.sound_Img = Add<Image>("sound", root);
        options.tilt_Img = Add<Image>("tilt", root); options.button_Img = Add<Image>("buttons", root);
        root.SetActive(true);
        Host.RunFrame(0.1f);
        Assert.Same(on, options.music_Img.sprite);
        Assert.Same(checkOn, options.button_Img.sprite);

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

        options.CheckBoxClicked("tilt");
        Assert.Equal("tilt", PlayerPrefs.GetString("VehicleControl"));
        Assert.Same(checkOn, options.tilt_Img.sprite);
        options.CheckBoxClicked("buttons");
        Assert.Equal("buttons", PlayerPrefs.GetString("VehicleControl"));
        Assert.Same(checkOn, options.button_Img.sprite);
        Assert.Same(checkOff, options.tilt_Img.sprite);
    }
}
