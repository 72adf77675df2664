/*
 * Plays the race scene through its countdown, checkpoints, finish, crash, time-out and pause menu,
 * then the multiplayer lobby and its race scene. Each test starts from Fresh, loads a scene and
 * advances simulated time in fixed frames. Triggers and collisions are delivered with SendMessage,
 * using collider components added to the racer or a rival boat. The lobby test points the
 * http_proxy variable at a closed port and then at a local listener to steer the connection check.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;

public class RaceTests
{
    /// <summary>
    /// Free mode must be set before the load so the scene starts in that mode; the controller is
    /// read back from its static instance.
    /// </summary>
    static RaceUIController Race()
    {
        Constants.gameMode = Constants.GameMode.Free;
        Load("RaceGamePlay");
        return RaceUIController.raceUiInstence;
    }

    /// <summary>
    /// The collider is what trigger handlers receive as the racer, as opposed to colliders added to
    /// the rival boats.
    /// </summary>
    static Collider Racer()
    {
        return Object.FindObjectOfType<PlayerController>().gameObject.AddComponent<Collider>();
    }

    [Fact]
    public void CountdownGivesControlAtGo()
    {
        Fresh();
        var race = Race();
        var player = Object.FindObjectOfType<RHC_HovercraftController>();
        var level = Object.FindObjectOfType<levelJetSkiSimulator>();
        Assert.False(level.start.activeSelf || level.destination.activeSelf || level.start.transform.Find("YellowRing_Paint").gameObject.activeSelf);
        Assert.False(player.canControl);
        foreach (var count in new[] { "3", "2", "1" })
        {
            // The first step is 0.1 s because Load already ran one frame; each later second moves
            // the label on by one, and control stays off throughout.
            Run(count == "3" ? 0.1f : 1f);
            Assert.Equal(count, race.startTimer.text);
            Assert.False(player.canControl);
        }
        Run(1f);
        Assert.Equal("Go", race.startTimer.text);
        // At Go the player can steer but the canvas is not yet interactive; it becomes interactive
        // 0.1 s later when the label hides.
        Assert.True(player.canControl && !race.mainCanvas.interactable);
        Run(0.1f);
        Assert.False(race.startTimer.gameObject.activeSelf);
        Assert.True(race.mainCanvas.interactable && race.mainCanvas.blocksRaycasts);
    }

    [Fact]
    public void CheckpointsAdvanceOnlyForTheRacer()
    {
        Fresh();
        Race();
        var checkpoint = Object.FindObjectOfType<RaceCheckPoints>();
        // A rival crossing the checkpoint must leave it untouched.
        checkpoint.gameObject.SendMessage("OnTriggerEnter", Object.FindObjectOfType<RaceFinishChecker>().Boat1.AddComponent<Collider>());
        Assert.True(checkpoint.gameObject.activeSelf && !checkpoint.checkpoints.activeSelf);
        checkpoint.gameObject.SendMessage("OnTriggerEnter", Racer());
        Assert.True(!checkpoint.gameObject.activeSelf && checkpoint.checkpoints.activeSelf);
    }

    [Fact]
    public void FinishPlaceFollowsTheRivalsAhead()
    {
        // Each tuple gives how many rivals cross first, then the expected place, cash and label.
        // For example, with one rival ahead the racer is second and earns 100.
        foreach (var (ahead, place, cash, text) in new[] { (0, "1", "200", "Winner :"), (1, "2", "100", "Cash Earned :"), (2, "3", "50", "You Loose :") })
        {
            Fresh();
            var race = Race();
            var finish = Object.FindObjectOfType<RaceFinishChecker>();
            foreach (var boat in new[] { finish.Boat1, finish.Boat2 }.Take(ahead))
                finish.gameObject.SendMessage("OnTriggerEnter", boat.AddComponent<Collider>());
            finish.gameObject.SendMessage("OnTriggerEnter", Racer());
            // A rival is expected to stay active only in the one-ahead case.
            Assert.Equal(ahead == 1, finish.Boat1.activeSelf || finish.Boat2.activeSelf);
            Assert.False(Object.FindObjectOfType<RHC_HovercraftController>().canControl);
            Assert.Equal(new[] { place, cash, text }, new[] { race.playerPositionTxt.text, race.cashAwardedTxt.text, race.cashRewardTxt.text });
            Assert.True(race.raceEnd.activeSelf && !race.mainCanvas.blocksRaycasts);
            // The game-over dialog must appear between 1.9 and 2.1 seconds after the finish.
            Run(1.9f);
            Assert.False(race.gameOverDialog.activeSelf);
            Run(0.2f);
            Assert.True(race.gameOverDialog.activeSelf && !race.raceEnd.activeSelf);
        }

        Fresh();
        var crashed = Race();
        var hit = new Collision(GameObject.FindGameObjectWithTag("Hurdles"));
        // Four hits on a Hurdles-tagged object end the race as a crash, with place and cash shown
        // as zero.
        for (int i = 0; i < 4; i++) Object.FindObjectOfType<PlayerController>().gameObject.SendMessage("OnCollisionEnter", hit);
        Assert.True(crashed.crashed.activeSelf && !crashed.raceEnd.activeSelf);
        Assert.Equal(new[] { "0", "0", "You Earned :" }, new[] { crashed.playerPositionTxt.text, crashed.cashAwardedTxt.text, crashed.cashRewardTxt.text });
    }

    [Fact]
    public void RaceOutOfTimeShowsTheCareerCrashPopUp()
    {
        Fresh();
        Race();
        var ui = UIManager.uiInstence;
        // Standard error is captured so the test can also require the time-out path to log no
        // errors.
        var errors = new StringWriter();
        var old = Console.Error;
        Console.SetError(errors);
        try
        {
            // Sixty one-second frames run the race clock out; the crash pop-up then follows within
            // four more seconds, with its career buttons shown.
            Run(60f, 1f);
            Assert.True(ui.TimeImg.activeSelf && !ui.crashPopUp.activeSelf && !Object.FindObjectOfType<RHC_HovercraftController>().canControl);
            Run(4f);
        }
        finally { Console.SetError(old); }
        var crash = ui.crashPopUp.GetComponent<CrashPopUP>();
        Assert.True(ui.crashPopUp.activeSelf && crash.CareerModeBtns.activeSelf && !crash.freeModeBtns.activeSelf);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void RaceMenuPausesRestartsAndLeaves()
    {
        Fresh();
        var race = Race();
        // Output captures what the handler prints, so each menu action is checked by its logged
        // game event as well as by its effect.
        Assert.Contains("GameEvent: pause", Output(race.OnClickPouse));
        Assert.True(Time.timeScale == 0f && race.pouseDialog.activeSelf && !race.mainCanvas.interactable);
        race.OnClickUnPouse();
        Assert.True(Time.timeScale == 1f && !race.pouseDialog.activeSelf && race.mainCanvas.interactable);
        race.OnClickPouse();
        Assert.Contains("GameEvent: restart", Output(race.OnClickRestart));
        Assert.Equal(1f, Time.timeScale);
        Host.RunFrame(0.1f);
        // Unity's bool conversion is false for a destroyed object, which shows the restart
        // reloaded the scene with a new controller.
        Assert.False(race);
        Assert.Equal("RaceGamePlay", SceneManager.GetActiveScene().name);
        RaceUIController.raceUiInstence.OnClickPouse();
        Assert.Contains("GameEvent: mainMenu", Output(RaceUIController.raceUiInstence.OnClickMain));
        Host.RunFrame(0.1f);
        Assert.True(SceneManager.GetActiveScene().name == "MainMenu" && Time.timeScale == 1f);
        Race().OnClickFreeMode();
        Host.RunFrame(0.1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Runs 0.1 s frames until the condition holds, for at most 300 frames. The real 10 ms sleep
    /// gives background network work time to finish; the caller asserts the outcome.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            Host.RunFrame(0.1f);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void LobbyChecksCashThenConnectionThenMatches()
    {
        Fresh();
        Load("MainMenu");
        var lobby = UIController.instance.transform.Find("MultiPlayerLobby").GetComponent<MultiPlayerUIController>();
        // The entry fee is seeded with a stray value to show that activating the lobby resets it
        // to 0.
        MultiPlayerUIController.entryFee = 9;
        lobby.gameObject.SetActive(true);
        Assert.Equal(0, MultiPlayerUIController.entryFee);
        PlayerPrefs.SetInt("TotalCash", 300);
        // With 300 cash, a 500 fee must stop at the not-enough-cash dialog before any connection
        // attempt.
        lobby.onClickEntryFee(500);
        Run(0.3f);
        Assert.True(lobby.notEnoughCashDialog.activeSelf);

        // Port 0 lets the system pick a free loopback port, read back below for the proxy address.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        try
        {
            // Port 1 on loopback has no listener, so the request through this proxy fails and the
            // error dialog must show.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
            lobby.onClickEntryFee(200);
            RunUntil(() => lobby.connectionErrorDialog.activeSelf);
            Assert.True(lobby.connectionErrorDialog.activeSelf);

            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // Serves one request: it reads header lines up to the blank line, then answers 200
            // with an empty body and closes.
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    while (reader.ReadLine() != "") { }
                    var answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                }
            });
            lobby.onClickEntryFee(200);
            string log = Output(() => RunUntil(() => SceneManager.GetActiveScene().name == "MutiPlayerRace"));
            Assert.Equal("MutiPlayerRace", SceneManager.GetActiveScene().name);
            // The log must hold between 13 and 25 "Repeat Image" lines, a count taken while
            // waiting for the scene change.
            Assert.InRange(log.Split('\n').Count(line => line == "Repeat Image"), 13, 25);
        }
        finally
        {
            // Passing a null proxy value removes the variable again when it was not set before.
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            listener.Stop();
        }
    }

    [Fact]
    public void EntryFeeTierPicksTrackMapAndPlayers()
    {
        // Tiers 0 to 3 are the fees 200, 500, 1000 and 2000; 300 matches no tier.
        var fees = new[] { 200, 500, 1000, 2000, 300 };
        for (int tier = 0; tier < fees.Length; tier++)
        {
            Fresh();
            PlayerPrefs.SetInt("TotalCash", 5000);
            MultiPlayerUIController.entryFee = fees[tier];
            Load("MutiPlayerRace");
            var scene = Object.FindObjectOfType<MultiPlayerSceneController>();
            // A tier fee is taken from the cash, for example 5000 - 500 = 4500 for tier 1, while
            // the unmatched 300 leaves 5000.
            Assert.Equal(tier < 4 ? 5000 - fees[tier] : 5000, Constants.GetTotalCash());
            foreach (var list in new[] { scene.tracks, scene.maps, scene.players })
                Assert.Equal(Enumerable.Range(0, 4).Where(i => i == tier), Enumerable.Range(0, 4).Where(i => list[i].activeSelf));
        }
    }
}
