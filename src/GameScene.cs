/*
 * Localises the pause panel. After loading the language table, it finds the btnResume, btnRetry
 * and btnMainMenu objects by name and sets the label under each to the resume, retry and mainmenu
 * strings. These objects must exist under those names when Start runs.
 */
using UnityEngine;

public class GameScene : MonoBehaviour {

   
    private UILabel btnResume;
    private UILabel btnRetry;
    private UILabel btnMainMenu;

    // Use this for initialization
	void Start ()
    {
        GeneralSettings.SystemLanguageControl();

        btnResume = GameObject.Find("btnResume").GetComponentInChildren<UILabel>();
        btnRetry = GameObject.Find("btnRetry").GetComponentInChildren<UILabel>();
        btnMainMenu = GameObject.Find("btnMainMenu").GetComponentInChildren<UILabel>();

        btnResume.text = GeneralSettings.languageList["resume"].ToString();
        btnRetry.text = GeneralSettings.languageList["retry"].ToString();
        btnMainMenu.text = GeneralSettings.languageList["mainmenu"].ToString();
    }
	
    // Update is called once per frame
	void Update ()
    {
	
	}
}
