// Stand-in of the studio's ads, billing and analytics service (IntegrationManager, EventName): no
// ad, store or analytics server is reached. Purchases answer unpaid.
using System;
using UnityEngine;

public enum EventName { BackButton, GameEnded, GamePause, MainMenu, Replay, SettingsButton, ShowStore, VehicleSelectionPlayBtn, levelFail, mainMenu, pause, restart }

public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;
    bool pays;

    /// <summary>The first one is kept across scenes; a later copy destroys itself.</summary>
    void Awake()
    {
        if (Instance != null && Instance != this) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void GameEvent(EventName eventName) { Debug.Log("GameEvent: " + eventName); }

    /// <summary>Unpaid: onPurchased runs only after a test's own call to SetPaysForTest(true).</summary>
    public void PurchaseProduct(string productId, Action onPurchased) { if (pays) onPurchased(); }

    public void SetPaysForTest(bool value) { pays = value; }

    /// <summary>As a video watched to the end.</summary>
    public void ShowRewardedVideo(Action onRewarded) { onRewarded(); }
}
