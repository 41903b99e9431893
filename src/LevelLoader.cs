/*
 * Builds the current level inside the shared game scene. Start picks a layout from Levels by the
 * stored Level index, or by testlevel when that is non-zero. It spawns the chosen car from
 * LevelCars at the layout's spawn point and hooks it to the minimap, the cameras, the map icons
 * and the chosen controller. It then applies the layout's night, fog and rain settings to lights,
 * skybox and render settings. Update shows the car's speed from its Drivetrain on two labels.
 */
using System.Timers;
using UnityEngine;
using CarStructure;
using MadLevelManager;

/// <summary>
///  Loads and assigns level settings which is defined in Level script
/// </summary>
public class LevelLoader : MonoBehaviour
{
    /// <summary>
    /// Determines player's control system. 
    /// </summary>
    public CarDynamics.Controller controller;

    public Material nightMaterial;
    public Material dayMaterial;

    LevelCars cars;
    
    /// <summary>
    /// List of possible levels
    /// </summary>
    public GameObject[] Levels;
    public GameObject DirectionalLight;
    public GameObject RainObject;

    public int testlevel;

    public GameObject playerIconPrefab;
    public GameObject parkingSpotIconPrefab;

    public UILabel lblKmh;
    public UILabel lblKph;

    /// <summary>
    /// Automatically assigned level by this script
    /// </summary>
    public GameObject level;

    [HideInInspector]
    public GameObject parkingSpotIcon;

    float carRotate;

    Drivetrain train;

    // Use this for initialization
    void Start () 
    {
        int selectedlevel=0;

        // testlevel is one-based so that 0 can mean "use the stored level", e.g. testlevel 3 loads
        // Levels[2].
        if (testlevel == 0)
        {
            selectedlevel = PlayerPrefs.GetInt("Level", 0);
        }
        else
        {
            selectedlevel = testlevel - 1;
        }

        // Only the chosen layout is activated here; an index outside Levels throws.
        level = Levels[selectedlevel];
        level.SetActive(true);
        Level l = level.GetComponent<Level>();

        carRotate = l.carRotate;

       
   	    
             

        cars = GetComponent<LevelCars>();

        int playerCar = PlayerPrefs.GetInt("selectedCar", 0);

        GameObject selectedCar;
        try
        {


            // An out-of-range stored car index throws here and falls back to the first car.
            selectedCar = cars.Cars[playerCar];
           

        }
        catch
        {
            selectedCar = cars.Cars[0];
        }

        
        // Spawned without rotation; the layout's yaw is applied after activation.
        GameObject playerCarObject = (GameObject)Instantiate(selectedCar, l.carInstantiatePoint.position, Quaternion.identity);


        KGFMapSystem kgfmap=GameObject.FindWithTag("minimap").GetComponent<KGFMapSystem>();
        kgfmap.SetTarget(playerCarObject);

        var parkZone = GameObject.FindGameObjectWithTag("parkingSpot");

        // Both icons are parented after spawning so they follow the car and the spot.
        var playerIcon = (GameObject) Instantiate(playerIconPrefab, playerCarObject.transform.position,Quaternion.identity);
        parkingSpotIcon = (GameObject)Instantiate(parkingSpotIconPrefab, parkZone.transform.position, Quaternion.identity);
        
        // Change the parent of the players icon
        playerIcon.transform.parent = playerCarObject.transform;

        // Change the parent of the parking icon
        parkingSpotIcon.transform.parent = parkZone.transform;

        
        
        // The car prefab may be saved inactive, so it is switched on before its components are
        // wired.
        if (!playerCarObject.activeSelf)
        {
            playerCarObject.SetActive(true);
        }
        // Space.Self rotates about the car's own up axis by carRotate degrees.
        playerCarObject.transform.Rotate(0, carRotate, 0, Space.Self);

        Camera.main.GetComponent<CarCameras>().target = playerCarObject.transform;
        Camera.main.GetComponent<CarCameras>().mtarget = playerCarObject.transform;
        playerCarObject.GetComponent<CarDynamics>().controller = controller;

        // Night-only lights are switched off for day levels, and fog levels keep whatever skybox
        // is already set.
        if (!l.night)
        {
            GameObject[] objects = GameObject.FindGameObjectsWithTag("LightNight");
            foreach (GameObject o in objects)
            {
                o.SetActive(false);
            }
            if (!l.fog)
            {
                RenderSettings.skybox = dayMaterial;
            }
        }
        else
        {
            //delete light map
            // Clearing lightmaps removes the baked daylight on night levels.
            LightmapSettings.lightmaps = new LightmapData[0];

            DirectionalLight.SetActive(false);

            if (!l.fog)
            {
                RenderSettings.skybox = nightMaterial;
            }
        }
        if (l.rain)
        {
            RainObject.SetActive(true);
        }

        if (l.fog)
        {
            RenderSettings.fog = true;
        }
        else
        {
            RenderSettings.fog = false;
        }
        
        // Children tagged Deatach release their own children to the scene root, so those stop
        // following the car.
        foreach (Transform t in playerCarObject.transform)
        {
            if (t.tag == "Deatach")
            {
                t.DetachChildren();
            }
        }

        // Cached for Update, which reads the speed from it every frame.
        train = playerCarObject.GetComponent<Drivetrain>();
    }

    bool Randomness()
    {
        int value = Random.Range(0, 2);
        if (value == 0)
        {
            return false;
        }

        return true;
    }

    // Update is called once per frame
    void Update ()
    {
        // ToString("0") rounds to a whole number, e.g. 42.6 prints as 43.
        lblKmh.text = train.GetKmh().ToString("0") + " Kmh";
        lblKph.text = train.GetKph().ToString("0") + " Kph";
    }
}
