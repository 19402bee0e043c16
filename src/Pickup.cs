using UnityEngine;

/// <summary>
/// This script handles picking up the coins
/// </summary>
public class Pickup : MonoBehaviour
{
    //Reference to Level Manager
    public LevelManager levelManager;

    // Use this for initialization
    private void Start()
    {
        try
        {
            levelManager = FindObjectOfType<LevelManager>();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    //On Trigger Enter Method to check if the player picks up the coin.
    private void OnTriggerEnter(Collider other)
    {
        //Checks wheter the game object is pick up
        if (other.gameObject.tag == "Pickup")
        {
            //Add to count
            levelManager.CollectCoin();

            //Destroy object so it cannot be used again.
            Destroy(other.gameObject);
        }
    }
}
