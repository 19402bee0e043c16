/*
 * Sends a Time_On_Level analytics event with the level id and best time, flushing it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace CustomAnalytics
{
    public static class LevelComplete
    {

        /// <summary>
        /// Shared by all calls; both keys are overwritten each time, so its size stays fixed.
        /// </summary>
        static Dictionary<string, object> levelDictionary = new Dictionary<string, object>();

        public static void PushAnalytics(int levelID,float bestTime)
        {
            levelDictionary["level_id"] = levelID;
            levelDictionary["best_time"] = bestTime;
            Analytics.CustomEvent("Time_On_Level", levelDictionary);
            Analytics.FlushEvents();
            
            Debug.Log("PushAnalytics");
        }

    }

}
