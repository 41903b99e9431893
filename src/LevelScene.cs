/*
 * Localises the level selection screen. It loads the language table, shows the Turkish logo only
 * for a Turkish system language and the English one otherwise, and sets the back button label.
 */
using UnityEngine;

public class LevelScene : MonoBehaviour
{
    public UILabel btnBack;

    public Texture turkish;
    public Texture english;
	// Use this for initialization
	void Start ()
    {
        GeneralSettings.SystemLanguageControl();

        UITexture logo=GameObject.Find("Logo").GetComponent<UITexture>();

        if (Application.systemLanguage.ToString() == "Turkish")
        {
            logo.mainTexture = turkish;
        }
        else
        {
            logo.mainTexture = english;
        }

        btnBack.text = GeneralSettings.languageList["back"].ToString();
    }
	
	
}
