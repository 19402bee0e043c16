using UnityEngine;

/// <summary>
/// One splash image, shown for a while and then hidden.
/// </summary>
public class BaseImage : MonoBehaviour
{
    //Seconds the image stays on screen.
    public float showTime = 2.0f;

    /// <summary>
    /// Returns the seconds to wait before the image is hidden.
    /// </summary>
    public float play()
    {
        return showTime;
    }

    /// <summary>
    /// Hides the image; returns the seconds to wait before the next step.
    /// </summary>
    public float hide()
    {
        gameObject.SetActive(false);
        return 0;
    }
}
