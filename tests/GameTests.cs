// One short test for each thing the game does, through the scripts as the example's scenes join them,
// then the branches that these rest on. The engine stand-in is static, so tests run one at a time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CarStructure;
using MadLevelManager;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything the game scripts write to Console, so tests can check SDK, sound, dialog
    /// and URL messages by substring or by the exact ending. xUnit builds a new instance for each
    /// test, so each test starts with an empty writer.
    /// </summary>
    readonly StringWriter printed = new StringWriter();
    /// <summary>
    /// Keeps the writer that was active before the constructor redirected output, so that Dispose
    /// can put it back.
    /// </summary>
    readonly TextWriter console = Console.Out;

    /// <summary>
    /// Runs before every test. It resets stored prefs, the time scale, the current level name and
    /// the payment-ready flag, and pins the UI culture to en-US so that label expectations are
    /// English unless a test switches the culture first. The console is redirected last.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        MadLevel.currentLevelName = "Level 1";
        GPaymnetManagerExample.isInited = false;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Console.SetOut(printed);
    }

    /// <summary>
    /// Without this, output after the test would keep going into a writer that nothing reads.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// The car is looked up by tag on each use, because a reload or restart spawns a new car
    /// object.
    /// </summary>
    static GameObject Car { get { return GameObject.FindWithTag("car"); } }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    /// <summary>
    /// Loads the scene; setup sees the level loader before the scripts start.
    /// </summary>
    static void Open(string scene, Action<LevelLoader> setup = null)
    {
        // The requested scene becomes current on the next step. That one step creates the scene's
        // objects, so the Level Loader can be found and handed to setup before the 0.1 s run lets
        // the scripts start and build the level.
        Application.LoadLevel(scene);
        Engine.Step();
        setup?.Invoke(Find<LevelLoader>("Level Loader"));
        Engine.Run(0.1f);
    }

    static void Click(string button)
    {
        // Delivers OnClick the same way a UI button press does. The short run afterwards lets any
        // scene load or panel change finish before the caller asserts.
        GameObject.Find(button).SendMessage("OnClick");
        Engine.Run(0.1f);
    }

    static void Park()
    {
        // Moves the car onto the spot and fires the spot's trigger with the car's collider. The
        // run of just over a second lets the parking check and the result panel settle.
        GameObject spot = GameObject.FindWithTag("parkingSpot");
        Car.transform.position = spot.transform.position;
        spot.SendMessage("OnTriggerEnter", Car.collider);
        Engine.Run(1.1f);
    }

    static void Crash()
    {
        // Simulates hitting the object tagged "block" by passing it in the Collision that
        // OnCollisionEnter receives.
        Car.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.FindWithTag("block") });
        Engine.Run(1.1f);
    }

    static void AssertBrakesHeld()
    {
        // Sets full throttle and no brake, then runs one step. The assert expects the game to have
        // forced throttle to 0 and brake to 1, which shows the car is held after a result.
        MobileCarController controls = Car.GetComponent<MobileCarController>();
        controls.throttle = 1;
        controls.brake = 0;
        Engine.Step();
        Assert.Equal((0f, 1f), (controls.throttle, controls.brake));
    }

    [Fact]
    public void MainMenuStartsTheSdksAndShowsItsButtonsInTheSystemLanguage()
    {
        Open("_FirstScene");
        Assert.Equal(new[] { "Start Game", "No Ads", "More Games", "New Games", "Watch Video" },
            new[] { "BtnStartGame", "BtnNoAds", "BtnMoreGames", "BtnNewGames", "BtnWatchVideo" }.Select(Text));
        Assert.Equal("Logo EN", Find<UITexture>("Logo").mainTexture.name);
        Assert.True(GPaymnetManagerExample.isInited);
        Assert.Contains("Unity Ads: initialize", printed.ToString());
        Assert.Contains("Chartboost: init", printed.ToString());
    }

    [Fact]
    public void StartGameShowsTheLoadingOverlayAndItsProgressThenTheLevelSelect()
    {
        Open("_FirstScene");
        Find<FirstScene>("Menu").BtnStartGame();
        UIProgressBar bar = Find<UIProgressBar>("Progress Bar");
        // Setting -1 first means that a 0 read after one step must have been written during that
        // step by the loading code, not left over.
        bar.value = -1;
        Engine.Step();
        Assert.Equal(0, bar.value);
        Assert.Equal("_Levels", Application.loadedLevelName);
    }

    [Fact]
    public void NoAdsIsUnpaidHereFailsBeforeBillingIsReadyAndTellsWhenAlreadyBought()
    {
        Open("_FirstScene");
        FirstScene menu = Find<FirstScene>("Menu");
        // With billing ready after scene start, the purchase is reported as not paid and the
        // no_ads pref stays 0.
        menu.BtnNoAds();
        Assert.Contains("Billing: purchase of no_ads not paid", printed.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("no_ads", 0));
        // Clearing the flag forces the not-ready error. The third press still gets the
        // already-bought message while the flag is false, so the bought check comes before the
        // ready check.
        GPaymnetManagerExample.isInited = false;
        menu.BtnNoAds();
        Assert.Contains("Dialog: Error: Paymnet Manager not yet inited", printed.ToString());
        PlayerPrefs.SetInt("no_ads", 1);
        menu.BtnNoAds();
        Assert.Contains("Dialog: Success: You have already bought No Ads.", printed.ToString());
    }

    [Fact]
    public void MoreGamesStoreLinksAndTheVideoAd()
    {
        Open("_FirstScene");
        FirstScene menu = Find<FirstScene>("Menu");
        menu.BtnMoreGames();
        menu.BtnPerfectCar();
        menu.BtnBusParking();
        menu.BtnWatchAd();
        // EndsWith on the whole sequence checks both the order of the four actions and that
        // nothing was printed after them.
        Assert.EndsWith("Chartboost: more apps shown\nOpenURL: market://details?id=example.car\n"
            + "OpenURL: market://details?id=example.bus\nUnity Ads: video shown in zone defaultZone\n", printed.ToString());
    }

    [Fact]
    public void LevelAndCarSelectScreensShowTheSystemLanguage()
    {
        // The culture is switched before loading, so the scene scripts read Turkish when they
        // start.
        CultureInfo.CurrentUICulture = new CultureInfo("tr-TR");
        Open("_Levels");
        Assert.Equal(("Geri", "Logo TR"), (Text("BtnBack"), Find<UITexture>("Logo").mainTexture.name));
        Open("CarSelect");
        Assert.Equal(new[] { "Araç Seç", "Video İzle", "Bu aracı açmak için bir video izle" },
            new[] { "BtnSelectCar", "BtnWatch", "BtnWatchInfo" }.Select(Text));
        Assert.Equal("Showroom TR", Find<Renderer>("Showroom").material.mainTexture.name);
    }

    [Fact]
    public void LevelBuildsTheStoredLayoutAndCarThenHidesTheOverlayAndShowsTheBanner()
    {
        // With stored level 1 and stored car 1, the loader builds the layout named Night Layout
        // and spawns the Jeep prefab.
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("selectedCar", 1);
        Open("Level1");
        Assert.Equal("Night Layout", Find<LevelLoader>("Level Loader").level.name);
        Assert.Equal("Jeep(Clone)", Car.name);
        Assert.Same(Car, Find<KGFMapSystem>("Minimap").target);
        Assert.Same(Car.transform, Camera.main.GetComponent<CarCameras>().target);
        Assert.Same(Car.transform, GameObject.Find("Player Icon(Clone)").transform.parent);
        GameObject overlay = Find<LoadingScreen>("UI Root").loadingObject;
        Assert.True(overlay.activeSelf);
        // 10 m/s along z is 10 × 3.6 = 36 km/h, which matches the "36 Kmh" label.
        Car.rigidbody.velocity = new Vector3(0, 0, 10);
        Engine.Run(1);
        Assert.False(overlay.activeSelf);
        Assert.Equal("36 Kmh", Text("LblKmh"));
        // After one second the overlay is hidden but no banner has appeared yet. It appears during
        // the second second.
        Assert.DoesNotContain("AdMob", printed.ToString());
        Engine.Run(1);
        Assert.Contains("AdMob: banner shown", printed.ToString());
    }

    [Fact]
    public void ParkingWinsAndNextLevelLoadsTheNextLayout()
    {
        Open("Level1");
        Park();
        Assert.Contains("Sound: success", printed.ToString());
        // Completion is stored under the current level name followed by "_completed".
        Assert.Equal(1, PlayerPrefs.GetInt("Level 1_completed", 0));
        Assert.Equal(("Completed!", "Next Level"), (Text("lblCompleted"), Text("_Action Label")));
        // A direction of 1 means the message tween played forward into view.
        Assert.Equal(1, Find<TweenPosition>("LevelMessage").direction);
        AssertBrakesHeld();
        Click("_Action");
        Assert.Equal("Night Layout", Find<LevelLoader>("Level Loader").level.name);
    }

    [Fact]
    public void NextLevelAfterTheLastOpensTheLevelSelect()
    {
        // With "Level 2" as the current level, Next Level has no further layout and opens the
        // level select instead.
        MadLevel.currentLevelName = "Level 2";
        Open("Level1");
        Park();
        Click("_Action");
        Assert.Equal("_Levels", Application.loadedLevelName);
    }

    [Fact]
    public void CrashFailsWithItsSoundAndBannerAndPlayAgainReloads()
    {
        Open("Level1");
        Crash();
        Assert.Contains("Sound: gameover", printed.ToString());
        Assert.Contains("AdMob: banner shown", printed.ToString());
        Assert.Equal(("Failed!", "Play Again"), (Text("lblCompleted"), Text("_Action Label")));
        AssertBrakesHeld();
        // Parking after a crash must neither replace the failed label nor record completion.
        Park();
        Assert.Equal(("Failed!", 0), (Text("lblCompleted"), PlayerPrefs.GetInt("Level 1_completed", 0)));
        GameObject root = GameObject.Find("UI Root");
        Click("_Action");
        // A new UI Root object shows that the scene was reloaded rather than reset in place.
        Assert.NotSame(root, GameObject.Find("UI Root"));
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsAndRunsOut()
    {
        Open("Level1");
        Game game = Find<Game>("Game");
        // 125.7 s shows as 02:05: 125 / 60 gives 2 minutes, 125 % 60 gives 5 seconds, and the
        // fraction is dropped.
        game.timeLeft = 125.7f;
        Engine.Step();
        Assert.Equal("02:05", Text("LblTime"));
        // With 0.05 s left, 1.2 s of frames takes the timer past zero and lets the result panel
        // settle.
        game.timeLeft = 0.05f;
        Engine.Run(1.2f);
        Assert.Equal(("Out of time!", "Play Again"), (Text("lblCompleted"), Text("_Action Label")));
        AssertBrakesHeld();
        Park();
        Assert.Equal("Out of time!", Text("lblCompleted"));
    }

    [Fact]
    public void ResultPanelMoreGamesAndMainMenuAndRRestarts()
    {
        Open("Level1");
        GameObject root = GameObject.Find("UI Root");
        // Pressing R reloads the level, which the new UI Root confirms.
        Engine.Tap(KeyCode.R);
        Engine.Run(0.1f);
        Assert.NotSame(root, GameObject.Find("UI Root"));
        Park();
        Click("_OtherGames");
        Assert.Contains("Chartboost: more apps shown", printed.ToString());
        // The Press component must not stay in its pressed state after the click.
        Assert.False(Find<Press>("_OtherGames").isPress);
        Click("_MainMenu");
        Assert.Equal("_FirstScene", Application.loadedLevelName);
    }

    [Fact]
    public void PauseMenuLabelsPauseResumeAndItsWaysOut()
    {
        Open("Level1");
        Assert.Equal(new[] { "Resume", "Retry", "Main Menu" },
            new[] { "btnResume Label", "btnRetry Label", "btnMainMenu Label" }.Select(Text));
        ButtonScripts buttons = Find<ButtonScripts>("Buttons");
        TweenPosition window = Find<TweenPosition>("Pause Window");
        Game game = Find<Game>("Game");
        buttons.GamePause();
        // While paused the timer must not move over a full second. After resuming it must drop
        // again.
        float timeLeft = game.timeLeft;
        Engine.Run(1);
        Assert.Equal((timeLeft, 1), (game.timeLeft, window.direction));
        buttons.GameResume();
        Engine.Run(1);
        Assert.True(game.timeLeft < timeLeft);
        Assert.Equal(-1, window.direction);
        buttons.GameExit();
        Assert.Contains("Application.Quit", printed.ToString());

        // Each way out starts from a freshly opened level, because every press leaves the scene.
        foreach ((Action<ButtonScripts> press, string scene) in new (Action<ButtonScripts>, string)[]
        {
            (b => b.LevelRetry(), "Level1"), (b => b.MainMenu(), "_FirstScene"),
            (b => b.CarSelectScreen(), "CarSelect"), (b => b.FirstScreen(), "_FirstScene"),
        })
        {
            Open("Level1");
            GameObject root = GameObject.Find("UI Root");
            press(Find<ButtonScripts>("Buttons"));
            Engine.Step();
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.NotSame(root, GameObject.Find("UI Root"));
        }
    }

    [Fact]
    public void ArrowDisappearsWhenTheCarPassesThrough()
    {
        Open("Level1");
        GameObject arrow = GameObject.Find("Arrow");
        // The arrow is deactivated as soon as the trigger message arrives, with no frames run.
        arrow.SendMessage("OnTriggerEnter", Car.collider);
        Assert.False(arrow.activeSelf);
    }

    [Theory]
    [InlineData("tr-TR", "Oyuna Başla")]
    [InlineData("zh-CN", "开始游戏")]
    [InlineData("fr-FR", "Commencer")]
    [InlineData("de-DE", "Spiel starten")]
    [InlineData("hi-IN", "खेल शुरू करें")]
    [InlineData("id-ID", "Mulai Permainan")]
    [InlineData("pt-BR", "Iniciar Jogo")]
    [InlineData("ru-RU", "Начать игру")]
    [InlineData("es-ES", "Empezar")]
    [InlineData("sv-SE", "Starta spelet")]
    [InlineData("ja-JP", "Start Game")]
    public void LanguageTableLoadsTheSystemLanguagesFileOrElseEnglish(string culture, string startGame)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // ja-JP expects English, so a culture without its own language file falls back to English.
        // Every language file yields the same 18 keys.
        GeneralSettings.SystemLanguageControl();
        Assert.Equal(startGame, GeneralSettings.languageList["startgame"]);
        Assert.Equal(18, GeneralSettings.languageList.Count);
    }

    [Fact]
    public void ParkedOnlyWithFourSensorsInsideAndTheCarStopped()
    {
        Open("Level1");
        Game game = Find<Game>("Game");
        GameObject spot = GameObject.FindWithTag("parkingSpot");
        // The trigger was entered, but the car is then placed 4 units along z from the spot, so it
        // is not parked. Back on the spot but moving at 1 m/s, it is still not parked.
        spot.SendMessage("OnTriggerEnter", Car.collider);
        Car.transform.position = spot.transform.position + new Vector3(0, 0, 4);
        Engine.Step();
        Assert.False(game.carParked);
        Car.transform.position = spot.transform.position;
        Car.rigidbody.velocity = new Vector3(0, 0, 1);
        Engine.Step();
        Assert.False(game.carParked);
    }

    [Fact]
    public void GarageChecksOnlyWhileParkCarIsSet()
    {
        PlayerPrefs.SetInt("Level", 1);
        Open("Level1");
        Garage garage = Find<Garage>("Parking Spot");
        // With parkCar false, a car sitting on the spot is not checked. Setting it to true is
        // enough for one step to park the car, without any trigger message.
        garage.parkCar = false;
        Car.transform.position = garage.transform.position;
        Engine.Step();
        Assert.False(Find<Game>("Game").carParked);
        garage.parkCar = true;
        Engine.Step();
        Assert.True(Find<Game>("Game").carParked);
    }

    [Fact]
    public void CrashAfterTheLevelIsClearedIsIgnored()
    {
        Open("Level1");
        // Once the level is cleared, a crash changes neither the label nor plays the game-over
        // sound.
        Park();
        Crash();
        Assert.Equal("Completed!", Text("lblCompleted"));
        Assert.DoesNotContain("Sound: gameover", printed.ToString());
    }

    [Fact]
    public void OutOfRangeStoredCarGivesTheFirstCarAndTestlevelOverridesTheStoredLevel()
    {
        PlayerPrefs.SetInt("selectedCar", 5);
        // setup sets testlevel before the level is built, so it takes the place of the stored
        // level. A stored car index of 5 is past the car list and gives the first car, the Sedan.
        Open("Level1", loader => loader.testlevel = 2);
        Assert.Equal("Sedan(Clone)", Car.name);
        Assert.Equal("Night Layout", Find<LevelLoader>("Level Loader").level.name);
    }

    [Theory]
    [InlineData(false, false, "Day Sky")]
    [InlineData(false, true, "Scene Sky")]
    [InlineData(true, false, "Night Sky")]
    [InlineData(true, true, "Scene Sky")]
    public void NightFogAndRainSetTheLightsSkyboxAndFog(bool night, bool fog, string skybox)
    {
        // Changes the first layout's flags before the loader reads them. Fog and rain are set
        // together so one flag drives both checks.
        Open("Level1", loader =>
        {
            Level level = loader.Levels[0].GetComponent<Level>();
            level.night = night;
            level.fog = level.rain = fog;
        });
        LevelLoader l = Find<LevelLoader>("Level Loader");
        // Fog decides the skybox whenever it is on ("Scene Sky"). Without fog, night gives "Night
        // Sky" and day gives "Day Sky".
        Assert.Equal((skybox, fog, fog), (RenderSettings.skybox.name, RenderSettings.fog, l.RainObject.activeSelf));
        Assert.Equal((night, !night), (GameObject.FindWithTag("LightNight") != null, l.DirectionalLight.activeSelf));
        // A night layout leaves no lightmaps; a day layout has exactly one.
        Assert.Equal(night ? 0 : 1, LightmapSettings.lightmaps.Length);
    }

    [Fact]
    public void NoAdsBoughtShowsNoBannerAtStartOrOnACrash()
    {
        PlayerPrefs.SetInt("no_ads", 1);
        Open("Level1");
        // 2.5 s is past the two seconds after which the level test saw the banner, so this covers
        // both the start banner and the crash banner.
        Engine.Run(2.5f);
        Crash();
        Assert.DoesNotContain("AdMob", printed.ToString());
    }
}
