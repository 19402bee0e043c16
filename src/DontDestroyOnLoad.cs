using UnityEngine;

/// <summary>
/// Don't destroy on scene load.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    //Keeps this object between scenes.
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
