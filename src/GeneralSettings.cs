/*
 * Holds the shared localisation table and the SDK setup used by every scene. SystemLanguageControl
 * replaces languageList with a fresh table and fills it from the XML resource matching the device
 * language, falling back to English, so each scene calls it before reading keys. BuyItem starts
 * the no_ads purchase or reports that it is already owned, reading its messages from the same
 * table.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

public class GeneralSettings : MonoBehaviour
{
    public static Hashtable languageList;
    
    
    public static string LanguageFolder="Languages/";
    

    public static void SystemLanguageControl()
    {
        // A new table on each call keeps Add from hitting keys left by an earlier scene.
        languageList=new Hashtable();
        
        string systemLanguage = Application.systemLanguage.ToString();

        if (systemLanguage=="Turkish")
        {
            ReadXML(LanguageFolder+"Turkish");
        }
        else if (systemLanguage == "Chinese")
        {
            ReadXML(LanguageFolder+"Chinese");
        }
        else if (systemLanguage == "French")
        {
            ReadXML(LanguageFolder+"French");
        }
        else if (systemLanguage == "German")
        {
            ReadXML(LanguageFolder+"German");
        }
        else if (systemLanguage == "Hindi")
        {
            ReadXML(LanguageFolder + "Hindi");
        }
        else if (systemLanguage == "Indonesian")
        {
            ReadXML(LanguageFolder + "Indonesian");
        }
        else if (systemLanguage == "Portuguese")
        {
            ReadXML(LanguageFolder + "Portuguese");
        }
        else if (systemLanguage == "Russian")
        {
            ReadXML(LanguageFolder + "Russian");
        }
        else if (systemLanguage == "Spanish")
        {
            ReadXML(LanguageFolder + "Spanish");
        }
        else if (systemLanguage == "Swedish")
        {
            ReadXML(LanguageFolder + "Swedish");
        }
        else
        {
            ReadXML(LanguageFolder+"English");
        }

        
    }

    static void ReadXML(string filepath)
    {
        TextAsset textXml = (TextAsset)Resources.Load(filepath);
        
        XmlDocument xmlDoc = new XmlDocument();
        // Setting the resolver to null stops the parser from fetching external entities or DTDs.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textXml.text);
        
        // Each child of the root element becomes one entry, with its name attribute as the key and
        // its inner text as the value. A repeated name in one file makes Add throw.
        foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
        {
            languageList.Add(node.Attributes["name"].Value, node.InnerText);
        }
    }

    public static void BuyItem()
    {
        // A stored no_ads value of 1 is treated as already bought.
        if (PlayerPrefs.GetInt("no_ads", 0) != 1)
        {
            if (GPaymnetManagerExample.isInited)
            {
                
                AndroidInAppPurchaseManager.instance.purchase("no_ads");

            }
            else
            {
                AndroidMessage.Create("Error", "Paymnet Manager not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create(languageList["success"].ToString(),languageList["boughtalready"].ToString());
        }
    }


    public  static void InitSdks()
    {
        GPaymnetManagerExample.init();
        Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
    }
}
