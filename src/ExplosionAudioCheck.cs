using UnityEngine;

public class ExplosionAudioCheck : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
	    //Enables the explosion sound if sound effects are on.
        if (FindObjectOfType<AudioManager>().UISoundEffects)
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }
}
