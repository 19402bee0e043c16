/*
 * Reverses a hinge motor each time the player enters the trigger, swinging the flipper the other
 * way.
 */
using UnityEngine;

public class Flipper : MonoBehaviour
{

    public HingeJoint hinge;
    public JointMotor motor;

	// Use this for initialization
	void Start ()
    {
        // JointMotor is a struct, so Flip edits this copy and writes it back.
        motor = hinge.motor;
        // Flipping at start reverses the velocity set in the inspector.
        Flip();
    }

    void Flip()
    {
        //reverse the direction
        motor.targetVelocity = -1 * motor.targetVelocity;
        hinge.motor = motor;


        hinge.useMotor = true;
    }


    private void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.GetComponent<PlayerMovement>() != null)
        {
            Flip();
        }

    }

}
