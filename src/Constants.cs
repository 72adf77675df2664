/*
 * Static game-wide settings. The game mode flag lives only in memory, while sound, music, cash,
 * score and control type are read from and written to PlayerPrefs keys on every call.
 */
using UnityEngine;

public static class Constants 
{
    public enum GameMode { Career, Free };
    public static GameMode gameMode = GameMode.Career;
    public static bool ShowAddAfterSplash = true;

    public static bool isSoundOn()
    {
        // A stored 0 or a missing key means sound is on; any other value turns it off, so
        // setSound(1) mutes.
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }

    //*********************************************************
    //*****  Handle the total money of the player
    //*********************************************************
    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash",0);
    }

    /// <summary>
    /// Adds newVal to the stored total rather than replacing it: with 300 saved, SetTotalCash(100)
    /// saves 400.
    /// </summary>
    public static void SetTotalCash(int newVal)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() + newVal);
    }

    public static void ConsumeTotalCash(int consumeCash)
    {
        int sub = GetTotalCash() - consumeCash;
        // Clamps at zero, so spending 80 from 50 leaves 0 instead of -30.
        sub = (sub < 0) ? 0 : sub;
        PlayerPrefs.SetInt("TotalCash", sub);
    }

    //*********************************************************
    //*****  Handle the total score of the player
    //*********************************************************
    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    public static void SetTotalScore(int newVal)
    {
        // Accumulates like SetTotalCash: the value passed is added to the saved score.
        PlayerPrefs.SetInt("TotalScore", GetTotalScore() + newVal);
    }

    //*********************************************************
    //*****  Handle the vehicle control type
    //*********************************************************
    public static string GetVehicleControl()
    {
        // Defaults to "buttons" when no control type has been saved.
        return PlayerPrefs.GetString("VehicleControl", "buttons");
    }

    public static void SetVehicleControl(string newVal)
    {
        PlayerPrefs.SetString("VehicleControl", newVal);
    }
}
