// The start: does the engine's part on the stand-in in stubs/ and plays one career level. It builds
// each scene's objects when the scene loads (Scenes.cs), runs the frames, makes one player's taps by
// calling the handlers the buttons would call, and delivers the car's contacts as physics would.
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.RunFrame(0.05f);
    }

    static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== scene " + scene.name);
            Scenes.Build(scene.name);
        };
        SceneManager.LoadScene("Splash");
        Frames(2);
        Object.FindObjectOfType<SplashUI>().SceneChange();
        Frames(2);

        var ui = Object.FindObjectOfType<UIController>();
        ui.modeSelection(0);
        ui.DisplayLevelSelection(1);
        var levels = Object.FindObjectOfType<LevelSelection>();
        levels.LevelsClick(1);
        levels.PlayBtnClicked();
        Frames(2);
        Object.FindObjectOfType<VehicleSelection>().ContinueBtnClicked();
        Frames(110);

        var car = Object.FindObjectOfType<PlayerController>().gameObject;
        car.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("TargetTask").AddComponent<Collider>());
        Frames(2);
        car.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Final").AddComponent<Collider>());
        Frames(2);

        var complete = Object.FindObjectOfType<LevelCompleteUI>();
        Console.WriteLine("Level complete: level " + complete.levelBonus_lbl.text + ", star " + complete.starCollectBonus_lbl.text
            + ", rings " + complete.ringBonus_lbl.text + ", total " + complete.totalBonus_lbl.text);
        Console.WriteLine("Total cash " + Constants.GetTotalCash() + ", total score " + Constants.GetTotalScore());
        Console.WriteLine("Mission 1 levels unlocked: " + PlayerPrefs.GetInt("MissionMode_1"));
        complete.NextPressed();
        Frames(2);
        Console.WriteLine("Main menu cash label: " + Object.FindObjectOfType<UIController>().totalCash.text);
    }
}
