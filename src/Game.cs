/*
 * Runs one level's state: a countdown, the lose and win outcomes, and the end-of-level message
 * panel with its buttons. Car collisions call Crashed, the countdown reaching zero calls
 * OutOfTime, and carParked, written each frame by the parking scripts, triggers NextLevel. Each
 * outcome stops the timer, sets restartLevel or nextLevel, fills the message labels and hides the
 * driving controls. After timerDelay seconds the panel tweens in, and Update polls the Press flags
 * on its buttons to restart, advance, open more apps or return to the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CarStructure;
using Chartboost;
using MadLevelManager;
using System.Timers;

public class Game : MonoBehaviour
{
    private UISprite parkingNo;
    private UISprite parkingYes;
    private UILabel lblTime;
   

    /// <summary>
    /// restartLevel and nextLevel pick what the _Action button does. setTimer starts the delay,
    /// counted in timer, before the message panel appears.
    /// </summary>
    private bool restartLevel = false;
    private bool nextLevel = false;
    private bool setTimer = false;
    private float timer = 0;
    public float timerDelay = 0;
    public bool runTimer = false;
    /// <summary>
    /// Seconds remaining; min and sec are recomputed from it at the start of every Update.
    /// </summary>
    public float timeLeft;
    int min;
    int sec;

    

    public GUISkin skin;

    private bool outOfTime = false;
    private bool crashed = false;
    public int adBannerShowTime = 2;

    private GameObject carObject;


    public bool carParked = false;
    private Car carScript;


    private bool help=false;


    private GameObject uiRoot;
    private GameObject controls;
    private GameObject mapSystem;
    private GameObject butons;
    private TweenPosition tweenLevelMessageObject;


    [HideInInspector]
    public GameObject levelMessageObject;

    private UILabel lblLevelMessage;
    private UILabel btnAction;
    private UILabel btnMainMenu;
    private UILabel btnOtherGames;
    private GameObject btn_Other_Games;
    private GameObject btn_Main_Menu;

    int selectedlevel;

    bool soundcrashed = false;
    bool soundsucces = false;
    private void OnApplicationPause(bool paused)
    {
        CBBinding.pause(paused);
    }


    void OnDisable()
    {
        CBBinding.destroy();
    }
    void Start()
    {
        // Zero-based index of the current level, shared with LevelLoader through the Level
        // preference and used to mark completion and to advance.
        selectedlevel = PlayerPrefs.GetInt("Level", 0);
        GeneralSettings.InitSdks();
        uiRoot = GameObject.FindWithTag("uiroot");
        controls = GameObject.FindWithTag("controls");
        mapSystem = GameObject.FindWithTag("minimap");
        butons = GameObject.FindWithTag("butons");

        GeneralSettings.SystemLanguageControl();

        lblTime = GameObject.Find("LblTime").GetComponent<UILabel>();
        levelMessageObject = GameObject.Find("LevelMessage");
        tweenLevelMessageObject = levelMessageObject.GetComponent<TweenPosition>();

        // The tween is disabled so the panel stays off screen until the delay in Update plays it
        // forward.
        tweenLevelMessageObject.enabled = false;

        lblLevelMessage = GameObject.Find("lblCompleted").GetComponent<UILabel>();

        btnAction = GameObject.Find("_Action").GetComponentInChildren<UILabel>();
        btnMainMenu = GameObject.Find("_MainMenu").GetComponentInChildren<UILabel>();
        btnOtherGames = GameObject.Find("_OtherGames").GetComponentInChildren<UILabel>();

        btn_Other_Games = GameObject.Find("_OtherGames");
        btn_Main_Menu = GameObject.Find("_MainMenu");

        btnMainMenu.text = GeneralSettings.languageList["mainmenu"].ToString();
        btnOtherGames.text = GeneralSettings.languageList["moregames"].ToString();

        // Players who bought no_ads, stored as 1, never get the delayed banner.
        if (PlayerPrefs.GetInt("no_ads", 0) != 1)
        {
            StartCoroutine(ShowBanner());
        }
    }

    IEnumerator ShowBanner()
    {
        yield return new WaitForSeconds(adBannerShowTime);
        uiRoot.GetComponent<AdMobBannerInterstitial>().ShowBanner();
    }
    void Update()
    {
        // Integer division and modulo split the countdown, e.g. timeLeft 125.7 gives 125, so min 2
        // and sec 5.
        min = (int)timeLeft / 60;
        sec = (int)timeLeft % 60;

        if (runTimer)
        {
            // The countdown only ticks while runTimer is set by other code. Reaching zero clamps
            // it and calls OutOfTime, which clears runTimer so this fires once.
            if (timeLeft > 0)
            {
                timeLeft -= 1*Time.deltaTime;
            }
            else
            {
                timeLeft = 0;
                OutOfTime();
            }
        }

        if (setTimer)
        {
            // timer resets after each elapsed delay, and setTimer stays set, so the forward tween
            // is replayed every timerDelay seconds.
            if (timer < timerDelay)
            {
                timer += 1*Time.deltaTime;
            }
            else
            {
                timer = 0;

                if (restartLevel || nextLevel)
                {
                    tweenLevelMessageObject.enabled = true;
                    tweenLevelMessageObject.PlayForward();
                }
            }
        }
        // Set by the parking spot each frame; NextLevel runs again every frame while it stays
        // true, with its sound guarded, unless the level was already lost.
        if (carParked && !crashed && !outOfTime)
        {
            NextLevel();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            RestartLevel();
        }

        if (Input.GetKeyUp(KeyCode.F1))
        {

            if (help)
            {
                help = false;
            }
            else
            {
                help = true;
            }
        }
        if (timeLeft != 0)
        {
            lblTime.text = FormatTime();
        }

        // End panel buttons are only polled after an outcome. Each Press flag is cleared before
        // acting, so a single press acts once.
        if (crashed || outOfTime || nextLevel)
        {
                BtnActionControl();
                if (btn_Other_Games.GetComponent<Press>().isPress)
                {
                    btn_Other_Games.GetComponent<Press>().isPress = false;
                    CBBinding.showMoreApps();
                }

                if (btn_Main_Menu.GetComponent<Press>().isPress)
                {
                    btn_Main_Menu.GetComponent<Press>().isPress = false;
                    GameObject.Find("UI Root").GetComponent<LoadingScreen>().LoadScene("_FirstScene");
                }

        }
    }

    void BtnActionControl()
    {
        // Restart wins over next level if both flags are set; the flag is cleared after the action
        // either way.
        if (GameObject.Find("_Action").GetComponent<Press>().isPress)
        {

            
            if (restartLevel)
            {
                RestartLevel();
            }
            else if (nextLevel)
            {
                LoadNewLevel();
            }

            GameObject.Find("_Action").GetComponent<Press>().isPress = false;
        }
    }

    /// <summary>
    /// Marks the level lost on time: stops the countdown, freezes the car through Car.OutOfTime,
    /// and shows the red out-of-time message with a play-again button.
    /// </summary>
    public void OutOfTime()
    {
        outOfTime = true;
        setTimer = true;
        restartLevel = true;

        runTimer = false;
        
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
        carScript.OutOfTime();
        
        lblLevelMessage.text = GeneralSettings.languageList["outoftime"].ToString();
        btnAction.text= GeneralSettings.languageList["playagain"].ToString();
        
        lblLevelMessage.color = Color.red;
        HideGui();
    }

    public void Crashed()
    {
        // soundcrashed limits the game-over clip to one play, since Car reports a crash on every
        // blocking collision until the level is cleared.
        if (!soundcrashed)
        {
          
            AudioClip a = (AudioClip)Resources.Load("gameover", typeof(AudioClip));
            AudioSource.PlayClipAtPoint(a, Camera.main.transform.position, 0.1F);
            soundcrashed=true;
        }
        // Unlike Start's delayed banner, this shows one immediately on a crash, again skipped
        // after the no_ads purchase.
        if (PlayerPrefs.GetInt("no_ads", 0) != 1)
        {
            uiRoot.GetComponent<AdMobBannerInterstitial>().ShowBanner();
        }
        crashed = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;

        lblLevelMessage.text = GeneralSettings.languageList["failed"].ToString();
        btnAction.text = GeneralSettings.languageList["playagain"].ToString();
        lblLevelMessage.color = Color.red;
        HideGui();
    }

    public void NextLevel()
    {
        if (!soundsucces)
        {
            AudioClip a = (AudioClip)Resources.Load("success", typeof(AudioClip));
            AudioSource.PlayClipAtPoint(a, Camera.main.transform.position, 0.1F);
            soundsucces = true;
        }

        nextLevel = true;
        setTimer = true;

        runTimer = false;


        // Level names are one-based, so index 0 completes "Level 1"; repeated calls set the same
        // value.
        MadLevelProfile.SetCompleted("Level " + (selectedlevel + 1), true);

        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
        carScript.Clear();

        lblLevelMessage.text = GeneralSettings.languageList["completed"].ToString();
        btnAction.text= GeneralSettings.languageList["nextlevel"].ToString();
        lblLevelMessage.color = Color.green;
        HideGui();
    }

    public void HideGui()
    {
        butons.SetActive(false);
        controls.SetActive(false);
        mapSystem.SetActive(false);
    }

    /// <summary>
    /// Restarting reloads Level1 without touching the stored index, so the same layout is rebuilt.
    /// </summary>
    public void RestartLevel()
    {
        GameObject.Find("UI Root").GetComponent<LoadingScreen>().LoadScene("Level1");
        HideGui();
    }

    public void LoadNewLevel()
    {
        if (MadLevel.HasNext())
        {
            // The incremented index is what both this script and LevelLoader read when the shared
            // Level1 scene loads again.
            PlayerPrefs.SetInt("Level", selectedlevel+1);
            GameObject.Find("UI Root").GetComponent<LoadingScreen>().LoadScene("Level1");
        }
        else
        {
            
            MadLevel.LoadLevelByName("Level Select");
        }
    }

    void OnGUI() 
    {
    }

    private string FormatTime()
    {
        string time;

        // Pads each part to two digits, e.g. min 3 and sec 7 give "03:07". Minutes of 100 or more
        // just print all their digits.
        if (min < 10)
        {
            time = "0" + min.ToString() + ":";
        }
        else
        {
            time = min.ToString() + ":";
        }

        if (sec < 10)
        {
            time = time + "0" + sec.ToString();
        }
        else
        {
            time = time + sec.ToString();
        }

        return time;
    }
}
