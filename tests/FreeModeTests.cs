/*
 * Checks free mode, where missions sit in tiers on the map and start either by touching them or by
 * answering a call. Free stores the mode and vehicle before loading GamePlay, so which tiers count
 * as reachable depends on the vehicle, and Shown returns the first active mission of a tier. The
 * tests drive the FreeModeLevelActivation and FreeModeLevelSelection singletons directly and use
 * Run to step through prompt and mission timers.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class FreeModeTests
{
    /// <summary>
    /// Mode and vehicle are stored before Load because the loaded scene reflects them.
    /// </summary>
    static FreeModeLevelActivation Free(int car)
    {
        Constants.gameMode = Constants.GameMode.Free;
        PlayerPrefs.SetInt("SelectedVehicle", car);
        Load("GamePlay");
        return FreeModeLevelActivation.instance;
    }

    static GameObject Shown(FreeModeLevelActivation activation, int tier)
    {
        // First throws if the tier has no active mission, which fails the test right there.
        return activation.freeModeLevel[tier].levels.First(mission => mission.activeSelf);
    }

    [Fact]
    public void MissionsAboveTheVehicleTierAreRed()
    {
        Fresh();
        // The fixed seed makes the random choice of shown missions repeatable.
        Random.InitState(3);
        var activation = Free(1);
        var shown = activation.freeModeLevel.SelectMany((tier, t) => tier.levels.Where(mission => mission.activeSelf).Select(mission => (t, mission))).ToList();
        // With vehicle 1, between 2 and 6 missions appear, at least one in a tier above 1.
        // Missions in tiers above the vehicle index are red in both particles and map marker, and
        // all others are green.
        Assert.InRange(shown.Count, 2, 6);
        Assert.Contains(shown, pair => pair.t > 1);
        Assert.All(shown, pair => Assert.Equal(pair.t > 1 ? Color.red : Color.green, pair.mission.GetComponent<ParticleSystem>().startColor));
        Assert.All(shown, pair => Assert.Equal(pair.t > 1 ? Color.red : Color.green, pair.mission.GetComponent<makeMapObject>().color));

        // Vehicle 4 makes every shown mission green.
        activation = Free(4);
        Assert.All(activation.freeModeLevel.SelectMany(tier => tier.levels).Where(mission => mission.activeSelf),
            mission => Assert.Equal(Color.green, mission.GetComponent<ParticleSystem>().startColor));

        Fresh();
        // Loading without choosing free mode leaves the activation's second child and every
        // mission inactive.
        Load("GamePlay");
        Assert.False(FreeModeLevelActivation.instance.transform.GetChild(1).gameObject.activeSelf);
        Assert.DoesNotContain(FreeModeLevelActivation.instance.freeModeLevel.SelectMany(tier => tier.levels), mission => mission.activeSelf);
    }

    [Fact]
    public void CallPromptComesOnlyWhileNoMissionRuns()
    {
        Fresh();
        var activation = Free(0);
        // No prompt by 9.5 seconds, one by 14.5; once dismissed it stays away 55 seconds and is
        // back within 25 more.
        Run(9.5f, 0.5f);
        Assert.False(activation.message.activeSelf);
        Run(5f, 0.5f);
        Assert.True(activation.message.activeSelf);
        activation.message.SetActive(false);
        Run(55f, 0.5f);
        Assert.False(activation.message.activeSelf);
        Run(25f, 0.5f);
        Assert.True(activation.message.activeSelf);

        // Answering hides the prompt, opens selection and freezes control; accepting picks a
        // tier-0 mission for vehicle 0, and no prompt comes during the 80 seconds it runs.
        activation.PickCall();
        Assert.False(activation.message.activeSelf);
        Assert.True(FreeModeLevelSelection.instance.gameObject.activeSelf);
        Assert.False(Object.FindObjectOfType<RHC_HovercraftController>().canControl);
        FreeModeLevelSelection.instance.AcceptBtnClicked();
        Assert.Contains(FreeModeLevelSelection.instance.currentLevel.gameObject, activation.freeModeLevel[0].levels);
        Run(80f, 0.5f);
        Assert.False(activation.message.activeSelf);
    }

    [Fact]
    public void TakingAMissionPaysItsRewardAndBringsItBack()
    {
        Fresh();
        var activation = Free(0);
        var selection = FreeModeLevelSelection.instance;
        var player = Object.FindObjectOfType<PlayerController>();
        var collider = player.gameObject.AddComponent<Collider>();
        var mission = Shown(activation, 0);
        var limo = mission.GetComponent<levelLimoSimulator_FreeMode>();
        // Touching a mission opens selection; accepting makes it current, shows its destination,
        // returns control and sets the countdown to TimeTocomplete.
        mission.SendMessage("OnTriggerEnter", collider);
        Assert.True(selection.gameObject.activeSelf);
        Assert.False(player.GetComponent<RHC_HovercraftController>().canControl);
        selection.AcceptBtnClicked();
        Assert.Same(limo, selection.currentLevel);
        Assert.True(limo.destination.gameObject.activeSelf && !selection.gameObject.activeSelf);
        Assert.True(player.GetComponent<RHC_HovercraftController>().canControl);
        Assert.Equal(limo.TimeTocomplete, TimeManage.instance.timeLeft);

        // A second touch while the mission runs does not reopen selection.
        mission.SendMessage("OnTriggerEnter", collider);
        Assert.False(selection.gameObject.activeSelf);
        // The next frame detects arrival: cash goes from 0 to the reward, success shows, and the
        // mission hides for about five seconds.
        player.transform.position = limo.destination.position;
        Host.RunFrame(0.1f);
        Assert.Equal(limo.reward, Constants.GetTotalCash());
        Assert.True(UIManager.uiInstence.freeModeSuccess.activeSelf);
        Assert.Null(selection.currentLevel);
        Assert.False(limo.destination.gameObject.activeSelf || mission.activeSelf);
        Run(5.1f);
        Assert.True(mission.activeSelf);
    }

    [Fact]
    public void DecliningGivesControlBack()
    {
        Fresh();
        var activation = Free(0);
        var player = Object.FindObjectOfType<PlayerController>();
        Shown(activation, 0).SendMessage("OnTriggerEnter", player.gameObject.AddComponent<Collider>());
        // Declining closes selection, returns control and leaves no current mission.
        FreeModeLevelSelection.instance.DeclineBtnClicked();
        Assert.False(FreeModeLevelSelection.instance.gameObject.activeSelf);
        Assert.True(player.GetComponent<RHC_HovercraftController>().canControl);
        Assert.Null(FreeModeLevelSelection.instance.currentLevel);
    }

    [Fact]
    public void CrashShowsFreeModeButtonsAndMissionTimeRunsOut()
    {
        Fresh();
        var activation = Free(0);
        var ui = UIManager.uiInstence;
        var crash = ui.crashPopUp.GetComponent<CrashPopUP>();
        // The free-mode crash popup shows only free buttons, and Back does not open game over.
        ui.WatchVideoPopUpShow();
        Assert.True(crash.freeModeBtns.activeSelf && !crash.CareerModeBtns.activeSelf);
        crash.BackBtn();
        Assert.False(ui.gameOver.activeSelf);

        activation.PickCall();
        FreeModeLevelSelection.instance.AcceptBtnClicked();
        // One second past the mission time shows the time-over image rather than the crash image.
        Run(FreeModeLevelSelection.instance.currentLevel.TimeTocomplete + 1f, 1f);
        Assert.True(ui.TimeImg.activeSelf && !ui.crashedImg.activeSelf);
    }
}
