/*
 * Destroys a Player-tagged object that touches this trigger or collider, then respawns a fresh
 * one. Either contact callback starts KillPlayer, which places an explosion, removes the player
 * and its parent, waits two seconds, then instantiates the Player resource at the Respawn-tagged
 * object. SpawnPlayer is a static coroutine that waits one frame, creates a player only if none
 * exists, then trims duplicates.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This script handles what happens if the player gets killed.
/// </summary>
public class Killbox : MonoBehaviour
{
    private void OnTriggerEnter(Collider collision)
    {
        // Checks wether the player is killed
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(KillPlayer(collision.gameObject));
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Checks wether the player is killed
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(KillPlayer(collision.gameObject));
        }
    }


    //Kills Player
    public IEnumerator KillPlayer(GameObject player)
    {
        Debug.Log("Kill Player");
        Instantiate(Resources.Load("explosion"),
            GameObject.FindGameObjectWithTag("Player").transform.position,
            gameObject.transform.rotation);
        // The player is expected to sit under a parent object, and that parent is destroyed along
        // with it.
        Destroy(player.transform.parent.gameObject);
        Destroy(player);
        // This wait runs on the killbox, so the respawn happens only if the killbox stays active
        // for the two seconds.
        yield return new WaitForSeconds(2.0f);
        //Respawn
        GameObject newPlayer = (GameObject)Instantiate(Resources.Load("Player"),
        GameObject.FindGameObjectWithTag("Respawn").transform.position,
        gameObject.transform.rotation);
        newPlayer.GetComponentInChildren<Renderer>().material = FindObjectOfType<PlayerMatSelect>().CurrentMaterial;


    }

    //Spawns Player
    public static IEnumerator SpawnPlayer()
    {
        Debug.Log("Spawn Player");

        yield return new WaitForEndOfFrame();
        if (GameObject.FindGameObjectWithTag("Player") == null)
        {
            GameObject player = (GameObject)Instantiate(Resources.Load("Player"),
            GameObject.FindGameObjectWithTag("Respawn").transform.position,
            GameObject.FindGameObjectWithTag("Respawn").transform.rotation);

            FindObjectOfType<PlayerMat>().setMaterial();
            // Lifts the new player 2.5 units above the respawn point with no rotation; a respawn
            // at (4, 0, 1) gives (4, 2.5, 1).
            player.GetComponent<Transform>().
                SetPositionAndRotation(GameObject.FindGameObjectWithTag("Respawn").transform.position +
                new Vector3(0, 2.5f, 0), Quaternion.identity);
        }

        //Makes sure there is only one player in the scene
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            Debug.Log("Destroy Extra Player");
            // With two players found, removing index 0 of the search leaves exactly one.
            Destroy(GameObject.FindGameObjectsWithTag("Player")[0]);
            FindObjectOfType<PlayerMat>().setMaterial();
            yield return new WaitForEndOfFrame();
        }
    }
}
