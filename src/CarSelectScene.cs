/*
 * Sets up the car selection screen for the device language. It loads the language table, fills
 * three labels from it, and swaps this object's material texture and the Logo texture between the
 * Turkish and English variants. Any language other than Turkish gets the English textures, while
 * the labels follow whatever table GeneralSettings picked.
 */
using UnityEngine;

public class CarSelectScene : MonoBehaviour {

    
    public Texture texture_tr;
    public Texture texture_en;


    public Texture turkishLogo;
    public Texture englishLogo;

    public UILabel btnSelectCar;
    public UILabel btnWatch;
    public UILabel btnWatchInfo;
	// Use this for initialization
	void Start ()
    {
        GeneralSettings.SystemLanguageControl();

        btnSelectCar.text = GeneralSettings.languageList["selectcar"].ToString();
        btnWatch.text = GeneralSettings.languageList["watch"].ToString();
        btnWatchInfo.text = GeneralSettings.languageList["watchinfo"].ToString();

        UITexture tLogo=GameObject.Find("Logo").GetComponent<UITexture>();

        if (Application.systemLanguage.ToString() == "Turkish")
        {
            this.renderer.material.mainTexture = texture_tr;
            tLogo.mainTexture = turkishLogo;
        }
        else
        {
            this.renderer.material.mainTexture = texture_en;
            tLogo.mainTexture = englishLogo;
        }
    }
	
	
}
