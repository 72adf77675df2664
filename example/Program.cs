// The start: does the engine's part on the stand-in in stubs/ and plays one career level. It
// builds each scene's objects as the scene file would hold them (only what the scripts on this
// path use, blank placeholders for art), runs the frames, and makes one player's taps by calling
// the handlers the buttons would call.
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new() { return Go(name, parent).AddComponent<T>(); }
    static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
    static GameObject Hidden(string name, GameObject parent) { var go = Go(name, parent); go.SetActive(false); return go; }

    static void Splash()
    {
        var sound = Go("SoundController");
        sound.AddComponent<AudioSource>();
        var soundController = sound.AddComponent<SoundController>();
        soundController.menu_music_clip = new AudioClip();
        soundController.ingame_music_clip = new AudioClip();
        soundController.GreetingSoundsList = Many(5, i => new AudioClip());
        soundController.CrashSoundsList = Many(2, i => new AudioClip());
        soundController.TrafficSoundsList = Many(2, i => new AudioClip());
        var integration = Go("IntegrationManager");
        integration.AddComponent<IntegrationManager>();
        var canvas = Go("SplashCanvas");
        var splash = canvas.AddComponent<SplashUI>();
        splash.Loading_txt = Add<Text>("Loading_txt", canvas);
        splash.Loading_txt.gameObject.AddComponent<Animator>();
        foreach (var root in new[] { sound, integration, canvas }) root.SetActive(true);
    }

    static void MainMenu()
    {
        var canvas = Go("MenuCanvas");
        var ui = canvas.AddComponent<UIController>();
        ui.totalCash = Add<Text>("TotalCash", canvas);
        ui.totalCash2 = Add<Text>("TotalCash2", canvas);
        ui.totalScore = Add<Text>("TotalScore", canvas);
        ui.missionModeAnim = new[] { Add<TweenPosition>("MissionModes", canvas) };
        ui.BackBtn_LevelToMainSelection = Go("BackToMissions", canvas);
        ui.BackBtn_MainSelectionTomode = Go("BackToModes", canvas);
        ui.MissionTitle_txt = Go("MissionTitle", canvas);
        ui.LevelTitle_txt = Go("LevelTitle", canvas);
        ui.LevelUI = Go("MissionSelection", canvas);

        var levels = Go("LevelSelection", canvas);
        var selection = levels.AddComponent<LevelSelection>();
        selection.LevelImgList = Many(4, i => new Sprite());
        selection.levelList = Many(11, i =>
        {
            var button = Go("Level" + (i + 1), levels);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            Go("Unlocked", button);
            return button;
        });
        selection.glows = Many(11, i => Add<Image>("Glow" + (i + 1), levels));
        selection.totalObjectivesList = Many(5, i => Go("Objective" + (i + 1), levels));
        selection.LevelUIPanel = Go("LevelPanel", levels);
        selection.playBtn = Hidden("PlayBtn", levels);
        selection.DiscriptionPanel = Go("DescriptionPanel", levels);

        var vehicles = Hidden("VehicleSelection", canvas);
        ui.VehicalSelection = vehicles;
        var garage = vehicles.AddComponent<VehicleSelection>();
        garage.vehicleSelection_UI = vehicles;
        garage.vehicleList = Many(5, i => Go("Vehicle" + i, vehicles));
        garage.vehicleBodyList = Many(5, i => { var body = Go("Body", garage.vehicleList[i]); body.AddComponent<MeshRenderer>().material = new Material(); return body; });
        garage.vehicleColorList = new[] { Color.white, Color.red, Color.green };
        garage.vehicle_LowerLockList = Many(5, i => Go("Lock" + i, vehicles));
        garage.ColorBtnList = Many(5, i => Go("ColorBuy" + i, vehicles));
        garage.ColorList = Many(5, i => Add<Button>("Color" + i, vehicles).gameObject);
        garage.StatsList = Many(5, i => Go("Stats" + i, vehicles));
        garage.vehicle_CenterLock = Go("CenterLock", vehicles);
        garage.buyBtn = Go("BuyBtn", vehicles);
        garage.continueBtn = Add<Button>("ContinueBtn", vehicles).gameObject;
        garage.vehicleBuy_txt = Add<Text>("Price", vehicles);

        var loadingPanel = Hidden("LoadingPanel", canvas);
        garage.loadingPanel = loadingPanel;
        var loading = loadingPanel.AddComponent<Loading>();
        loading.ProgressBarPanel = Go("ProgressBarPanel", loadingPanel);
        loading.ProgressBarSlider = Add<Image>("ProgressBar", loading.ProgressBarPanel);
        loading.ProgressBarSlider.fillAmount = 0f;
        loading.loading = Hidden("Loading", loadingPanel);
        loading.freemode = Go("FreeModeHeading", loadingPanel);
        loading.careerMode = Go("CareerHeading", loadingPanel);
        loading.levelNo = Add<Text>("LevelNo", loadingPanel);
        canvas.SetActive(true);
    }

    static void GamePlay()
    {
        var ui = Go("GameCanvas");
        var uiManager = ui.AddComponent<UIManager>();
        var camera = Go("VehicleCamera");
        camera.AddComponent<VehicleCamera>();

        var root = Go("LevelManager");
        var levelManager = root.AddComponent<LevelManager>();
        root.AddComponent<TimeManage>();
        var levelHolder = Go("Levels", root);
        Go("FreeMode", root);
        levelManager.LevelList = Many(11, i =>
        {
            var levelObject = Hidden("Level" + (i + 1), levelHolder);
            var level = levelObject.AddComponent<levelJetSkiSimulator>();
            level.start = Go("Start", levelObject);
            Go("TargetTask", Go("Target", level.start), "TargetTask");
            Go("Final", Hidden("FinalDestination", level.start), "Final");
            level.destination = Go("Destination", levelObject);
            level.startPointCarPosition = Go("StartPoint", levelObject).transform;
            level.EndPointCarPosition = Go("EndPoint", levelObject).transform;
            return levelObject;
        });
        levelManager.CarInitPos = Many(3, i => Go("CarInitPos" + i, root).transform);
        levelManager.CarColorList = new[] { Color.white, Color.red, Color.green };
        levelManager.skyList = Many(3, i => new Material());
        levelManager.lightColorList = new[] { Color.white, Color.white, Color.white };
        levelManager.mainCamSkybox = camera.AddComponent<Skybox>();
        levelManager.directionalLight = Add<Light>("DirectionalLight", root);
        levelManager.rain = Go("Rain", root);
        levelManager.CarsBodyList = new MeshRenderer[5];
        levelManager.CarsList = Many(5, i =>
        {
            var car = Hidden("Car" + i, root);
            car.tag = "Player";
            car.AddComponent<Rigidbody>().isKinematic = true;
            car.AddComponent<RHC_HovercraftController>();
            car.AddComponent<HealthManager>();
            var player = car.AddComponent<PlayerController>();
            player.initialPosition = Go("InitialPosition", root).transform;
            levelManager.CarsBodyList[i] = Add<MeshRenderer>("Body", car);
            levelManager.CarsBodyList[i].sharedMaterial = new Material();
            return car;
        });

        uiManager.freemodeLevelSelection = Hidden("FreeModeLevelSelection", ui);
        uiManager.freemodeLevelSelection.AddComponent<FreeModeLevelSelection>();
        uiManager.freeModeSuccess = Hidden("FreeModeSuccess", ui);
        uiManager.levelComplete = Hidden("LevelComplete", ui);
        var complete = uiManager.levelComplete.AddComponent<LevelCompleteUI>();
        complete.levelBonus_lbl = Add<Text>("LevelBonus", uiManager.levelComplete);
        complete.starCollectBonus_lbl = Add<Text>("StarBonus", uiManager.levelComplete);
        complete.ringBonus_lbl = Add<Text>("RingBonus", uiManager.levelComplete);
        complete.totalBonus_lbl = Add<Text>("TotalBonus", uiManager.levelComplete);
        var prefabs = Go("Prefabs");
        uiManager.controlSettings = Go("ControlSettings", prefabs);
        uiManager.taskDesPanel = Add<TweenPosition>("TaskDescription", ui);
        uiManager.msgTaskDoing = Add<Text>("TaskMessage", ui);
        foreach (var go in new[] { ui, camera, root }) go.SetActive(true);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.RunFrame(0.05f);
    }

    static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== scene " + scene.name);
            if (scene.name == "Splash") Splash();
            else if (scene.name == "MainMenu") MainMenu();
            else if (scene.name == "GamePlay") GamePlay();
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
