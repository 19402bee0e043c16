using UnityEngine;

namespace ZALVITIA
{
    /// <summary>
    /// Values kept between sessions.
    /// </summary>
    public static class Constants
    {
        //PlayerPrefs key of the highest unlocked level index.
        public const string MaxLevelKey = "MaxLevel";

        /// <summary>
        /// Raises the highest unlocked level index to the one given, never lowering it, and saves.
        /// </summary>
        public static void setMaxLevel(int levelIndex)
        {
            if (levelIndex > PlayerPrefs.GetInt(MaxLevelKey))
            {
                PlayerPrefs.SetInt(MaxLevelKey, levelIndex);
            }
            PlayerPrefs.Save();
        }
    }
}
