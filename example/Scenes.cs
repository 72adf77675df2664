// The host's part for the scenes the game loads: builds each scene's objects as its scene file would
// hold them (only the objects, components and fields the scripts use; blank placeholders for art),
// inactive first and then activated, so that every Awake sees its fields. Used by the start and by
// the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder makes its roots with Go and no parent, so they start inactive. Children set under
/// them stay active themselves but are inactive in the hierarchy until Activate switches their root
/// on at the end of the builder. A root never passed to Activate, such as each Prefabs holder,
/// keeps everything under it asleep.
/// </summary>
public static class Scenes
{
    /// <summary>A root is made inactive, to be activated when built; a child is made under its parent.</summary>
    public static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
    {
        // The tag is set here, so objects later looked up by tag get it at creation. Examples are
        // the TargetTask and Final objects that the start finds, and the Player tag that
        // levelLimoSimulator_FreeMode compares.
        var go = new GameObject(name) { tag = tag };
        // Only a root is switched off. A child keeps its own active flag, so whether it runs
        // depends on its root and on anything between.
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Hidden keeps a child switched off even after its root is activated. This suits panels and
    /// popups that game code shows later, as FreeModeLevelSelection.DisplayFreeModeSelection does
    /// by activating its own object.
    /// </summary>
    public static GameObject Hidden(string name, GameObject parent)
    {
        var go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The component goes on a new child named for it, and the component is returned, not the
    /// object. Callers use .gameObject when the object itself is wanted.
    /// </summary>
    public static T Add<T>(string name, GameObject parent) where T : Component, new() { return Go(name, parent).AddComponent<T>(); }
    /// <summary>
    /// make is called with 0 to count-1 in order, so objects are created and named in index order.
    /// A count of 0 gives an empty array, as RaceGamePlay's level list does.
    /// </summary>
    public static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
    /// <summary>
    /// Roots wake in the order passed. Each root's Awake calls run as it is switched on, so earlier
    /// roots have woken before later ones.
    /// </summary>
    static void Activate(params GameObject[] roots) { foreach (var root in roots) root.SetActive(true); }

    /// <summary>
    /// The name must match exactly. Any other scene name builds nothing and leaves the scene empty.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Splash") Splash();
        else if (scene == "MainMenu") MainMenu();
        else if (scene == "GamePlay") GamePlay();
        else if (scene == "RaceGamePlay") RaceGamePlay();
        else if (scene == "MutiPlayerRace") MultiPlayerRace();
    }

    /// <summary>SoundController and IntegrationManager are kept across scenes by the game.</summary>
    public static void Splash()
    {
        // The sound root is made first and activated first at the end, so its AudioSource and
        // clips are set before SoundController wakes.
        var sound = Go("SoundController");
        sound.AddComponent<AudioSource>();
        var soundController = sound.AddComponent<SoundController>();
        soundController.menu_music_clip = new AudioClip();
        soundController.ingame_music_clip = new AudioClip();
        soundController.btn_sound_clip = new AudioClip();
        soundController.starsCollect = new AudioClip();
        soundController.greenRing = new AudioClip();
        soundController.carCrash = new AudioClip();
        soundController.level_complete = new AudioClip();
        soundController.game_over = new AudioClip();
        // Placeholder clip arrays: five greetings, two crash sounds and two traffic sounds.
        soundController.GreetingSoundsList = Many(5, i => new AudioClip());
        soundController.CrashSoundsList = Many(2, i => new AudioClip());
        soundController.TrafficSoundsList = Many(2, i => new AudioClip());
        var integration = Go("IntegrationManager");
        integration.AddComponent<IntegrationManager>();
        // The splash canvas is activated after the sound and integration roots, so those have
        // woken before SplashUI does.
        var canvas = Go("SplashCanvas");
        var splash = canvas.AddComponent<SplashUI>();
        splash.Loading_txt = Add<Text>("Loading_txt", canvas);
        // An Animator is put on the loading text's own object, beside its Text.
        splash.Loading_txt.gameObject.AddComponent<Animator>();
        Activate(sound, integration, canvas);
    }

    /// <summary>Prefabs are kept under an inactive holder, as assets that are not in the scene.</summary>
    static GameObject StorePrefab(string name, GameObject prefabs)
    {
        // The store is made under the holder passed in. In the main menu that holder is never
        // activated, so the store does not wake in place.
        var store = Go(name, prefabs);
        var tween = store.AddComponent<TweenPosition>();
        // The store's tween starts 800 units below its rest position.
        tween.from = new Vector3(0f, -800f, 0f);
        // The tween is left disabled so it does not play on its own.
        tween.enabled = false;
        // Store reaches its tween only through this field, so both must sit on the same object.
        store.AddComponent<Store>().tweenPos = tween;
        return store;
    }

    static GameObject FreeCashPrefab(GameObject prefabs)
    {
        var freeCash = Go("FreeCash", prefabs);
        var panel = freeCash.AddComponent<FreeCashPanel>();
        panel.FreeCashTimeTxt = Add<Text>("Timer", freeCash);
        // Each name becomes a hidden child with a Title text, paired in a PanelSystem in the
        // listed order. Array index 0 is the main panel.
        panel.Panels = new[] { "MainPanel", "TimerRewardPanel_No_Timer", "TimerRewardPanel_timer_running", "VideoCashPanel", "TapjoyPanel" }
            .Select(name => { var p = Hidden(name, freeCash); return new FreeCashPanel.PanelSystem { panel = p, TitleMsg = Add<Text>("Title", p) }; })
            .ToArray();
        return freeCash;
    }

    /// <summary>The options screen: music, sound and the vehicle controls.</summary>
    static GameObject Options(GameObject options)
    {
        // The controller goes on the object passed in, and that object is returned, so GameUI can
        // assign the call's result directly.
        var controller = options.AddComponent<OptionsUIController>();
        // Placeholder on/off sprites for the buttons and checkboxes.
        controller.btnOn_Img = new Sprite();
        controller.btnOff_Img = new Sprite();
        controller.checkboxOn = new Sprite();
        controller.checkboxOff = new Sprite();
        // One image each for music, sound, tilt and button controls, as children of the options
        // object.
        controller.music_Img = Add<Image>("Music", options);
        controller.sound_Img = Add<Image>("Sound", options);
        controller.tilt_Img = Add<Image>("Tilt", options);
        controller.button_Img = Add<Image>("Buttons", options);
        return options;
    }

    /// <summary>The lucky level bonus, locked until its level is cleared.</summary>
    static void LuckyBonus(GameObject parent, bool isLevelClearState)
    {
        // The same bonus panel is built in the menu's level selection and on the level complete
        // screen. Only isLevelClearState differs between the two.
        var panel = Go("LuckyBonus", parent);
        var bonus = panel.AddComponent<GameStatePanel>();
        // Levels 3, 6 and 9 are the lucky ones.
        bonus.luckyLevels = new[] { 3, 6, 9 };
        bonus.isLevelClearState = isLevelClearState;
        bonus.ref_BonusText = Add<Text>("BonusText", panel);
        bonus.ref_bonusMsg = Add<Text>("BonusMessage", panel);
        bonus.ref_Bonus_btn = Add<Button>("BonusButton", panel);
        // The bonus button starts unclickable.
        bonus.ref_Bonus_btn.interactable = false;
        // The congrats panel is hidden, and the inventory image is placed inside it, so the image
        // shows only with the panel.
        bonus.ref_congratsPanel = Hidden("Congrats", panel);
        bonus.ref_Locker = Add<Image>("Locker", panel);
        bonus.ref_inventory = Add<Image>("Inventory", bonus.ref_congratsPanel);
        bonus.ref_inventorySprites = Many(4, i => new Sprite());
    }

    public static void MainMenu()
    {
        // The holder for the two stores and free cash is never activated in this scene.
        var prefabs = Go("Prefabs");
        var canvas = Go("MenuCanvas");
        var ui = canvas.AddComponent<UIController>();
        // RateUS_Popup's Awake stores it as instance once the canvas is activated. btnRateClick
        // opens this page.
        canvas.AddComponent<RateUS_Popup>().storePageURL = "https://store.example/details?id=jetski";
        canvas.AddComponent<PolicyUI>();
        ui.totalCash = Add<Text>("TotalCash", canvas);
        ui.totalCash2 = Add<Text>("TotalCash2", canvas);
        ui.totalScore = Add<Text>("TotalScore", canvas);
        // The popup and its title and message texts stay hidden until shown.
        ui.popuppanel = Hidden("PopUp", canvas);
        ui.popuptilte = Add<Text>("Title", ui.popuppanel);
        ui.popupmsg = Add<Text>("Message", ui.popuppanel);
        ui.storeUI = StorePrefab("Store", prefabs);
        ui.storeUI2 = StorePrefab("Store2", prefabs);
        ui.freeCash = FreeCashPrefab(prefabs);
        ui.moreGames = Hidden("MoreGames", canvas);
        ui.storepanel = Hidden("StorePanel", canvas);
        ui.quitpanel = Hidden("QuitPanel", canvas);
        ui.quitpanel.AddComponent<QuitUIController>();
        // The three Game children sit under the hidden quit panel, so they show only with it.
        ui.quitpanel.AddComponent<QuitGame_Manager>().Games = Many(3, i => Go("Game" + i, ui.quitpanel));
        // Three mission tweens named Mission1 to Mission3 for indexes 0 to 2.
        ui.missionModeAnim = Many(3, i => Add<TweenPosition>("Mission" + (i + 1), canvas));
        ui.BackBtn_LevelToMainSelection = Go("BackToMissions", canvas);
        ui.BackBtn_MainSelectionTomode = Go("BackToModes", canvas);
        ui.MissionTitle_txt = Go("MissionTitle", canvas);
        ui.LevelTitle_txt = Go("LevelTitle", canvas);
        ui.LevelUI = Go("MissionSelection", canvas);
        Go("LoadingGame", canvas).AddComponent<LoadingGame_Manager>();
        // Options is built inside a hidden child of the canvas.
        Options(Hidden("Options", canvas));

        var levels = Go("LevelSelection", canvas);
        var selection = levels.AddComponent<LevelSelection>();
        selection.LevelImgList = Many(4, i => new Sprite());
        // Eleven buttons, Level1 to Level11 for indexes 0 to 10. Each has a Button, an Image and
        // an active Unlocked child.
        selection.levelList = Many(11, i =>
        {
            var button = Go("Level" + (i + 1), levels);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            Go("Unlocked", button);
            return button;
        });
        // One glow per level button, with matching indexes.
        selection.glows = Many(11, i => Add<Image>("Glow" + (i + 1), levels));
        selection.totalObjectivesList = Many(5, i => Go("Objective" + (i + 1), levels));
        selection.LevelUIPanel = Go("LevelPanel", levels);
        // The play button starts hidden.
        selection.playBtn = Hidden("PlayBtn", levels);
        selection.DiscriptionPanel = Go("DescriptionPanel", levels);
        // The menu's bonus panel is built with isLevelClearState false.
        LuckyBonus(levels, false);

        // The vehicle screen starts hidden. The same object is given to UIController and to
        // VehicleSelection as its own UI.
        var vehicles = Hidden("VehicleSelection", canvas);
        ui.VehicalSelection = vehicles;
        var garage = vehicles.AddComponent<VehicleSelection>();
        garage.vehicleSelection_UI = vehicles;
        garage.mainCam = Hidden("MenuCamera", canvas);
        var turntable = Go("Vehicles", vehicles);
        turntable.AddComponent<CharacterRotation>();
        garage.vehicleList = Many(5, i => Go("Vehicle" + i, turntable));
        // This must follow the vehicleList assignment, because each body is made under
        // garage.vehicleList[i]. Body i belongs to vehicle i and has its own MeshRenderer and
        // material.
        garage.vehicleBodyList = Many(5, i => { var body = Go("Body", garage.vehicleList[i]); body.AddComponent<MeshRenderer>().material = new Material(); return body; });
        var stickers = turntable.AddComponent<Stickers>();
        // This likewise needs vehicleBodyList already set: sticker i is a child of body i.
        stickers.stickersList = Many(5, i => Add<MeshRenderer>("Sticker", garage.vehicleBodyList[i]));
        stickers.matList = Many(3, i => new Material());
        garage.MsgPopUp = Hidden("MsgPopUp", vehicles);
        garage.carsPanel = Go("CarsPanel", vehicles);
        // Five colors, one per index of ColorList and ColorBtnList.
        garage.vehicleColorList = new[] { Color.white, Color.red, Color.green, new Color(0f, 0f, 1f), new Color(1f, 1f, 0f) };
        garage.vehicle_LowerLockList = Many(5, i => Go("Lock" + i, vehicles));
        garage.ColorBtnList = Many(5, i => Go("ColorBuy" + i, vehicles));
        garage.ColorList = Many(5, i => Add<Button>("Color" + i, vehicles).gameObject);
        garage.StatsList = Many(5, i => Go("Stats" + i, vehicles));
        garage.vehicle_CenterLock = Go("CenterLock", vehicles);
        garage.buyBtn = Go("BuyBtn", vehicles);
        garage.continueBtn = Add<Button>("ContinueBtn", vehicles).gameObject;
        garage.vehicleBuy_txt = Add<Text>("Price", vehicles);
        // The purchasing popup is parented to the canvas, not to the vehicle screen, so it can
        // show while that screen is hidden.
        garage.purchasingPopUp = Hidden("PurchasingPopUp", canvas);
        var purchase = garage.purchasingPopUp.AddComponent<PurchasingPopUp>();
        purchase.msg = Add<Text>("Message", garage.purchasingPopUp);
        purchase.title = Add<Text>("Title", garage.purchasingPopUp);
        purchase.noBtn = Go("No", garage.purchasingPopUp);
        purchase.yesBtn = Go("Yes", garage.purchasingPopUp);
        purchase.backBtn = Go("Back", garage.purchasingPopUp);
        purchase.storeBtn = Go("StoreBtn", garage.purchasingPopUp);
        // storePop is the same object as UIController's storepanel, so both scripts show and hide
        // one panel.
        purchase.storePop = ui.storepanel;

        // VehicleSelection and the Loading component share this hidden panel.
        var loadingPanel = Hidden("LoadingPanel", canvas);
        garage.loadingPanel = loadingPanel;
        var loading = loadingPanel.AddComponent<Loading>();
        loading.ProgressBarPanel = Go("ProgressBarPanel", loadingPanel);
        loading.ProgressBarSlider = Add<Image>("ProgressBar", loading.ProgressBarPanel);
        // The progress bar starts empty.
        loading.ProgressBarSlider.fillAmount = 0f;
        loading.loading = Hidden("Loading", loadingPanel);
        loading.freemode = Go("FreeModeHeading", loadingPanel);
        loading.careerMode = Go("CareerHeading", loadingPanel);
        loading.levelNo = Add<Text>("LevelNo", loadingPanel);

        // The lobby and its three dialogs all start hidden.
        var lobby = Hidden("MultiPlayerLobby", canvas);
        var multiPlayer = lobby.AddComponent<MultiPlayerUIController>();
        multiPlayer.opponentPlayer = Many(4, i => new Sprite());
        multiPlayer.opponentImage = Add<Image>("Opponent", lobby);
        multiPlayer.connectingText = Hidden("Connecting", lobby);
        multiPlayer.connectionErrorDialog = Hidden("ConnectionError", lobby);
        multiPlayer.notEnoughCashDialog = Hidden("NotEnoughCash", lobby);
        // Only the canvas is activated. Prefabs stays asleep, so the stores and free cash under it
        // never wake here.
        Activate(canvas);
    }

    /// <summary>The in-game HUD and popups.</summary>
    static UIManager GameUI()
    {
        var ui = Go("GameCanvas");
        var uiManager = ui.AddComponent<UIManager>();
        // The CanvasGroup sits on the same object as UIManager.
        uiManager.mainCamvas = ui.AddComponent<CanvasGroup>();
        uiManager.freemodeLevelSelection = Hidden("FreeModeLevelSelection", ui);
        // FreeModeLevelSelection has no Awake of its own, so building it hidden leaves nothing
        // unset on its side.
        uiManager.freemodeLevelSelection.AddComponent<FreeModeLevelSelection>();
        uiManager.freeModeSuccess = Hidden("FreeModeSuccess", ui);
        uiManager.gameOver = Hidden("GameOver", ui);
        uiManager.gameOver.AddComponent<GameOverUI>();
        uiManager.pause = Hidden("Pause", ui);
        uiManager.pause.AddComponent<BaseUI>();
        // Go("Prefabs") makes a fresh inactive root that neither gameplay builder activates. The
        // control settings therefore stay asleep in the hierarchy, while UIManager still holds the
        // object.
        uiManager.controlSettings = Options(Go("ControlSettings", Go("Prefabs")));
        // Here the store's parent is the game canvas, which gets activated. The store is therefore
        // switched off explicitly, unlike the menu's stores, which their inactive holder keeps
        // off.
        uiManager.storeUI = StorePrefab("Store", ui);
        uiManager.storeUI.SetActive(false);
        uiManager.helpMenu = Hidden("Help", ui);
        uiManager.RaceDialog = Hidden("RaceDialog", ui);
        uiManager.crashedImg = Hidden("Crashed", ui);
        uiManager.TimeImg = Hidden("TimeUp", ui);
        uiManager.vehiclesBtn = Go("VehiclesBtn", ui);
        uiManager.mainCam = Go("MainCamera", ui);
        uiManager.taskDesPanel = Add<TweenPosition>("TaskDescription", ui);
        // The task panel tweens toward 300 units up and starts disabled.
        uiManager.taskDesPanel.to = new Vector3(0f, 300f, 0f);
        uiManager.taskDesPanel.enabled = false;
        uiManager.msgTaskDoing = Add<Text>("TaskMessage", ui);

        uiManager.crashPopUp = Hidden("CrashPopUp", ui);
        var crash = uiManager.crashPopUp.AddComponent<CrashPopUP>();
        crash.msg = Add<Text>("Message", uiManager.crashPopUp);
        // Free mode and career each get their own button group in the crash popup.
        crash.freeModeBtns = Go("FreeModeButtons", uiManager.crashPopUp);
        crash.CareerModeBtns = Go("CareerButtons", uiManager.crashPopUp);

        // The start reads these four labels after the finish contact and calls NextPressed on this
        // component.
        uiManager.levelComplete = Hidden("LevelComplete", ui);
        var complete = uiManager.levelComplete.AddComponent<LevelCompleteUI>();
        complete.levelBonus_lbl = Add<Text>("LevelBonus", uiManager.levelComplete);
        complete.starCollectBonus_lbl = Add<Text>("StarBonus", uiManager.levelComplete);
        complete.ringBonus_lbl = Add<Text>("RingBonus", uiManager.levelComplete);
        complete.totalBonus_lbl = Add<Text>("TotalBonus", uiManager.levelComplete);
        // The level complete bonus panel is built with isLevelClearState true.
        LuckyBonus(uiManager.levelComplete, true);
        // The crash popup's levelManager is filled in by the caller, because LevelManager does not
        // exist yet at this point.
        return uiManager;
    }

    static GameObject Camera()
    {
        var camera = Go("VehicleCamera");
        // Two camera views, View0 and View1, are made as children of the camera.
        camera.AddComponent<VehicleCamera>().cameraViews = Many(2, i => Go("View" + i, camera));
        // RHC_HovercraftCamera is empty here, so it adds no fields or behaviour.
        camera.AddComponent<RHC_HovercraftCamera>();
        return camera;
    }

    /// <summary>The level root: LevelManager with TimeManage, its levels (child 0), its free mode part (child 1).</summary>
    static LevelManager Levels(GameObject camera, int count, Action<levelJetSkiSimulator> level)
    {
        // The root carries TimeManage, whose Awake sets TimeManage.instance when the root is
        // activated. FreeModeLevelSelection depends on that instance to start and stop the
        // countdown.
        var root = Go("LevelManager");
        var levelManager = root.AddComponent<LevelManager>();
        root.AddComponent<TimeManage>();
        // Levels is created before any other child, which makes it child 0. Adding a child above
        // this line would change what RaceGamePlay's GetChild(0) returns.
        var levelHolder = Go("Levels", root);
        levelManager.FreeMode = Go("FreeMode", root);
        levelManager.LevelList = Many(count, i =>
        {
            // Every level starts hidden, named Level1 to LevelN for indexes 0 to N-1.
            var levelObject = Hidden("Level" + (i + 1), levelHolder);
            var jetSki = levelObject.AddComponent<levelJetSkiSimulator>();
            jetSki.start = Go("Start", levelObject);
            jetSki.destination = Go("Destination", levelObject);
            jetSki.startPointCarPosition = Go("StartPoint", levelObject).transform;
            jetSki.EndPointCarPosition = Go("EndPoint", levelObject).transform;
            // The scene's callback runs after the common parts are made, so it can put children
            // under level.start.
            level(jetSki);
            return levelObject;
        });
        levelManager.CarInitPos = Many(3, i =>
        {
            var start = Go("CarInitPos" + (i + 1), root).transform;
            // The three start points lie along z: i=0 gives 100, i=1 gives 200 and i=2 gives 300.
            start.position = new Vector3(0f, 0f, 100f * (i + 1));
            return start;
        });
        levelManager.CarColorList = new[] { Color.white, Color.red, Color.green, new Color(0f, 0f, 1f), new Color(1f, 1f, 0f) };
        levelManager.skyList = Many(3, i => new Material());
        levelManager.lightColorList = new[] { Color.white, new Color(0.2f, 0.2f, 0.4f), new Color(0.5f, 0.5f, 0.5f) };
        levelManager.sunny = Color.white;
        levelManager.night = new Color(0f, 0f, 0.2f);
        levelManager.rainy = new Color(0.4f, 0.4f, 0.4f);
        // The Skybox goes on the camera object passed in, so each builder makes the camera before
        // calling Levels.
        levelManager.mainCamSkybox = camera.AddComponent<Skybox>();
        levelManager.directionalLight = Add<Light>("DirectionalLight", root);
        levelManager.rain = Go("Rain", root);
        return levelManager;
    }

    /// <summary>The five cars, inactive until LevelManager enables the selected one.</summary>
    static void Cars(LevelManager levelManager, string tag, bool isRaceScene)
    {
        var root = levelManager.gameObject;
        // The array is allocated before Many runs, because the lambda writes body i into it while
        // building car i.
        levelManager.CarsBodyList = new MeshRenderer[5];
        levelManager.CarsList = Many(5, i =>
        {
            // Hidden always gives Untagged, so the real tag is set on the next line.
            var car = Hidden("Car" + i, root);
            // In GamePlay the tag is Player, which is what levelLimoSimulator_FreeMode's trigger
            // checks. Race cars tagged RacePlayer never get a mission offer.
            car.tag = tag;
            car.AddComponent<Rigidbody>().isKinematic = true;
            car.AddComponent<RHC_HovercraftController>();
            // HealthManager's Awake fills health from fullHealth only once its car is first
            // activated.
            car.AddComponent<HealthManager>();
            var player = car.AddComponent<PlayerController>();
            player.isRaceScene = isRaceScene;
            // Each car gets its own InitialPosition object, made under the level root and not
            // under the car.
            player.initialPosition = Go("InitialPosition", root).transform;
            player.waterSplash = Hidden("WaterSplash", car);
            player.hose = Hidden("Hose", car);
            player.boatWave = Hidden("BoatWave", car);
            player.nitroBoostL = Go("NitroL", car);
            player.nitroBoostR = Go("NitroR", car);
            player.starParticlesEffect = Hidden("StarParticles", car);
            levelManager.CarsBodyList[i] = Add<MeshRenderer>("Body", car);
            levelManager.CarsBodyList[i].sharedMaterial = new Material();
            return car;
        });
    }

    /// <summary>
    /// Eleven levels a mission; in each, the target sits two levels below the start, beside the
    /// hidden FinalDestination that holds the finish, with three rings, a star, a hurdle and water.
    /// </summary>
    public static void GamePlay()
    {
        var uiManager = GameUI();
        var camera = Camera();
        // There are 33 levels, three missions of eleven: Level1 to Level33. All are hidden, and
        // FindGameObjectWithTag only returns active objects, so only an active level's targets can
        // be found by tag.
        var levelManager = Levels(camera, 33, level =>
        {
            Go("TargetTask", Go("Target", level.start), "TargetTask");
            // Final sits under the hidden FinalDestination, so it cannot be found by tag until
            // FinalDestination and its level are both active.
            Go("Final", Hidden("FinalDestination", level.start), "Final");
            var rings = Go("Rings", level.gameObject);
            // The array is discarded; the call only makes three rings tagged GreenPointer.
            Many(3, i => Go("Ring" + i, rings, "GreenPointer"));
            Go("Star", level.gameObject, "Star");
            Go("Hurdle", level.gameObject, "Hurdles");
            Go("Water", level.gameObject, "Water");
        });
        // This is wired here because GameUI ran before Levels created the manager.
        uiManager.crashPopUp.GetComponent<CrashPopUP>().levelManager = levelManager;
        // RacePoint sits under FreeMode, which is child 1 of the level root.
        uiManager.RacePoint = Go("RacePoint", levelManager.FreeMode, "RacePoint");
        Cars(levelManager, "Player", false);

        var traffic = Go("Traffic");
        var route = Add<hoMove>("Route", traffic);
        route.waypoints = Many(2, i => Go("Waypoint" + i, traffic).transform);
        // The route's two waypoints lie at (100,0,0) and (100,0,100).
        route.waypoints[0].position = new Vector3(100f, 0f, 0f);
        route.waypoints[1].position = new Vector3(100f, 0f, 100f);
        var trafficCar = Go("TrafficCar", route.gameObject, "TrafficVehicle");
        trafficCar.AddComponent<TrafficController>();
        var look = trafficCar.AddComponent<CarColorChange>();
        look.CarColorList = Many(3, i => new Material());
        look.bodyMesh = Add<MeshRenderer>("Body", trafficCar);
        look.tweenRotaionList = Many(2, i => Add<TweenRotation>("Wheel" + i, trafficCar));
        // Both wheel tweens last 10 s.
        foreach (var wheel in look.tweenRotaionList) wheel.duration = 10f;
        look.DisableTime = 2f;

        var arrowRoot = Go("DirectionArrow");
        var arrow = arrowRoot.AddComponent<DirectionArrow>();
        var waypoints = Go("Waypoints", arrowRoot);
        // Three waypoints, each with an active Trigger child. The array is discarded.
        Many(3, i => Go("Trigger", Go("Waypoint" + i, waypoints)));
        arrow.Destination = Go("Destination", arrowRoot);
        arrow.nextDirection = Hidden("NextDirection", arrowRoot);

        var map = Go("MapCamera");
        var multiRes = map.AddComponent<OrthographicMultiRes>();
        multiRes.mapCamera = map.AddComponent<Camera>();
        // The map camera is given a 16:9 aspect ratio.
        multiRes.aspactRatio = new Vector2(16f, 9f);

        var tasks = Go("Tasks");
        var taskLevel = tasks.AddComponent<Level>();
        taskLevel.TotalNoTask = 1;
        // TotalNoTask is 1, while two task objects are built, both hidden.
        taskLevel.TaskList = Many(2, i => Hidden("Task" + i, tasks));

        var free = Go("FreeModeLevelActivation");
        var activation = free.AddComponent<FreeModeLevelActivation>();
        activation.message = Hidden("CallMessage", uiManager.gameObject);
        var destinations = Go("Destinations", free);
        var missions = Go("Missions", free);
        // There are five tiers of two missions each, ten in all. Each mission and its destination
        // start hidden. AcceptBtnClicked shows both, and MissionComplete hides both, because the
        // destination sits under Destinations and not under the mission.
        activation.freeModeLevel = Enumerable.Range(0, 5).Select(tier => new FreeModeLevelActivation.FreemodeLevel
        {
            levels = Many(2, i =>
            {
                var mission = Hidden("Mission" + tier + "_" + i, missions);
                mission.AddComponent<ParticleSystem>();
                mission.AddComponent<makeMapObject>();
                var limo = mission.AddComponent<levelLimoSimulator_FreeMode>();
                limo.destination = Hidden("Destination" + tier + "_" + i, destinations).transform;
                // The destination position is (100·(tier+1), 0, 50·i); for example, tier 2 and i=1
                // give (300,0,50). A mission ends once the player is within reachDistance of it.
                limo.destination.position = new Vector3(100f * (tier + 1), 0f, 50f * i);
                return mission;
            }).ToList()
        }).ToList();
        // The level root wakes before the free mode root, so TimeManage.instance is set before any
        // mission can start the countdown.
        Activate(camera, uiManager.gameObject, levelManager.gameObject, free, traffic, arrowRoot, map, tasks);
    }

    /// <summary>
    /// A race is entered from free roaming, so LevelManager activates no level: the race level is
    /// active in the scene. The player is built before RaceUIController.
    /// </summary>
    public static void RaceGamePlay()
    {
        var uiManager = GameUI();
        var camera = Camera();
        // With a count of 0 the level list is empty, but the Levels holder still exists as child
        // 0.
        var levelManager = Levels(camera, 0, level => { });
        uiManager.crashPopUp.GetComponent<CrashPopUP>().levelManager = levelManager;
        // The race level is a plain child, so it is active as soon as the level root is, unlike
        // the hidden career levels.
        var race = Go("RaceLevel", levelManager.transform.GetChild(0).gameObject);
        var raceLevel = race.AddComponent<levelJetSkiSimulator>();
        raceLevel.isRaceLevel = true;
        raceLevel.start = Go("Start", race);
        Go("YellowRing_Paint", raceLevel.start);
        raceLevel.destination = Go("Destination", race);
        Go("Hurdle", race, "Hurdles");
        // The cars live under the level root, which precedes the race canvas in the final Activate
        // list. That list order, not creation order, decides which wakes first.
        Cars(levelManager, "RacePlayer", true);

        var hud = Go("RaceCanvas");
        var raceUI = hud.AddComponent<RaceUIController>();
        raceUI.mainCanvas = hud.AddComponent<CanvasGroup>();
        // The race canvas starts unclickable and does not block raycasts.
        raceUI.mainCanvas.interactable = raceUI.mainCanvas.blocksRaycasts = false;
        raceUI.startTimer = Add<Text>("StartTimer", hud);
        raceUI.cashRewardTxt = Add<Text>("CashReward", hud);
        raceUI.playerPositionTxt = Add<Text>("Position", hud);
        raceUI.cashAwardedTxt = Add<Text>("CashAwarded", hud);
        raceUI.gameOverDialog = Hidden("GameOverDialog", hud);
        raceUI.pouseDialog = Hidden("PauseDialog", hud);
        raceUI.crashed = Hidden("Crashed", hud);
        raceUI.raceEnd = Hidden("RaceEnd", hud);

        var track = Go("Track");
        // The second checkpoint is made first and hidden, so the first checkpoint can be given a
        // reference to it.
        var second = Hidden("Checkpoint2", track);
        second.AddComponent<RaceCheckPoints>();
        Go("Checkpoint1", track).AddComponent<RaceCheckPoints>().checkpoints = second;
        var finish = Go("Finish", track).AddComponent<RaceFinishChecker>();
        finish.Boat1 = Go("Boat1", track);
        finish.Boat2 = Go("Boat2", track);
        // The level root comes before hud, so the player cars wake before RaceUIController.
        Activate(camera, uiManager.gameObject, levelManager.gameObject, hud, track);
    }

    /// <summary>One track, map and set of players for each entry fee tier.</summary>
    public static void MultiPlayerRace()
    {
        var root = Go("MultiPlayerRace");
        var controller = root.AddComponent<MultiPlayerSceneController>();
        // There are four tracks, maps and player sets, indexed 0 to 3, all active under one root.
        controller.tracks = Many(4, i => Go("Track" + i, root));
        controller.maps = Many(4, i => Go("Map" + i, root));
        controller.players = Many(4, i => Go("Players" + i, root));
        Activate(root);
    }
}
