/*
 * Button handlers for pause, resume, retry, next level and menu navigation. Start caches the pause
 * panel's TweenPosition and disables it, so the panel stays put until GamePause plays it forward;
 * GameResume plays it back. Retry and main menu hide the in-game controls through Game, reset
 * Time.timeScale to 1 and load a scene through the LoadingScreen on "UI Root". In a scene without
 * a tagged Game object, the hide step is skipped silently.
 */
using UnityEngine;
using MadLevelManager;

public class ButtonScripts : MonoBehaviour {

   
    private TweenPosition tween;
    void Start()
    {
        GoogleAnalytics.StartTracking();
        try
        {
            tween = GameObject.FindGameObjectWithTag("wGamePause").GetComponent<TweenPosition>();
            tween.enabled = false;
        }
        catch
        { }
    }
    public void LevelRetry()
    {
        try
        {
            GameObject.FindWithTag("game").GetComponent<Game>().HideGui();
        }
        catch
        { }

        // Pausing sets timeScale to 0, so it must be restored before loading, or the next scene
        // starts frozen.
        Time.timeScale = 1f;
        GameObject.Find("UI Root").GetComponent<LoadingScreen>().LoadScene("Level1");
    }

    public void LevelNext()
    {
        try
        {
            GameObject.FindWithTag("game").GetComponent<Game>().HideGui();
        }
        catch
        { }
        
        if (MadLevel.HasNext())
            MadLevel.LoadNext();
        else
            MadLevel.LoadLevelByName("Level Select");
    }



    public void MainMenu()
    {
        try
        {
            GameObject.FindWithTag("game").GetComponent<Game>().HideGui();
        }
        catch
        { }
        Time.timeScale = 1f;
        GameObject.Find("UI Root").GetComponent<LoadingScreen>().LoadScene("_FirstScene");
    }

    public void GamePause()
    {
        tween.enabled = true;
        tween.PlayForward();

       
        Time.timeScale = 0;


    }

    public void GameResume()
    {
        Time.timeScale = 1;
        tween.enabled = true;
        tween.PlayReverse();

        
    }

    public void GameExit()
    {
        Application.Quit();
    }

    public void CarSelectScreen()
    {
        MadLevel.LoadLevelByName("CarSelect");
    }

    public void FirstScreen()
    {
        Application.LoadLevel("_FirstScene");
    }
}
