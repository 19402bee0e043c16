using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// This script handles the loading of levels as well as fading in and out the progress.
/// </summary>
public class LoadScreen : MonoBehaviour
{
    //Sets up hte ormatting of the splash screen.
    public Texture2D fadeOutTexture;
    public static float fadeSpeed = 1.0f;
    private int drawDepth = -1000;
    private float alpha = 1.0f;
    private static int fadeDir = -1;

    /// <summary>
    /// Points to the splash screen UI.
    /// </summary>
    private void OnGUI()
    {
        try
        {
            // fade out/in the alpha value using a direction, a speed and Time.deltaTime to convert the operation to seconds
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            // force (clamp) the number between 0 and 1 because GUI.color uses Alpha values between 0 and 1
            alpha = Mathf.Clamp01(alpha);
            // set color of our GUI (in this case our texture). All color values remain the same & the Alpha is set to the alpha variable
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            // make sure that all future GUI is drawn at the draw depth
            GUI.depth = drawDepth;
            // Draw Texture
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
        }
        catch
        {
            Debug.Log("Cannot OnGUI");
        }
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += LevelWasLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= LevelWasLoaded;
    }
    /// <summary>
    /// Begins the fade process.
    /// </summary>
    /// <param name="direction"></param>
    /// <returns></returns>
    private static float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeSpeed);
    }
    /// <summary>
    /// Fades in when a level is loaded.
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    private void LevelWasLoaded(Scene scene, LoadSceneMode mode)
    {
        try
        {
            BeginFade(-1);
        }
        catch
        {
            Debug.Log("Cannot BeginFade");
        }
    }

    //Loads a level with the passed in scene name.
    public static IEnumerator ChangeLevel(string levelName)
    {
        // get the time before fade to allow the fade to take is amount of time

        float fadeTime = BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// Changes level with passed in scene index number.
    /// </summary>
    /// <param name="levelIndex"></param>
    public static IEnumerator ChangeLevel(int levelIndex)
    {
        // get the time before fade to allow the fade to take is amount of time
        float fadeTime = BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        try
        {
            //Go to next level in build settings if level is 0.
            if (levelIndex == 0)
            {
                SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1));
            }
            else
            {
                SceneManager.LoadScene(levelIndex);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
            SceneManager.LoadScene(0);
        }
    }
}
