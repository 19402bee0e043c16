/*
 * Caps the frame rate at 45 and, once at start, shrinks the attached camera's viewport to a
 * centred 16:9 area, adding bars to narrower or wider windows.
 */
using UnityEngine;

public class AspectManager : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 45;
        float targetaspect = 16.0f / 9.0f;

        float windowaspect = (float)Screen.width / (float)Screen.height;

        float scaleheight = windowaspect / targetaspect;


        Camera camera = GetComponent<Camera>();

        // For a 4:3 window scaleheight is 1.333 / 1.778 = 0.75, so the viewport gets height 0.75
        // with 0.125 bars above and below.
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else 
        {
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }

}
