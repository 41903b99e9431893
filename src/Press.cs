using UnityEngine;

/// <summary>
/// Result panel button: NGUI's click sets isPress, and Game clears it once handled.
/// </summary>
public class Press : MonoBehaviour
{
    public bool isPress = false;

    void OnClick()
    {
        isPress = true;
    }
}
