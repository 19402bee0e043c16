using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Analytics;

/// <summary>
/// This script handles the saving and managemnet of a specific level.
/// </summary>
public class StatManager : MonoBehaviour
{
    //Checks which porperties are in charge
    public static StatManager manager;
    public static LevelManager levelManager;
    
    //Container for levels.
    public StatContainer container;
    
    //Holds the index we are at in our heirchy.
    public int levelIndex;
    
    //New stat?
    public bool newBestTime;
    
    /// <summary>
    /// Will awake the scene and set global variables.
    /// </summary>
    private void Awake()
    {
        try
        {
            if (manager == null)
            {
                //Will makesure there is only one instance of our static properties.
                manager = this;
                DontDestroyOnLoad(gameObject);
                levelIndex = SceneManager.GetActiveScene().buildIndex;
                levelManager = GetComponent<LevelManager>();
            }
            else if (manager != this)
            {
                Destroy(gameObject);
            }
        }
        catch
        {
            Debug.Log("Cannot Load Manager");
        }
    }

    /// <summary>
    /// Will load the data of the level if preset to one.
    /// </summary>
    void Start()
    {
        try
        {
            StatContainer.Load();
        }
        catch (UnityException ex)
        {
            Debug.Log(ex.Data.ToString());
        }
    }

    /// <summary>
    /// Will fire when the level is complete.
    /// </summary>
    public void LevelComplete()
    {
        //Create a new temp leve
        LevelStat newLevel = new LevelStat();
        newLevel.levelID = SceneManager.GetActiveScene().buildIndex;

        //Gets the time from the levelmanager time object.
        newLevel.BestTime = GetComponent<LevelManager>().time.ReturnTime();

        //Custom analytics method to post our custom analytics.
        CheckLevelStats(newLevel);
        CustomAnalytics.LevelComplete.PushAnalytics(newLevel.levelID, newLevel.BestTime);

        //Save the level upon completion.
        StatContainer.SaveLevel();
    }

    /// <summary>
    /// Checks if the level stats are previously recorded.
    /// </summary>
    /// <param name="currentStat"></param>
    private void CheckLevelStats(LevelStat currentStat)
    {
        bool isLevelAvaible = false;
        newBestTime = false;
        if (container.LevelList.Count == 0)
        {
            Debug.Log("List was empty");
            container.LevelList.Add(currentStat);
            isLevelAvaible = true;
            newBestTime = true;
        }
        foreach (LevelStat stat in container.LevelList)
        { 
            if(stat != currentStat && stat.levelID == currentStat.levelID)
            {
                isLevelAvaible = true;
                newBestTime = false;
                if (stat.BestTime > currentStat.BestTime)
                {
                    Debug.Log("NEW BEST TIME!");
                    stat.BestTime = currentStat.BestTime;
                    newBestTime = true;
                    break;
                }

            }          
        }

        if (!isLevelAvaible)
        {
            Debug.Log("Not in List");
            newBestTime = true;
            container.LevelList.Add(currentStat);
        }
    }
}
