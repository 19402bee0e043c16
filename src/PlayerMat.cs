using UnityEngine;

public class PlayerMat : MonoBehaviour {

    //Represents the name of the material.
    public string MaterialName;
    
    //Refereces the material on themenu.
    public Material Material;
    
    // Update material to be saved between scenes and sessions.
    public void setMaterial()
    {
        //Add on the current material to the Player Material Select script
        StatManager.manager.GetComponent<PlayerMatSelect>().CurrentMaterial = Material;
        //Save the material in PlayerPrefs
        PlayerPrefs.SetString("CurrentMaterial", MaterialName);
        PlayerPrefs.Save();

        //Apply material.
        FindObjectOfType<PlayerMatSelect>().LoadMaterial();
        GameObject.FindGameObjectWithTag("Player").GetComponent<Renderer>().material =
            FindObjectOfType<PlayerMatSelect>().CurrentMaterial;

        //If the current material is lava, add more special effects to it.
        if (FindObjectOfType<PlayerMatSelect>().CurrentMaterial.name == "Lava")
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<ScrollingUVs_Layers>().enabled = true;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<ScrollingUVs_Layers>().enabled = false;
        }

    }
}
