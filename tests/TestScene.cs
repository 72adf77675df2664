using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share static state (PlayerPrefs, Time, the scripts' statics).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads scenes as the game does, building their objects with the start's Scenes, and runs frames.
/// </summary>
static class TestScene
{
    static TestScene()
    {
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
    }

    /// <summary>
    /// A fresh start: no scene objects, no prefs, the scripts' selections at their defaults. The
    /// run's one SoundController and IntegrationManager stay, as the game keeps them.
    /// </summary>
    public static void Fresh()
    {
        Host.Reset();
        if (!SoundController.instance)
        {
            Scenes.Splash();
            Host.Reset();
        }
        PlayerPrefs.DeleteAll();
        SoundController.instance.GetComponent<AudioSource>().lastOneShot = null;
        IntegrationManager.Instance.SetPaysForTest(false);
        Constants.gameMode = Constants.GameMode.Career;
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 1;
        UIController.LevelStar = 1;
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.RunFrame(0.1f);
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++) Host.RunFrame(step);
    }

    /// <summary>What the action writes to standard output.</summary>
    public static string Output(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
