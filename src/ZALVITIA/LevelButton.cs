/*
 * Drives level selection: dataLoad puts the main menu in its level-selected state, fills the
 * BestTime text from StatManager's saved level stats, and passes this button's levelIndex to the
 * button tagged LoadLevel, whose onClick then loads that scene. The other handlers load a scene by
 * name, the next build index, or the current scene again.
 */
using UnityEngine;
using UnityEngine.UI;


namespace ZALVITIA {
    public class LevelButton : MonoBehaviour
    {

        public int levelIndex = 0;

        public void dataLoad()
        {
            MainMenu menu = FindObjectOfType<MainMenu>();

            menu.onCommand("LevelSelected");


            Text bestTimeObj = GameObject.FindGameObjectWithTag("BestTime").GetComponent<Text>();
            // Reset first so that a level with no saved stats shows 0.
            bestTimeObj.text = "0";


            Timer timer = FindObjectOfType<Timer>();

            if (StatManager.manager.container.LevelList != null)
            {
                foreach (LevelStat ls in StatManager.manager.container.LevelList)
                {
                    // Only the first entry whose levelID matches is used, and Timer formats its
                    // best time.
                    if (ls.levelID == this.levelIndex)
                    {
                        bestTimeObj.text = timer.PrintTime(ls.BestTime);
                        break;
                    }
                    else
                    {
                        bestTimeObj.text = "0";
                    }
                }
            }
            else
            {
                bestTimeObj.text = "0";
            }

            //set load button

            LevelButton lvl  =  GameObject.FindGameObjectWithTag("LoadLevel").GetComponent<LevelButton>();
            // The LoadLevel button keeps the most recently selected index, so its onClick loads
            // this level.
            lvl.levelIndex = this.levelIndex;
        }

        public void onClick()
        {
            StartCoroutine(LoadScreen.ChangeLevel(levelIndex));

        }

        public void onClick(string levelName)
        {

            StartCoroutine(LoadScreen.ChangeLevel(levelName));
        }

        public void NextLevel()
        {

            StartCoroutine(LoadScreen.ChangeLevel(Application.loadedLevel + 1));
        }

        public void ReplayLevel()
        {

            StartCoroutine(LoadScreen.ChangeLevel(Application.loadedLevel));
        }
    }
}
