// The engine's part for each scene that the scripts load: the fewest objects, with the names, tags,
// components and inspector values that the scripts look up. Register hands the builders to the engine
// stand-in and sets the MadLevel configuration.
using System.Collections.Generic;
using CarStructure;
using MadLevelManager;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Each name must match what is passed to Application.LoadLevel or the MadLevel
        // configuration, since Engine calls scenes[name] for a load and an unregistered name
        // throws KeyNotFoundException.
        Engine.Register("_FirstScene", MainMenu);
        Engine.Register("_Levels", LevelSelect);
        Engine.Register("CarSelect", CarSelect);
        Engine.Register("Level1", Level1);
        // Keys are MadLevel's level names and values the scenes they load; HasNext and LoadNext go
        // by insertion order, so Level 1 leads to Level 2, which reuses the Level1 scene, and
        // Level 2 has no next.
        MadLevel.configuration = new OrderedDictionary<string, string>
        {
            ["Level Select"] = "_Levels",
            ["CarSelect"] = "CarSelect",
            ["Level 1"] = "Level1",
            ["Level 2"] = "Level1",
        };
    }

    static void MainMenu()
    {
        UiRoot();
        FirstScene menu = new GameObject("Menu").AddComponent<FirstScene>();
        menu.btnStartGame = Label("BtnStartGame");
        menu.btnNoAds = Label("BtnNoAds");
        menu.btnMoreGames = Label("BtnMoreGames");
        menu.btnNewGames = Label("BtnNewGames");
        menu.btnWatchVideo = Label("BtnWatchVideo");
        menu.turkishLogo = Art("Logo TR");
        menu.englishLogo = Art("Logo EN");
        menu.androidPerfectCar = "market://details?id=example.car";
        menu.androidBusParking = "market://details?id=example.bus";
    }

    static void LevelSelect()
    {
        UiRoot();
        new GameObject("Mad Level Root");
        // ButtonScripts and LevelScene sit on the same object, which Program finds by the name
        // Level Select to reach ButtonScripts.
        LevelScene select = new GameObject("Level Select", typeof(ButtonScripts)).AddComponent<LevelScene>();
        select.btnBack = Label("BtnBack");
        select.turkish = Art("Logo TR");
        select.english = Art("Logo EN");
    }

    static void CarSelect()
    {
        UiRoot();
        GameObject showroom = new GameObject("Showroom", typeof(ButtonScripts), typeof(Renderer));
        // The showroom gets a Renderer with a fresh Material, so renderer.material is not null
        // when read through Component.renderer.
        showroom.GetComponent<Renderer>().material = new Material();
        CarSelectScene cars = showroom.AddComponent<CarSelectScene>();
        cars.texture_tr = Art("Showroom TR");
        cars.texture_en = Art("Showroom EN");
        cars.turkishLogo = Art("Logo TR");
        cars.englishLogo = Art("Logo EN");
        cars.btnSelectCar = Label("BtnSelectCar");
        cars.btnWatch = Label("BtnWatch");
        cars.btnWatchInfo = Label("BtnWatchInfo");
    }

    static void Level1()
    {
        UiRoot();
        // Starting values for the render settings, which ShowLevel prints after the level has
        // loaded.
        RenderSettings.skybox = new Material { name = "Scene Sky" };
        RenderSettings.fog = false;
        LightmapSettings.lightmaps = new[] { new LightmapData() };

        new GameObject("Controls") { tag = "controls" };
        new GameObject("Minimap", typeof(KGFMapSystem)) { tag = "minimap" };
        new GameObject("Buttons", typeof(ButtonScripts)) { tag = "butons" };
        // The pause window stays active, so its button labels can be found by name before the game
        // is paused.
        GameObject pause = new GameObject("Pause Window", typeof(TweenPosition), typeof(GameScene)) { tag = "wGamePause" };
        Button("btnResume", pause);
        Button("btnRetry", pause);
        Button("btnMainMenu", pause);
        Label("LblTime");
        GameObject message = new GameObject("LevelMessage", typeof(TweenPosition));
        Label("lblCompleted", message);
        // Each result button gets a child label named after it with Label appended, and a Press,
        // so SendMessage("OnClick") on the button sets its isPress.
        foreach (string name in new[] { "_Action", "_MainMenu", "_OtherGames" })
            Button(name, message).AddComponent<Press>();
        new GameObject("Main Camera", typeof(Camera), typeof(CarCameras)) { tag = "MainCamera" };
        new GameObject("Street Light") { tag = "LightNight" };

        Game game = new GameObject("Game") { tag = "game" }.AddComponent<Game>();
        game.timeLeft = 60;
        game.runTimer = true;
        game.timerDelay = 1;

        GameObject prefabs = new GameObject("Prefabs");
        // Inactive, so the cars and icons under it are never started or updated and
        // GameObject.Find cannot see them; Instantiate copies each with its own activeSelf, true,
        // and no parent, so the copies are live.
        prefabs.SetActive(false);
        GameObject loaderObject = new GameObject("Level Loader", typeof(LevelCars));
        // Index 0 is Sedan and 1 is Jeep; Program picks 1 through the selectedCar PlayerPrefs key.
        loaderObject.GetComponent<LevelCars>().Cars = new[] { Car("Sedan", prefabs), Car("Jeep", prefabs) };
        LevelLoader loader = loaderObject.AddComponent<LevelLoader>();
        loader.Levels = new[] { Layout("Day Layout", false), Layout("Night Layout", true) };
        loader.dayMaterial = new Material { name = "Day Sky" };
        loader.nightMaterial = new Material { name = "Night Sky" };
        loader.DirectionalLight = new GameObject("Directional Light");
        loader.RainObject = new GameObject("Rain");
        loader.RainObject.SetActive(false);
        loader.playerIconPrefab = Child("Player Icon", prefabs);
        loader.parkingSpotIconPrefab = Child("Parking Icon", prefabs);
        loader.lblKmh = Label("LblKmh");
        loader.lblKph = Label("LblKph");
    }

    /// <summary>
    /// A layout: the car's start, a wall, an arrow on the way, and the spot 20 m ahead; the night one
    /// has fog and rain, and its spot is a garage.
    /// </summary>
    static GameObject Layout(string name, bool night)
    {
        GameObject layout = new GameObject(name);
        Level level = layout.AddComponent<Level>();
        level.night = level.fog = level.rain = night;
        level.carRotate = 90;
        level.carInstantiatePoint = Child("Car Start", layout).transform;
        // The wall, tagged block, stands 5 m to the side of the arrow; it has no Collider, and
        // crashes come only from the OnCollisionEnter message that Program sends.
        Child("Wall", layout, "block").transform.position = new Vector3(5, 0, 10);
        Child("Arrow", layout).AddComponent<ArrowCollider>().transform.position = new Vector3(0, 0, 10);
        GameObject spot = Child("Parking Spot", layout, "parkingSpot");
        spot.transform.position = new Vector3(0, 0, 20);
        // The spot's box is 3 × 2 × 6 around (0, 0, 20), so Bounds.Contains accepts points with x
        // within ±1.5, y within ±1 and z from 17 to 23.
        spot.AddComponent<Collider>().size = new Vector3(3, 2, 6);
        if (night)
            spot.AddComponent<Garage>().parkCar = true;
        else
            spot.AddComponent<CarParkingSpot>();
        // Layouts start inactive, so their Wall, Arrow and Parking Spot are hidden from Find and
        // FindWithTag until the layout is activated.
        layout.SetActive(false);
        return layout;
    }

    static GameObject Car(string name, GameObject prefabs)
    {
        GameObject car = Child(name, prefabs, "car");
        foreach (System.Type type in new[] { typeof(Car), typeof(MobileCarController), typeof(CarDynamics), typeof(Drivetrain), typeof(Rigidbody), typeof(Collider) })
            car.AddComponent(type);
        // Four Sensor children, tagged carsensor, at the corners of a 2 m by 4 m footprint; as
        // children they move with the car and with its copies.
        foreach (Vector3 corner in new[] { new Vector3(-1, 0, -2), new Vector3(1, 0, -2), new Vector3(-1, 0, 2), new Vector3(1, 0, 2) })
            Child("Sensor", car, "carsensor").transform.position = corner;
        Child("Exhaust Smoke", Child("Effects", car, "Deatach"));
        return car;
    }

    /// <summary>
    /// UI Root with the loading overlay and its progress bar, and the menus' logo.
    /// </summary>
    static void UiRoot()
    {
        GameObject root = new GameObject("UI Root", typeof(LoadingScreen), typeof(AdMobBannerInterstitial)) { tag = "uiroot" };
        LoadingScreen loading = root.GetComponent<LoadingScreen>();
        loading.loadingObject = Child("Loading", root);
        loading.loadingSlider = Child("Progress Bar", loading.loadingObject).AddComponent<UIProgressBar>();
        // The overlay is hidden after its progress bar is added, so Find cannot see either until
        // the overlay is activated; LoadingScreen reaches both through its fields.
        loading.loadingObject.SetActive(false);
        new GameObject("Logo", typeof(UITexture));
    }

    static GameObject Child(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject child = new GameObject(name) { tag = tag };
        // Parenting keeps the world position, so the child stays at the origin; every parent here
        // is at the origin when children are added, so later position sets work as offsets from
        // it.
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Button(string name, GameObject parent)
    {
        GameObject button = Child(name, parent);
        Label(name + " Label", button);
        return button;
    }

    static UILabel Label(string name, GameObject parent = null)
    {
        UILabel label = new GameObject(name).AddComponent<UILabel>();
        label.transform.parent = parent?.transform;
        return label;
    }

    static Texture Art(string name)
    {
        return new Texture { name = name };
    }
}
