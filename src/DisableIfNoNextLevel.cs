/*
 * Destroys its own GameObject at start when the loaded scene is the last one in the build.
 */
using UnityEngine;

public class DisableIfNoNextLevel : MonoBehaviour {
void Start () {
        if(Application.loadedLevel + 1  >= Application.levelCount)
            Destroy(gameObject);
    }
}
