using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share static state (PlayerPrefs, Time, the scripts' statics).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds objects as a scene would (inactive, fields set, then active) and runs frames.
/// </summary>
static class Scene
{
    /// <summary>A fresh start: no scene objects, no prefs.</summary>
    public static void Fresh()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Constants.gameMode = Constants.GameMode.Career;
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 1;
        UIController.LevelStar = 1;
    }

    /// <summary>A root is made inactive; a child is made under its parent.</summary>
    public static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Go(name, parent).AddComponent<T>();
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++) Host.RunFrame(step);
    }

    /// <summary>The run's one SoundController, kept across scenes as the game keeps it.</summary>
    public static SoundController Sound()
    {
        if (!SoundController.instance)
        {
            var go = Go("SoundController");
            go.AddComponent<AudioSource>();
            var sound = go.AddComponent<SoundController>();
            sound.menu_music_clip = new AudioClip();
            go.SetActive(true);
        }
        return SoundController.instance;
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
