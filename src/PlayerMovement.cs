using UnityEngine;

/// <summary>
/// This script handles the movement of the player object.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    //Rigidbody of the player.
    public float Speed;
    private Rigidbody playerRigidbody;
    public AudioSource rollingSource, hittingSource, pickupSource;
    private Vector3 tilt = Vector3.zero;
    private bool playSounds;
    private void Start()
    {
        //Gets rigidbody component.
        playerRigidbody = GetComponent<Rigidbody>();

        //Gets rolling audio source.
        rollingSource = GameObject.FindGameObjectWithTag("RollingSound")
            .GetComponent<AudioSource>();

        //Get manager
        playSounds = FindObjectOfType<AudioManager>().UISoundEffects;

        if (playSounds)
        {
            rollingSource.volume = 0;
            rollingSource.Play();
        }
    }
    private void FixedUpdate()
    {
        //Gets phone accelerometer device or keyboard inout of player
        tilt.x = Input.acceleration.x + Input.GetAxis("Horizontal");
        tilt.z = Input.acceleration.y + Input.GetAxis("Vertical");

        //Add rolling audio.
        rollingSource.volume = Mathf.Clamp(playerRigidbody.velocity.magnitude * 0.1f, 0f, 1f);
        rollingSource.pitch = Mathf.Clamp(playerRigidbody.velocity.magnitude * 0.1f, 0.8f, 1.1f);
        //Add force in the direction of the input.
        playerRigidbody.AddForce(tilt * Speed * Time.deltaTime);

    }

    //Moving platform calculaction
    private void OnCollisionEnter(Collision collision)
    {
        //Replays the sound effect.
        hittingSource.volume = Mathf.Clamp(playerRigidbody.velocity.magnitude * 0.1f, 0.3f, 1.1f);
        hittingSource.pitch = Mathf.Clamp(playerRigidbody.velocity.magnitude * 0.1f, 0.8f, 1.1f);

        if (playSounds)
        {
            hittingSource.Play();
        }

        if (collision.gameObject.tag == "MovingPlatform")
        {
            gameObject.transform.parent.SetParent(collision.gameObject.transform);
        }

    }

    private void OnCollisionExit(Collision collision)
    {
        //Allows players not to be a child component of the platform anymore
        if (collision.transform.tag == "MovingPlatform")
        {
            transform.parent.parent = null;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        //A sepperate check to make sure the player has been sissigned to the platform the player is on
        if (collision.transform.tag == "MovingPlatform")
        {
            transform.parent.SetParent(collision.gameObject.transform);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        //Replays the sound effect.
        if (playSounds)
            if (other.gameObject.tag == "Pickup")
            {
                pickupSource.Play();
            }
    }
}
