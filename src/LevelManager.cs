using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// This script handles the levelmanagement.
/// </summary>
public class LevelManager : MonoBehaviour
{
    //Cackes how may coins you have collected in the scene. 
    public int currentCoins;

    //The amount of coins you need to collect in the scene to complete it.
    private int coinsInLevel;

    //Finish zone game object
    public GameObject finish;

    //Script with all the timer script.
    public Timer time;

    //Shows how much coins are in the scnen.
    public Text ScoreBox;

    //The amount of times every level has been loaded.
    public int levelLoadedCount;

    //Script to handle all count downs seen in the start menu
    public CountDown countDown;

    private void OnEnable()
    {
        SceneManager.sceneLoaded += LevelWasLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= LevelWasLoaded;
    }

    /// <summary>
    /// onLevelLoaded method that runs the inizaiting methds if level is loaded.
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    private void LevelWasLoaded(Scene scene, LoadSceneMode mode)
    {
        levelLoadedCount++;
        Time.timeScale = 0;
        if (levelLoadedCount >= 6)
        {
            levelLoadedCount = 0;
            StartCoroutine(Initialize());
        }
        else
        {
            StartCoroutine(Initialize());
        }
    }

    /// <summary>
    /// Initizes everything that needs to fire when the object is loaded
    /// </summary>
    public IEnumerator Initialize()
    {
        Time.timeScale = 1;
        //Find the finish game object
        finish = GameObject.FindGameObjectWithTag("Finish");

        yield return new WaitForEndOfFrame();

        // Deactivate it
        if (finish != null)
        {
            finish.SetActive(false);
        }

        //Gets the context of coins in the level
        coinsInLevel = GameObject.FindGameObjectsWithTag("Pickup").Length;

        //Current number of coins
        currentCoins = 0;
        time = GetComponent<Timer>();
        time.timerAmount = 0;
        if (GameObject.FindGameObjectWithTag("Respawn") != null)
        {
            //Respawn player at designated point with proper settings.
            yield return StartCoroutine(Killbox.SpawnPlayer());

            GameObject player = GameObject.FindGameObjectWithTag("Player");
            player.GetComponent<PlayerMovement>().enabled = false;
            player.GetComponent<Rigidbody>().isKinematic = true;
            player.GetComponent<MeshRenderer>().material = FindObjectOfType<PlayerMatSelect>().CurrentMaterial;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //Wait before starting the countdown.
        yield return new WaitForSeconds(1f);
        StartGame();
    }

    /// <summary>
    /// Start a countdown for the game to begin.
    /// </summary>
    public void StartGame()
    {
        try
        {
            countDown = FindObjectOfType<CountDown>();
            if (countDown != null)
            {
                countDown.SetupCountDown();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Increments coin counter by 1. Also checks if all coins obtained so we can finish the level.
    /// </summary>
    public void CollectCoin()
    {
        currentCoins++;
        if (currentCoins == coinsInLevel)
        {
            finish.SetActive(true);
        }
    }
}
