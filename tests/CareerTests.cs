/*
 * Drives career-mode play through the Fresh, Load and Run helpers, then checks the scene managers,
 * PlayerPrefs and static state. Each test calls Fresh, then sets PlayerPrefs keys or
 * UIController's static selections before Load, because the loaded scene reflects them. Contacts
 * are simulated by sending OnTriggerEnter or OnCollision messages straight to objects. Run and
 * Host.RunFrame advance time so that delayed popups, timers and destroyed objects can be observed.
 * Singletons such as UIManager.uiInstence are replaced on every load, so references taken before a
 * reload go stale, as the Replay check shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;

public class CareerTests
{
    /// <summary>
    /// Stores the mission and level selections before loading GamePlay; the defaults pick mission
    /// 1, level 1. Returns the PlayerController found in the new scene.
    /// </summary>
    static PlayerController Play(int mission = 1, int level = 1)
    {
        UIController.SelectedMissionMode = mission;
        UIController.SelectedLevel = level;
        Load("GamePlay");
        return Object.FindObjectOfType<PlayerController>();
    }

    /// <summary>
    /// Adds a new Collider to the first active object with the tag and passes it as the
    /// OnTriggerEnter argument, so every call adds one more Collider to that object.
    /// </summary>
    static void Contact(PlayerController player, string tag)
    {
        player.gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(tag).AddComponent<Collider>());
    }

    [Fact]
    public void LevelStartPlacesTheSelectedCarAndLevel()
    {
        Fresh();
        // The vehicle must be stored before Load so that the scene uses CarsList[2] as the player.
        PlayerPrefs.SetInt("SelectedVehicle", 2);
        var player = Play(2, 3);
        var levels = Object.FindObjectOfType<LevelManager>();
        Assert.Same(levels.CarsList[2], player.gameObject);
        Assert.Single(levels.CarsList, car => car.activeSelf);
        // For mission 2, level 3, only LevelList entry 13 of 33 may be active, and it must be the
        // manager's current level.
        Assert.Equal(new[] { 13 }, Enumerable.Range(0, 33).Where(i => levels.LevelList[i].activeSelf));
        Assert.Same(levels.LevelList[13].GetComponent<levelJetSkiSimulator>(), levels.currlevel);
        Assert.True(levels.currlevel.start.activeSelf && levels.currlevel.destination.activeSelf);
        // Right after the load the countdown reads 59.9, compared to three decimal places.
        Assert.Equal(59.9f, TimeManage.instance.timeLeft, 3);
        // The height is 0.5 in both loads; this level starts at z 200, while mission 3, level 1
        // below starts at the origin.
        Assert.Equal(new Vector3(0f, 0.5f, 200f), player.transform.position);
        Assert.False(player.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(player.transform.parent);
        Assert.True(player.GetComponent<RHC_HovercraftController>().canControl);
        // Mission 2 uses the second sky and light colour, night fog and no rain; mission 3
        // switches rain on with rainy fog.
        Assert.Same(levels.skyList[1], levels.mainCamSkybox.material);
        Assert.Equal(levels.lightColorList[1], levels.directionalLight.color);
        Assert.Equal(levels.night, RenderSettings.fogColor);
        Assert.False(levels.rain.activeSelf);

        PlayerPrefs.SetInt("SelectedVehicle", 1);
        player = Play(3, 1);
        Assert.Equal(new Vector3(0f, 0.5f, 0f), player.transform.position);
        // The reload replaced the scene, so the LevelManager is found again before its rain is
        // read.
        levels = Object.FindObjectOfType<LevelManager>();
        Assert.True(levels.rain.activeSelf);
        Assert.Equal(levels.rainy, RenderSettings.fogColor);
    }

    [Fact]
    public void FinishingALevelPaysLevelStarAndRings()
    {
        Fresh();
        // Stored progress 1 must become 2 once this level is cleared.
        PlayerPrefs.SetInt("MissionMode_1", 1);
        var player = Play();
        var level = Object.FindObjectOfType<LevelManager>().currlevel;
        // The TargetTask contact respawns the car at the start point, copying x and z and forcing
        // the height to 0.5, so (5, 9, 7) becomes (5, 0.5, 7).
        level.startPointCarPosition.position = new Vector3(5f, 9f, 7f);
        // Fetched before the contact, which deactivates it, and an inactive object can no longer
        // be found by tag.
        var target = GameObject.FindGameObjectWithTag("TargetTask");
        Contact(player, "TargetTask");
        Assert.Equal(new Vector3(5f, 0.5f, 7f), player.transform.position);
        Assert.False(target.activeSelf);
        Assert.True(level.start.transform.Find("FinalDestination").gameObject.activeSelf);

        var rings = level.transform.Find("Rings");
        // Each ring gets its own Collider and trigger message; three rings bring the crossing
        // counter to 3.
        for (int i = 0; i < rings.childCount; i++) player.gameObject.SendMessage("OnTriggerEnter", rings.GetChild(i).gameObject.AddComponent<Collider>());
        Contact(player, "Star");
        Assert.True(player.starParticlesEffect.activeSelf);
        Assert.Same(SoundController.instance.starsCollect, SoundController.instance.GetComponent<AudioSource>().lastOneShot);
        // Final freezes the car at the end point; rings, star and payout resolve within the
        // following 0.2 seconds.
        Contact(player, "Final");
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(level.EndPointCarPosition.position, player.transform.position);
        Run(0.2f);
        Assert.Equal(0, rings.childCount);
        Assert.Null(GameObject.FindGameObjectWithTag("Star"));
        Assert.Equal(3, UIManager.RingCrossingCounter);
        Assert.Equal(0f, Time.timeScale);
        var complete = UIManager.uiInstence.levelComplete.GetComponent<LevelCompleteUI>();
        // Worked payout: level 100 + star 50 + rings 15 = 165, credited to both cash and score
        // while the game is paused.
        Assert.Equal(new[] { "100", "50", "15", "165" }, Bonuses(complete));
        Assert.Equal(165, Constants.GetTotalCash());
        Assert.Equal(165, Constants.GetTotalScore());
        Assert.Equal(2, PlayerPrefs.GetInt("MissionMode_1"));
        // After NextPressed, time runs again but the countdown stays still while MainMenu loads.
        float left = TimeManage.instance.timeLeft;
        complete.NextPressed();
        Assert.Equal(1f, Time.timeScale);
        Run(0.2f);
        Assert.Equal(left, TimeManage.instance.timeLeft);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // A replay without ring or star contacts earns only the level bonus: 100 + 0 + 0 = 100.
        player = Play();
        Contact(player, "TargetTask");
        Contact(player, "Final");
        Run(0.2f);
        Assert.Equal(new[] { "100", "0", "0", "100" }, Bonuses(UIManager.uiInstence.levelComplete.GetComponent<LevelCompleteUI>()));
    }

    static string[] Bonuses(LevelCompleteUI complete)
    {
        // Reads the four payout labels in a fixed order: level, star, ring, total.
        return new[] { complete.levelBonus_lbl, complete.starCollectBonus_lbl, complete.ringBonus_lbl, complete.totalBonus_lbl }.Select(label => label.text).ToArray();
    }

    [Fact]
    public void UnlocksFollowTheHighestLevelAndStarsOnlyImprove()
    {
        Fresh();
        // The unlock count follows stored progress: 3 gives 3, and 11 with level 11 selected gives
        // 11.
        PlayerPrefs.SetInt("MissionMode_1", 3);
        UIController.SelectedLevel = 2;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(3, LevelSelection.GetTotalUnlockLevels());
        PlayerPrefs.SetInt("MissionMode_1", 11);
        UIController.SelectedLevel = 11;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(11, LevelSelection.GetTotalUnlockLevels());
        // Values 1, 2 and 1 are saved for level 11, and 2 remains stored, so a later lower result
        // never replaces a higher one.
        LevelSelection.SetTotalStarsInEachLevel(1);
        UIController.LevelStar = 2;
        LevelSelection.SetTotalStarsInEachLevel(2);
        UIController.LevelStar = 1;
        LevelSelection.SetTotalStarsInEachLevel(1);
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(11));
    }

    [Fact]
    public void CrashThenContinueOrGameOver()
    {
        Fresh();
        var player = Play();
        var ui = UIManager.uiInstence;
        var hit = new Collision(GameObject.FindGameObjectWithTag("Hurdles"));
        // Three hurdle hits leave the car running; the fourth shows the crash image and removes
        // control.
        for (int i = 0; i < 3; i++) player.gameObject.SendMessage("OnCollisionEnter", hit);
        Assert.False(ui.crashedImg.activeSelf);
        player.gameObject.SendMessage("OnCollisionEnter", hit);
        Assert.True(ui.crashedImg.activeSelf);
        Assert.False(player.GetComponent<RHC_HovercraftController>().canControl);
        // While crashed the countdown is frozen, and the popup with only the career buttons
        // appears between 3.9 and 4.1 seconds after the crash.
        float left = TimeManage.instance.timeLeft;
        Run(3.9f);
        Assert.Equal(left, TimeManage.instance.timeLeft);
        Assert.False(ui.crashPopUp.activeSelf);
        Run(0.2f);
        var crash = ui.crashPopUp.GetComponent<CrashPopUP>();
        Assert.True(crash.CareerModeBtns.activeSelf && !crash.freeModeBtns.activeSelf);

        // Continuing clears the crash, restores control and restarts the countdown.
        crash.WatchVideoToContinue();
        Assert.False(ui.crashedImg.activeSelf || ui.crashPopUp.activeSelf);
        Assert.True(player.GetComponent<RHC_HovercraftController>().canControl);
        Run(1f);
        Assert.True(TimeManage.instance.timeLeft < left);
        // Four hits right after the continue do not crash while the car is invincible; by 2.1
        // seconds the invincibility is over.
        for (int i = 0; i < 4; i++) player.gameObject.SendMessage("OnCollisionEnter", hit);
        Assert.False(ui.crashedImg.activeSelf);
        Run(1.1f);
        Assert.False(UIManager.isInvinsible);
        // Had earlier hits still counted, these three would crash, so the test expects the count
        // to start over.
        for (int i = 0; i < 3; i++) player.gameObject.SendMessage("OnCollisionEnter", hit);
        Assert.False(ui.crashedImg.activeSelf);

        // After BackBtn and btnHome, game over pauses time, marks the player as having died once
        // and sets the camera view to 1.
        var camera = Object.FindObjectOfType<VehicleCamera>();
        crash.BackBtn();
        crash.btnHome();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.gameOver.activeSelf && UIManager.isPlayerDieOnce);
        Assert.Equal(1, camera.currentView);
        // Replay resumes time and reloads GamePlay after a frame; the old UIManager then compares
        // false as a destroyed object.
        ui.gameOver.GetComponent<GameOverUI>().Replay();
        Assert.Equal(1f, Time.timeScale);
        Host.RunFrame(0.1f);
        Assert.False(ui);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        // The panel is switched on by hand to test Home on the reloaded scene.
        UIManager.uiInstence.gameOver.SetActive(true);
        UIManager.uiInstence.gameOver.GetComponent<GameOverUI>().Home();
        Host.RunFrame(0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TimeRunsOutOnlyWhileCounting()
    {
        Fresh();
        Play();
        var ui = UIManager.uiInstence;
        // Seventy one-second steps while paused never time out, but sixty steps after resuming
        // show the time-over image and not the crash image.
        TimeManage.instance.PauseTime();
        Run(70f, 1f);
        Assert.False(ui.TimeImg.activeSelf);
        TimeManage.instance.ResumeTime();
        Run(60f, 1f);
        Assert.True(ui.TimeImg.activeSelf && !ui.crashedImg.activeSelf);
    }

    [Fact]
    public void PauseHelpAndRacePointHoldTheGame()
    {
        Fresh();
        var player = Play();
        var ui = UIManager.uiInstence;
        // Pause and help both stop time, pause also hides the main camera, and Resume and
        // CloseHelp undo them.
        ui.GamePause();
        Assert.True(Time.timeScale == 0f && ui.pause.activeSelf && !ui.mainCam.activeSelf);
        Host.RunFrame(0.1f);
        ui.pause.GetComponent<BaseUI>().Resume();
        Assert.True(Time.timeScale == 1f && !ui.pause.activeSelf && ui.mainCam.activeSelf);
        ui.ShowHelp();
        Assert.True(Time.timeScale == 0f && ui.helpMenu.activeSelf);
        ui.CloseHelp();
        Assert.True(Time.timeScale == 1f && !ui.helpMenu.activeSelf);

        // Career mode has no active RacePoint; Free mode set before the next load provides one.
        Assert.Null(GameObject.FindGameObjectWithTag("RacePoint"));
        Constants.gameMode = Constants.GameMode.Free;
        player = Play();
        ui = UIManager.uiInstence;
        // Touching it pauses time, opens the race dialog, blocks the canvas and hides the point,
        // which returns between 1.9 and 2.1 seconds after the dialog closes.
        Contact(player, "RacePoint");
        Assert.True(Time.timeScale == 0f && ui.RaceDialog.activeSelf && !ui.mainCamvas.interactable && !ui.RacePoint.activeSelf);
        ui.RaceDialogOff();
        Assert.True(Time.timeScale == 1f && !ui.RaceDialog.activeSelf && ui.mainCamvas.interactable);
        Run(1.9f);
        Assert.False(ui.RacePoint.activeSelf);
        Run(0.2f);
        Assert.True(ui.RacePoint.activeSelf);
        ui.GoToRace();
        Host.RunFrame(0.1f);
        Assert.Equal("RaceGamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WaterAndControlSettings()
    {
        Fresh();
        var player = Play();
        var water = new Collision(GameObject.FindGameObjectWithTag("Water"));
        // Staying on Water turns splash, hose and wave on and both nitro effects off; leaving
        // reverses all five.
        player.gameObject.SendMessage("OnCollisionStay", water);
        Assert.True(player.waterSplash.activeSelf && player.hose.activeSelf && player.boatWave.activeSelf);
        Assert.False(player.nitroBoostL.activeSelf || player.nitroBoostR.activeSelf);
        player.gameObject.SendMessage("OnCollisionExit", water);
        Assert.False(player.waterSplash.activeSelf || player.hose.activeSelf || player.boatWave.activeSelf);
        Assert.True(player.nitroBoostL.activeSelf && player.nitroBoostR.activeSelf);

        // After the first load the settings clone already sits under the UI; after the second it
        // appears only once VehicleSettingsClicked and a frame have run.
        Assert.NotNull(UIManager.uiInstence.transform.Find("ControlSettings(Clone)").GetComponent<OptionsUIController>());
        Play();
        var ui = UIManager.uiInstence;
        Assert.Null(ui.transform.Find("ControlSettings(Clone)"));
        ui.pause.GetComponent<BaseUI>().VehicleSettingsClicked();
        Host.RunFrame(0.1f);
        // The chosen control scheme is stored under VehicleControl.
        ui.transform.Find("ControlSettings(Clone)").GetComponent<OptionsUIController>().CheckBoxClicked("tilt");
        Assert.Equal("tilt", PlayerPrefs.GetString("VehicleControl"));
    }

    [Fact]
    public void TrafficWaitsForContactsToEnd()
    {
        Fresh();
        var player = Play().gameObject.AddComponent<Collider>();
        var traffic = Object.FindObjectOfType<TrafficController>();
        var route = traffic.transform.parent;
        // Contact plays a clip from TrafficSoundsList; after the contact ends, the route parent
        // stays still for 1.9 seconds and has moved along x by 2.1.
        traffic.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Contains(SoundController.instance.GetComponent<AudioSource>().lastOneShot, SoundController.instance.TrafficSoundsList);
        float x = route.position.x;
        traffic.gameObject.SendMessage("OnTriggerExit", player);
        Run(1.9f);
        Assert.Equal(x, route.position.x);
        Run(0.2f);
        Assert.True(route.position.x > x);

        // In a race scene the route keeps moving during contact.
        traffic.isRaceScene = true;
        traffic.gameObject.SendMessage("OnTriggerEnter", player);
        x = route.position.x;
        Run(0.2f);
        Assert.True(route.position.x > x);
    }

    [Fact]
    public void WaypointsInOrderThenDestination()
    {
        Fresh();
        Play();
        // Waypoints are the children of the arrow's first child, handed out in order with the
        // previous one hidden. Passing the reached point or a child of it also advances; past the
        // last point the call returns null and shows nextDirection, and passing the last point
        // returns Destination.
        var arrow = Object.FindObjectOfType<DirectionArrow>();
        var points = arrow.transform.GetChild(0);
        Assert.Same(points.GetChild(0).gameObject, arrow.GetNextPoint());
        Assert.Same(points.GetChild(1).gameObject, arrow.GetNextPoint());
        Assert.False(points.GetChild(0).gameObject.activeSelf);
        Assert.Same(points.GetChild(2).gameObject, arrow.GetNextPoint(points.GetChild(1).GetChild(0)));
        Assert.False(points.GetChild(1).gameObject.activeSelf);
        Assert.Null(arrow.GetNextPoint());
        Assert.True(arrow.nextDirection.activeSelf);
        Assert.Same(arrow.Destination, arrow.GetNextPoint(points.GetChild(2)));
    }

    [Fact]
    public void TaskPanelTasksAndMapCamera()
    {
        Fresh();
        Play();
        var ui = UIManager.uiInstence;
        // Mode 1 slides the task panel from y 0 to 300 within 1.1 seconds; mode 0 brings it back
        // and sets the message.
        Assert.Equal(0f, ui.taskDesPanel.transform.localPosition.y);
        ui.PopUpShow_TaskDesciptionPanel(1, "Go");
        Run(1.1f);
        Assert.Equal(300f, ui.taskDesPanel.transform.localPosition.y);
        ui.PopUpShow_TaskDesciptionPanel(0, "Done");
        Run(1.1f);
        Assert.Equal(0f, ui.taskDesPanel.transform.localPosition.y);
        Assert.Equal("Done", ui.msgTaskDoing.text);

        var map = Object.FindObjectOfType<OrthographicMultiRes>();
        Assert.Equal(16f / 9f, map.mapCamera.aspect);
        var level = Object.FindObjectOfType<Level>();
        // The first call shows task 0 only; after the third, task 1 replaces it.
        level.AssignNextTask();
        Assert.True(level.TaskList[0].activeSelf && !level.TaskList[1].activeSelf);
        level.AssignNextTask();
        level.AssignNextTask();
        Assert.True(!level.TaskList[0].activeSelf && level.TaskList[1].activeSelf);
    }

    [Fact]
    public void SoundsPlayFromTheirListsOnlyWithSoundOn()
    {
        Fresh();
        var sound = SoundController.instance;
        var audio = sound.GetComponent<AudioSource>();
        // Index 4 plays that exact greeting; calls without an index pick any clip from their list.
        sound.GreetingSound(4);
        Assert.Same(sound.GreetingSoundsList[4], audio.lastOneShot);
        sound.CrashSound();
        Assert.Contains(audio.lastOneShot, sound.CrashSoundsList);
        sound.GreetingSound();
        Assert.Contains(audio.lastOneShot, sound.GreetingSoundsList);
        // Sound setting 1 mutes every effect; lastOneShot is cleared first so that any clip played
        // afterwards would be seen.
        Constants.setSound(1);
        audio.lastOneShot = null;
        sound.GreetingSound();
        sound.CrashSound();
        sound.TrafficSound();
        Assert.Null(audio.lastOneShot);
    }
}
