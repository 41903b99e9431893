/*
 * Drives the first menu screen. It initialises the ad and payment SDKs, localises the logo and
 * button labels, and routes button presses to scene loading, the no-ads purchase, the more-apps
 * list, store links and a rewarded video. CBBinding is paused and resumed with the application and
 * destroyed when this component is disabled.
 */
using UnityEngine;



using UnityEngine.Advertisements;








using Chartboost;


public class FirstScene : MonoBehaviour
{
    public UILabel btnStartGame;
    public UILabel btnNoAds;
    public UILabel btnMoreGames;
    public UILabel btnNewGames;
    public UILabel btnWatchVideo;

    public Texture texture_tr;
    public Texture texture_en;

    public Texture turkishLogo;
    public Texture englishLogo;

    public string androidPerfectCar;
    public string iosPerfectCar;
    public string androidBusParking;
    public string iosBusParking;

    void OnApplicationPause (bool paused)
    {
        CBBinding.pause(paused);
    }

    void OnDisable ()
    {
        CBBinding.destroy();
    }

    void Start()
    {
        if (Advertisement.isSupported)
        {
            // Initialised only where the ad platform reports support. BtnWatchAd later shows a
            // video only once one is ready, so an unsupported platform simply shows nothing.
            Advertisement.Initialize(UnityAd.AD_ID, false);
        }

        GeneralSettings.InitSdks();

        // Must run before the label assignments below, because it rebuilds the static table those
        // keys are read from.
        GeneralSettings.SystemLanguageControl();

        UITexture tLogo=GameObject.Find("Logo").GetComponent<UITexture>();

        if (Application.systemLanguage.ToString() == "Turkish")
        {
            
            
            tLogo.mainTexture = turkishLogo;
        }
        else
        {
           
            tLogo.mainTexture = englishLogo;
        }

        btnStartGame.text = GeneralSettings.languageList["startgame"].ToString();
        btnNoAds.text = GeneralSettings.languageList["noads"].ToString();
        btnMoreGames.text = GeneralSettings.languageList["moregames"].ToString();
        btnNewGames.text=GeneralSettings.languageList["newgames"].ToString();
        btnWatchVideo.text = GeneralSettings.languageList["watch"].ToString();
    }

    public void BtnStartGame()
    {
        GameObject.Find("UI Root").GetComponent<LoadingScreen>().LoadScene("_Levels");
    }

    public void BtnNoAds()
    {
        GeneralSettings.BuyItem();
    }

    public void BtnMoreGames()
    {
        CBBinding.showMoreApps();
    }

    public void BtnPerfectCar()
    {
        Application.OpenURL(androidPerfectCar);
    }

    public void BtnBusParking()
    {
        Application.OpenURL(androidBusParking);
    }

    public void BtnWatchAd()
    {
        if (Advertisement.isReady())
        {
            // The result callback returns without acting on the outcome, so skipped, failed and
            // finished videos all end the same way. pause = true halts the game while the ad
            // plays.
            Advertisement.Show(UnityAd.ZONE_OTHER_SCENE
                ,
                                    new ShowOptions()
                                    {
                                        pause = true,
                                        resultCallback = result =>
                                        {
                                            //Always Resume Game!
                                            return;
                                        }
                                    });
        }
    }
}
