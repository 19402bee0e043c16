/*
 * Draws a frame time and frames per second label in the top left corner, from a smoothed frame
 * time.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    private int w = Screen.width, h = Screen.height;
    private float deltaTime = 0.0f;
    private Rect rect;
    private float msec;
    private float fps;
    private string text;

    GUIStyle style = new GUIStyle();

    void Start()
    {
        // Integer maths: for h = 1080 the label is 21 px tall and the font 43 px.
        rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 50;
        style.normal.textColor = new Color(1, 1, 1);
    }

    void Update()
    {
        // Each frame closes 10% of the gap, so a jump from 0.02 s to 0.05 s moves it only to 0.023
        // s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
    void OnGUI()
    {
        msec = deltaTime * 1000.0f;
        fps = 1.0f / deltaTime;
        text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);

       
        GUI.Label(rect, text, style);

    }
}
