using UnityEngine;

public class UISpriteAutoSize : MonoBehaviour {

    /// <summary>
    /// Assigned in the inspector; Start does nothing with it.
    /// </summary>
    public UISprite background;

    // Use this for initialization
    void Start()
    {

    }

}
