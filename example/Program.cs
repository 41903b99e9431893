// Plays the game through from _FirstScene with the real scripts. Scenes does the engine's
// part; here the player's: taps as NGUI's OnClick or the buttons' public methods, physics as
// SendMessage and moving the car. Each step prints what the screen shows.
using System;
using MadLevelManager;
using UnityEngine;

// Scenes.Register must run before any load, since Engine builds a scene only from a builder
// registered under its name.
Scenes.Register();
Console.WriteLine("System language: " + Application.systemLanguage);
// LoadLevel only marks the scene as pending; Engine builds it at the end of a frame, so nothing of
// _FirstScene exists until Play has run at least one frame.
Application.LoadLevel("_FirstScene");
// About five frames of 0.02 s: the first builds the menu, the next ones run its Start and Update.
Play(0.1f);
Show("BtnStartGame", "BtnNoAds", "BtnMoreGames", "BtnNewGames", "BtnWatchVideo");
FirstScene menu = GameObject.Find("Menu").GetComponent<FirstScene>();
Step("No ads");
menu.BtnNoAds();
Step("More games, the two store links, watch a video");
menu.BtnMoreGames();
menu.BtnPerfectCar();
menu.BtnBusParking();
menu.BtnWatchAd();

Step("Start game");
menu.BtnStartGame();
Console.WriteLine("Loading overlay shown: " + GameObject.Find("Loading").activeSelf);
Play(0.1f);
Show("BtnBack");
Step("Car select");
GameObject.Find("Level Select").GetComponent<ButtonScripts>().CarSelectScreen();
Play(0.1f);
Show("BtnSelectCar", "BtnWatch", "BtnWatchInfo");

Step("The second car picked, Level 1 started");
// Set straight in PlayerPrefs; index 1 is Jeep, the second of LevelCars.Cars in Scenes.Level1.
PlayerPrefs.SetInt("selectedCar", 1);
// MadLevel keeps Level 1 as its current level name and loads the Level1 scene that the
// configuration maps it to.
MadLevel.LoadLevelByName("Level 1");
Play(0.1f);
ShowLevel();
Play(2.5f);
Console.WriteLine("Loading overlay shown: " + GameObject.Find("UI Root").GetComponent<LoadingScreen>().loadingObject.activeSelf);
Show("LblTime");

Step("Driving through the arrow at 36 km/h");
// The cars under the inactive Prefabs are tagged car too, but the Find calls see only active
// objects, so they are never returned.
GameObject car = GameObject.FindWithTag("car");
GameObject arrow = GameObject.Find("Arrow");
// 10 m/s along z reads as 10 × 3.6 = 36 km/h through Drivetrain.GetKmh, which takes its speed from
// this velocity.
car.rigidbody.velocity = new Vector3(0, 0, 10);
car.transform.position = arrow.transform.position;
// SendMessage calls OnTriggerEnter on each of the arrow's MonoBehaviours that declare it, passing
// the car's Collider, as contact would.
arrow.SendMessage("OnTriggerEnter", car.collider);
Play(0.1f);
Console.WriteLine("Arrow shown: " + arrow.activeSelf);
Show("LblKmh", "LblKph");

Step("Stopped inside the parking spot");
GameObject spot = GameObject.FindWithTag("parkingSpot");
// At (0, 0, 20) the car's four Sensor children, at (±1, 0, ±2) from it, fall inside the spot's box
// of half sizes 1.5, 1 and 3.
car.transform.position = spot.transform.position;
car.rigidbody.velocity = Vector3.zero;
spot.SendMessage("OnTriggerEnter", car.collider);
Play(1.5f);
ShowResult();
Console.WriteLine("Level 1 completed: " + PlayerPrefs.GetInt("Level 1_completed", 0));

Step("Next level");
// _Action carries a Press, so the message sets its isPress just as NGUI's click would.
GameObject.Find("_Action").SendMessage("OnClick");
Play(0.2f);
ShowLevel();

Step("Crash into the wall");
GameObject.FindWithTag("car").SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.FindWithTag("block") });
Play(1.5f);
ShowResult();
Step("Play again");
GameObject.Find("_Action").SendMessage("OnClick");
Play(0.2f);

Step("Pause for two seconds, then resume");
Show("btnResume Label", "btnRetry Label", "btnMainMenu Label");
ButtonScripts buttons = GameObject.FindWithTag("butons").GetComponent<ButtonScripts>();
buttons.GamePause();
Play(2);
Show("LblTime");
buttons.GameResume();
Play(2);
Show("LblTime");

Step("Waiting for the countdown to run out");
Play(GameObject.FindWithTag("game").GetComponent<Game>().timeLeft + 2);
ShowResult();
Step("Main menu");
GameObject.Find("_MainMenu").SendMessage("OnClick");
Play(0.2f);
Show("BtnStartGame");

void Play(float seconds)
{
    // Every scene builder makes a new UI Root, so a different object after the run means a scene
    // was loaded during it.
    GameObject root = GameObject.Find("UI Root");
    Engine.Run(seconds);
    if (GameObject.Find("UI Root") != root)
    {
        Console.WriteLine("Scene loaded: " + Application.loadedLevelName);
        GameObject logo = GameObject.Find("Logo");
        // loadedLevelName is the scene name, Level1, not the MadLevel name Level 1, so in a level
        // the logo line is skipped.
        if (Application.loadedLevelName != "Level1")
            Console.WriteLine("  Logo: " + logo.GetComponent<UITexture>().mainTexture.name);
    }
}

void Step(string what)
{
    Console.WriteLine();
    Console.WriteLine("== " + what);
}

void Show(params string[] labels)
{
    // GameObject.Find sees only objects active in the hierarchy, so each label named here must be
    // active at the time, inside an active parent.
    foreach (string name in labels)
        Console.WriteLine("  " + name + ": " + GameObject.Find(name).GetComponent<UILabel>().text);
}

void ShowLevel()
{
    LevelLoader loader = GameObject.Find("Level Loader").GetComponent<LevelLoader>();
    GameObject player = GameObject.FindWithTag("car");
    Console.WriteLine("  Layout: " + loader.level.name + ", car: " + player.name + ", turned " + player.transform.eulerAngles.y
        + ", minimap follows " + GameObject.FindWithTag("minimap").GetComponent<KGFMapSystem>().target.name
        + ", icons on " + GameObject.Find("Player Icon(Clone)").transform.parent.gameObject.name
        + " and " + loader.parkingSpotIcon.transform.parent.gameObject.name);
    Console.WriteLine("  Skybox: " + RenderSettings.skybox.name + ", fog: " + RenderSettings.fog + ", rain: " + loader.RainObject.activeSelf
        + ", night lights: " + (GameObject.FindWithTag("LightNight") != null) + ", lightmaps: " + LightmapSettings.lightmaps.Length);
}

void ShowResult()
{
    UILabel message = GameObject.Find("lblCompleted").GetComponent<UILabel>();
    Console.WriteLine("  Result panel slid in: " + (GameObject.Find("LevelMessage").GetComponent<TweenPosition>().direction == 1)
        + ", message: " + message.text + " " + message.color);
    Show("_Action Label", "_MainMenu Label", "_OtherGames Label");
    Console.WriteLine("  Brake: " + GameObject.FindWithTag("car").GetComponent<MobileCarController>().brake);
}
