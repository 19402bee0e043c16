using UnityEngine;

namespace ZALVITIA
{
    /// <summary>
    /// Holds the menu panels and shows one at a time.
    /// </summary>
    public class MainMenu : MonoBehaviour
    {
        public GameObject[] panels;

        /// <summary>
        /// Shows the panel that the command names and hides the others.
        /// </summary>
        public void onCommand(string command)
        {
            foreach (GameObject panel in panels)
            {
                panel.SetActive(panel.name == command);
            }
        }
    }
}
