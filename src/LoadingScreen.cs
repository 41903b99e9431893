/*
 * Shows a loading panel with a progress bar while another scene loads asynchronously. LoadScene,
 * by name or by build index, hides the "Mad Level Root" object if present, shows the panel and
 * starts the load. Update then copies the operation's progress into the bar each frame. On
 * arriving in Level1, the panel is shown for one second before hiding.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
    public GameObject loadingObject;
    public UIProgressBar loadingSlider;
    AsyncOperation async;
    private float progress;
   
    // Use this for initialization
    void Start()
    {

        if (Application.loadedLevelName == "Level1")
        {
            loadingObject.SetActive(true);
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        loadingObject.SetActive(false);
    }
	
    // Update is called once per frame
    void Update()
    {
        // async stays null until LoadScene runs, so scenes without a pending load leave the bar
        // alone.
        if (async != null)
        {
            progress = async.progress;
            loadingSlider.value = progress;
            Debug.Log(progress);
        }
    }

    public void LoadScene(string sceneName)
    {
        GameObject madLevelRoot=GameObject.Find("Mad Level Root");
        if (madLevelRoot!=null)
        {
            madLevelRoot.SetActive(false);
        }
        
        loadingObject.SetActive(true);
        async = Application.LoadLevelAsync(sceneName);
    }

    public void LoadScene(int scene)
    {
        GameObject madLevelRoot=GameObject.Find("Mad Level Root");
        if (madLevelRoot!=null)
        {
            madLevelRoot.SetActive(false);
        }
        loadingObject.SetActive(true);
        async = Application.LoadLevelAsync(scene);
    }
}
