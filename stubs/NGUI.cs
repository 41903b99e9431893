// Stand-in for NGUI: the widgets and the tween that the scripts set, as plain components.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color;
}

public class UISprite : MonoBehaviour { }

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

/// <summary>
/// direction is 1 once played forward (slid in) and -1 once played in reverse (slid out).
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public int direction;

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }
}
