/*
 * Ends a level when the player reaches this trigger: removes the player with an explosion, opens
 * the menu, stops the timer and records completion. It then shows the current and best times,
 * marks a new record, unlocks levels through LevelUnlocker and hides itself. The Timer,
 * StatManager and LevelManager lookups all need to be present in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ZALVITIA
{
    public class Finish : MonoBehaviour
    {
        public Text bestTime;
        public Text currentTime;

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                Destroy(other.gameObject);

                // Destroy takes effect at frame end, so the player is still found here and the
                // explosion spawns at its position.
                Instantiate(Resources.Load("explosion"), GameObject.FindGameObjectWithTag("Player").transform.position, this.gameObject.transform.rotation);

                MainMenu mm = FindObjectOfType<MainMenu>();
                mm.onCommand("LevelSelected");
                this.enabled = false;

                StatManager.manager.GetComponent<Timer>().StopTimer();
                StatManager.manager.LevelComplete();
                bestTime = GameObject.FindGameObjectWithTag("BestTime").GetComponent<Text>();
                currentTime = GameObject.FindGameObjectWithTag("CurrentTime").GetComponent<Text>();

                currentTime.text = FindObjectOfType<Timer>().PrintTime();

                // Levels before the match write "0", but the match overwrites it and stops the
                // loop; "0" stays only when no entry has the active scene's build index.
                foreach(LevelStat level in StatManager.manager.container.LevelList)
                {
                    if(level.levelID == SceneManager.GetActiveScene().buildIndex)
                    {
                        bestTime.text = StatManager.manager.GetComponent<LevelManager>().time.PrintTime(level.BestTime);

                        if (StatManager.manager.newBestTime)
                        {
                            GameObject.FindGameObjectWithTag("BestTimeLabel").GetComponent<Text>().text = "NEW BEST TIME!";
                        }
                        break;
                    }
                    else
                        bestTime.text = "0";
                }

                LevelUnlocker levelUnlocker = GetComponent<LevelUnlocker>();
                levelUnlocker.unlock();

                // Deactivating the object keeps the finish from firing again.
                this.gameObject.SetActive(false);
            }
        }
    }
}
