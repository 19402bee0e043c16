/*
 * Records the scene after the current one as the highest unlocked level through
 * Constants.setMaxLevel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZALVITIA {
    public class LevelUnlocker : MonoBehaviour
    {

        public Text levelText;

        public void unlock()
        {

            int nextLeveIndex = Application.loadedLevel + 1;
            Constants.setMaxLevel(nextLeveIndex);


        }

    }
}
