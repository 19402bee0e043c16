using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// This script loads the splash screen when game starts, preloading the menu.
/// </summary>
public class SplashScreenLoader : MonoBehaviour
{
    private void Awake()
    {
        //Wait for a end of frame to correctly load songs and nessary info. 
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        Debug.Log("Delay");
        yield return new WaitForEndOfFrame();
        LoadMainMenu();

    }

    //Loads the mainmenu
    private void LoadMainMenu()
    {
        Debug.Log("Load Menu");
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1));
    }
}
