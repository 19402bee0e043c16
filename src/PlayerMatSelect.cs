using UnityEngine;

/// <summary>
/// This script handles the player material editing and saving. 
/// </summary>
public class PlayerMatSelect : MonoBehaviour
{
    //Will be the current material.
    public Material CurrentMaterial;
    public Material DefaultMaterial;
    public PlayerMat[] playerMats;

    // Use this for initialization
    void Start()
    {
        LoadMaterial();
    }

    //Load the save matierial from playerPrefs
    public void LoadMaterial()
    {
        Debug.Log("Load player material");
        playerMats = FindObjectsOfType<PlayerMat>();
        foreach(PlayerMat mat in playerMats)
        {
            if (mat.MaterialName == PlayerPrefs.GetString("CurrentMaterial"))
            {
                CurrentMaterial = mat.Material;
                break;
            }
            else
            {
                CurrentMaterial = DefaultMaterial;
            }
        }
     
    }
}
