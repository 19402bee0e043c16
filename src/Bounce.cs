/*
 * Throws the player off this object on contact and plays a particle burst at the player's
 * position.
 */
using UnityEngine;

public class Bounce : MonoBehaviour
{
    public GameObject publicSystem;    
    ParticleSystem ps;
    public float bounceForce;


    // Use this for initialization
    void Start ()
    {
        // One particle object is spawned per bumper and reused for every hit.
        publicSystem = Instantiate(Resources.Load("BounceParticle")) as GameObject;
        ps = publicSystem.GetComponent<ParticleSystem>();
    }

    

    private void OnCollisionEnter(Collision col)
    {
        if(col.transform.tag == "Player")
        {
            // Each contact point adds an impulse of bounceForce against its normal, pushing the
            // player away from the bumper.
            for(int i =0; i < col.contacts.Length; i++)
            {
                //particles
                ps.transform.position = col.transform.position;
                ps.Play();
                //Applying force
                col.collider.GetComponent<Rigidbody>().AddForce(-1 * col.contacts[i].normal * bounceForce,ForceMode.Impulse);
            }
        }
   }
}
