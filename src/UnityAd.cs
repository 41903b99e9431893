/// <summary>
/// Unity Ads ids that FirstScene passes to Advertisement.
/// </summary>
public class UnityAd
{
    public const string AD_ID = "YOUR_UNITY_ADS_GAME_ID";
    public const string ZONE_OTHER_SCENE = "defaultZone";
}
