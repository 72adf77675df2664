/*
 * Exercises the splash, main menu, store, free cash, loading and lucky bonus screens and the
 * popups reached from them. Menu loads MainMenu and returns the UIController singleton; Clones
 * counts direct children with the clone suffix, which is how a duplicate popup shows up. Link
 * opening is checked through the text Output returns for a callback, and purchases succeed only
 * after IntegrationManager's test payment switch is turned on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class MenuTests
{
    static UIController Menu()
    {
        Load("MainMenu");
        return UIController.instance;
    }

    static int Clones(Component parent)
    {
        // Only direct children count, by the (Clone) suffix that Unity gives instantiated copies.
        return Enumerable.Range(0, parent.transform.childCount).Count(i => parent.transform.GetChild(i).name.EndsWith("(Clone)"));
    }

    [Fact]
    public void SplashStartsTheMusicAndOneTapLoadsTheMenu()
    {
        Fresh();
        var audio = SoundController.instance.GetComponent<AudioSource>();
        // Stopped first so the check proves that loading Splash starts the music.
        audio.Stop();
        Load("Splash");
        Assert.True(audio.isPlaying);
        var splash = Object.FindObjectOfType<SplashUI>();
        splash.SceneChange();
        Assert.Equal("Loading...", splash.Loading_txt.text);
        Host.RunFrame(0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // A second SceneChange must load nothing; the handler is removed because sceneLoaded is
        // static and would keep counting in later tests.
        int loads = 0;
        Action<UnityEngine.SceneManagement.Scene, LoadSceneMode> count = (scene, mode) => loads++;
        SceneManager.sceneLoaded += count;
        splash.SceneChange();
        Host.RunFrame(0.1f);
        SceneManager.sceneLoaded -= count;
        Assert.Equal(0, loads);
    }

    [Fact]
    public void MenuShowsCashAndScoreAndResetsTheDeathFlag()
    {
        Fresh();
        // Both cash labels show TotalCash, and the menu resets isPlayerDieOnce to 0.
        PlayerPrefs.SetInt("TotalCash", 700);
        PlayerPrefs.SetInt("TotalScore", 90);
        PlayerPrefs.SetInt("isPlayerDieOnce", 1);
        var ui = Menu();
        Assert.Equal("700", ui.totalCash.text);
        Assert.Equal("700", ui.totalCash2.text);
        Assert.Equal("90", ui.totalScore.text);
        Assert.Equal(0, PlayerPrefs.GetInt("isPlayerDieOnce"));
    }

    [Fact]
    public void ModeZeroIsCareerAnyOtherFree()
    {
        Fresh();
        var ui = Menu();
        // Any mode other than 0 selects free mode.
        ui.modeSelection(2);
        Assert.Equal(Constants.GameMode.Free, Constants.gameMode);
        ui.modeSelection(0);
        Assert.Equal(Constants.GameMode.Career, Constants.gameMode);
    }

    [Fact]
    public void MissionAndLevelSelection()
    {
        Fresh();
        // With progress 4 in mission 2, buttons 0 to 3 are enabled and use LevelImgList[i % 3], so
        // i = 3 wraps to image 0; locked buttons use image 3.
        PlayerPrefs.SetInt("MissionMode_2", 4);
        var ui = Menu();
        var selection = Object.FindObjectOfType<LevelSelection>();
        ui.DisplayLevelSelection(2);
        Assert.Equal(2, UIController.SelectedMissionMode);
        for (int i = 0; i < 11; i++)
        {
            Assert.Equal(i < 4, selection.levelList[i].GetComponent<Button>().interactable);
            Assert.Same(selection.LevelImgList[i < 4 ? i % 3 : 3], selection.levelList[i].GetComponent<Image>().sprite);
        }
        // Mission 3 has no progress, so one level is unlocked; Unlock_All raises the count to 10
        // once the panel is switched off and on.
        ui.DisplayLevelSelection(3);
        Assert.Equal(1, LevelSelection.GetTotalUnlockLevels());
        PlayerPrefs.SetInt("Unlock_All", 1);
        selection.gameObject.SetActive(false);
        selection.gameObject.SetActive(true);
        Assert.Equal(10, LevelSelection.GetTotalUnlockLevels());

        Run(1.1f);
        // Level 2 lights glow index 1 and shows five objective rows; level 3 shows four.
        selection.LevelsClick(2);
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 11).Where(i => selection.glows[i].enabled));
        Assert.Equal(2, UIController.SelectedLevel);
        Assert.Equal(5, selection.totalObjectivesList.Count(row => row.activeSelf));
        selection.LevelsClick(3);
        Assert.Equal(4, selection.totalObjectivesList.Count(row => row.activeSelf));
        Assert.True(selection.playBtn.activeSelf && selection.DiscriptionPanel.activeSelf);

        // Back hides play and description, moves the panel to x 440 and re-enables the mission
        // tweens; the rows clear 0.1 seconds later.
        selection.BackBtnClicked();
        Assert.False(selection.playBtn.activeSelf || selection.DiscriptionPanel.activeSelf);
        Assert.Equal(440f, selection.LevelUIPanel.transform.localPosition.x);
        Assert.All(ui.missionModeAnim, tween => Assert.True(tween.enabled));
        Assert.Equal(4, selection.totalObjectivesList.Count(row => row.activeSelf));
        Run(0.1f);
        Assert.Equal(0, selection.totalObjectivesList.Count(row => row.activeSelf));

        selection.PlayBtnClicked();
        Assert.True(ui.VehicalSelection.activeSelf);
    }

    [Fact]
    public void PopupsOpenTheirPagesAndPurchasesNeedPayment()
    {
        Fresh();
        var ui = Menu();
        // Each popup sets its title and message, and Yes opens its page; remove ads and unlock all
        // store nothing while payment fails.
        ui.Rateus();
        Assert.Equal("RATE US", ui.popuptilte.text);
        Assert.Equal("It will take a moment please rate our game!", ui.popupmsg.text);
        Assert.Contains("OpenURL: https://store.example/details?id=jetski", Output(ui.YesClicked));
        ui.OnClickMoreGames();
        Assert.Equal("MORE GAMES", ui.popuptilte.text);
        Assert.Contains("OpenURL: https://store.example/developer?id=Studio+Example", Output(ui.YesClicked));
        ui.PrivcyPolicy();
        Assert.Equal("PRIVACY POLICY", ui.popuptilte.text);
        Assert.Contains("OpenURL: https://studio.example/home", Output(ui.YesClicked));
        ui.OnClickRemoveAds();
        Assert.Equal("REMOVE ADS", ui.popuptilte.text);
        ui.YesClicked();
        ui.OnClickUnlockAll();
        Assert.Equal("UNLOCK ALL", ui.popuptilte.text);
        ui.YesClicked();
        Assert.False(PlayerPrefs.HasKey("remove_ads") || PlayerPrefs.HasKey("Unlock_All"));

        // With payment, remove ads sets only remove_ads; after DeleteAll, unlock all writes its
        // own keys and remove_ads too.
        IntegrationManager.Instance.SetPaysForTest(true);
        ui.OnClickRemoveAds();
        ui.YesClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("remove_ads"));
        Assert.False(PlayerPrefs.HasKey("Unlock_All"));
        PlayerPrefs.DeleteAll();
        ui.OnClickUnlockAll();
        ui.YesClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("remove_ads"));
        Assert.Equal("Secessfull", PlayerPrefs.GetString("UnlockAll"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock_All"));
    }

    [Fact]
    public void PolicyOpensThePrivacyPage()
    {
        Fresh();
        Menu();
        Assert.Contains("OpenURL: http://studio.example/privacy/", Output(Object.FindObjectOfType<PolicyUI>().PrivacyPolicyBtn));
    }

    [Fact]
    public void StorePopupOpensOnceAndSellsOnlyWhenPaid()
    {
        Fresh();
        var ui = Menu();
        // Three open buttons in one frame create a single popup, whose own tween is running after
        // a frame.
        ui.StoreBtnClicked();
        ui.StoreBtnClicked2();
        ui.FreeCashBtnClicked();
        Assert.Equal(1, Clones(ui));
        Host.RunFrame(0.1f);
        var store = ui.GetComponentInChildren<Store>();
        Assert.Same(store.gameObject, store.tweenPos.gameObject);
        Assert.True(store.tweenPos.enabled);
        Assert.True(store.transform.localPosition.y > -800f);

        // An unpaid pack adds nothing; the four paid packs add 15000 in total, and the label
        // follows.
        store.CurrencyPack("cp_1");
        Assert.Equal(0, Constants.GetTotalCash());
        IntegrationManager.Instance.SetPaysForTest(true);
        foreach (var pack in new[] { "cp_1", "cp_2", "cp_3", "cp_9" }) store.CurrencyPack(pack);
        Assert.Equal(15000, Constants.GetTotalCash());
        Assert.Equal("15000", ui.totalCash.text);

        // The menu store is destroyed after Back, so reopening yields one clone; the gameplay
        // store, storeUI, is only hidden.
        store.BackBtnClicked();
        Host.RunFrame(0.1f);
        Assert.False(store);
        ui.StoreBtnClicked2();
        Assert.Equal(1, Clones(ui));

        Load("GamePlay");
        UIManager.uiInstence.pause.GetComponent<BaseUI>().StoreBtnClicked();
        Host.RunFrame(0.1f);
        store = UIManager.uiInstence.storeUI.GetComponent<Store>();
        Assert.True(store.tweenPos.enabled);
        store.BackBtnClicked();
        Host.RunFrame(0.1f);
        Assert.True(store && !store.gameObject.activeSelf);
    }

    [Fact]
    public void FreeCashTimerAndVideoRewards()
    {
        Fresh();
        var ui = Menu();
        ui.FreeCashBtnClicked();
        Host.RunFrame(0.1f);
        var panel = Object.FindObjectOfType<FreeCashPanel>();
        Assert.Same(panel.transform, panel.Panels[0].panel.transform.parent);
        // The first collect pays 250 and starts an 1800-second timer; collecting during it shows
        // the third panel, and a video adds 250 more, giving 500.
        panel.CollectTimerReward();
        Assert.Equal("250", ui.totalCash.text);
        Assert.True(panel.Panels[1].panel.activeSelf);
        Assert.Equal(1800f, PlayerPrefs.GetFloat("RewardTimer"));
        panel.CollectTimerReward();
        Assert.True(panel.Panels[2].panel.activeSelf && !panel.Panels[1].panel.activeSelf);
        Run(0.4f);
        Assert.Equal("Ea", panel.Panels[2].TitleMsg.text);
        panel.VideoRewards();
        Assert.Equal("500", ui.totalCash.text);
        panel.ClosePanel("MainPanel");
        Host.RunFrame(0.1f);
        Assert.False(panel);
        // Closing stores a lower remaining time and LastGameTime.
        Assert.True(PlayerPrefs.GetFloat("RewardTimer") < 1800f && PlayerPrefs.HasKey("LastGameTime"));

        PlayerPrefs.SetFloat("RewardTimer", 1800f);
        // LastGameTime holds DateTime.ToBinary; 1800 − 600 = 1200 seconds left, already below 20
        // minutes when shown, so the text reads 19m 59s.
        PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddSeconds(-600).ToBinary().ToString());
        ui.FreeCashBtnClicked();
        Host.RunFrame(0.1f);
        panel = Object.FindObjectOfType<FreeCashPanel>();
        Assert.Equal("Collect In:\n00h 19m 59s", panel.FreeCashTimeTxt.text);
        panel.ClosePanel("MainPanel");
        Host.RunFrame(0.1f);

        PlayerPrefs.SetFloat("RewardTimer", 1800f);
        // With 0.5 seconds left, 0.7 seconds of frames end the countdown.
        PlayerPrefs.SetString("LastGameTime", DateTime.Now.AddSeconds(-1799.5).ToBinary().ToString());
        ui.FreeCashBtnClicked();
        Run(0.7f);
        Assert.StartsWith("Collect!", Object.FindObjectOfType<FreeCashPanel>().FreeCashTimeTxt.text);
    }

    [Fact]
    public void BackClosesTheStoreOrAsksToQuit()
    {
        Fresh();
        var ui = Menu();
        ui.StoreClicked();
        // Back first closes the store; with nothing open it shows the quit panel with exactly one
        // game, also when reopened, and Yes saves NowDate.
        ui.ExitBtnClicked();
        Assert.False(ui.storepanel.activeSelf || ui.quitpanel.activeSelf);
        ui.ExitBtnClicked();
        Assert.True(ui.quitpanel.activeSelf);
        var games = ui.quitpanel.GetComponent<QuitGame_Manager>().Games;
        Assert.Single(games, game => game.activeSelf);
        ui.quitpanel.SetActive(false);
        ui.ExitBtnClicked();
        Assert.Single(games, game => game.activeSelf);
        Host.RunFrame(0.1f);
        ui.quitpanel.GetComponent<QuitUIController>().YesPressed();
        Assert.True(PlayerPrefs.HasKey("NowDate"));
    }

    [Fact]
    public void LoadingFillsTheBarThenLoadsGamePlay()
    {
        Fresh();
        var ui = Menu();
        var panel = ui.VehicalSelection.GetComponent<VehicleSelection>().loadingPanel;
        var loading = panel.GetComponent<Loading>();
        panel.SetActive(true);
        // Enabling the panel picks career or free text from the game mode.
        Assert.True(loading.careerMode.activeSelf && !loading.freemode.activeSelf);
        panel.SetActive(false);
        Constants.gameMode = Constants.GameMode.Free;
        UIController.SelectedLevel = 3;
        panel.SetActive(true);
        Host.RunFrame(0.01f);
        Assert.True(loading.freemode.activeSelf && !loading.careerMode.activeSelf);
        Assert.Equal("level # 3", loading.levelNo.text);
        // One 0.01-second frame fills 0.01 of the bar, so the capped loop covers it; about 0.1
        // seconds after the bar is full the loading object hides and GamePlay loads.
        Assert.Equal(0.01f, loading.ProgressBarSlider.fillAmount, 4);
        for (int i = 0; i < 200 && loading.ProgressBarPanel.activeSelf; i++) Host.RunFrame(0.01f);
        Assert.True(loading.ProgressBarSlider.fillAmount >= 1f);
        Run(0.09f, 0.01f);
        Assert.False(loading.loading.activeSelf);
        Run(0.02f, 0.01f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingGameScreenShowsOncePerRun()
    {
        Fresh();
        // The flag is static, so it is cleared first; Escape hides the screen, and later menu
        // loads have none until the flag is cleared.
        LoadingGame_Manager.isDisplayed = false;
        Menu();
        var screen = Object.FindObjectOfType<LoadingGame_Manager>();
        Input.SetFrame(null, KeyCode.Escape);
        Host.RunFrame(0.1f);
        Assert.False(screen.gameObject.activeSelf);
        Menu();
        Assert.Null(Object.FindObjectOfType<LoadingGame_Manager>());
        LoadingGame_Manager.isDisplayed = false;
        Menu();
        screen = Object.FindObjectOfType<LoadingGame_Manager>();
        // OpenLink opens the address and hides the screen.
        Assert.Contains("OpenURL: https://games.example", Output(() => screen.OpenLink("https://games.example")));
        Assert.False(screen.gameObject.activeSelf);
    }

    /// <summary>The lucky bonus of the menu's level selection, or of the level-complete popup.</summary>
    static GameStatePanel LuckyBonus(string scene, int level)
    {
        UIController.SelectedLevel = level;
        Load(scene);
        // In gameplay the panel belongs to the level-complete popup, so that popup is shown and
        // given a frame first.
        if (scene == "GamePlay")
        {
            UIManager.uiInstence.LevelComplete();
            Host.RunFrame(0.1f);
        }
        return Object.FindObjectOfType<GameStatePanel>();
    }

    [Fact]
    public void LuckyLevelBonusOnlyOnItsLevelClear()
    {
        Fresh();
        // Status key 0 makes level 6 the lucky level: level 2 and the menu keep the button
        // disabled, while clearing level 6 enables it and hides the lock.
        PlayerPrefs.SetInt("luckyLevelStatus0", 1);
        var bonus = LuckyBonus("GamePlay", 2);
        Assert.Equal("on Level: 6", bonus.ref_BonusText.text);
        Assert.False(bonus.ref_Bonus_btn.interactable);
        Assert.False(LuckyBonus("MainMenu", 6).ref_Bonus_btn.interactable);
        bonus = LuckyBonus("GamePlay", 6);
        Assert.True(bonus.ref_Bonus_btn.interactable && !bonus.ref_Locker.enabled);

        int before = Constants.GetTotalCash();
        // The fixed seed makes the draw repeatable; the reward is 100, 150 or 200, and the message
        // quotes it.
        Random.InitState(7);
        bonus.showRewardPOP();
        int cash = Constants.GetTotalCash() - before;
        Assert.Contains(cash, new[] { 100, 150, 200 });
        Assert.Equal("You have been awarded with " + cash + " Cash", bonus.ref_bonusMsg.text);
        // Closing sets status key 1, moves the target to level 9 and locks again; a second close
        // leaves the text unchanged.
        bonus.disableCongratsPanel();
        Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus1"));
        Assert.Equal("On Level: 9", bonus.ref_BonusText.text);
        Assert.False(bonus.ref_Bonus_btn.interactable || bonus.ref_congratsPanel.activeSelf);
        Assert.True(bonus.ref_Locker.enabled);
        bonus.disableCongratsPanel();
        Assert.Equal("On Level: 9", bonus.ref_BonusText.text);
    }
}
