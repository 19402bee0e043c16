/*
 * Plays a bumper sound when the player collides, if UI sound effects were on at start.
 */
using UnityEngine;

public class AudioBumperCollision : MonoBehaviour
{
    private bool playSound;

    public AudioSource bumperHitSource;

	// Use this for initialization
	void Start ()
    {
        bumperHitSource.pitch = 1;
        // Read only once, so later changes to the setting don't reach this bumper.
        playSound = StatManager.manager.GetComponent<AudioManager>().UISoundEffects;
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player" && playSound)
        {
            bumperHitSource.Play();
        }
    }
}
