/*
 * Acts as a boost pad: every physics step a collider stays in the trigger, its rigidbody is pushed
 * along one axis chosen in the inspector.
 */
using UnityEngine;

public class Boost : MonoBehaviour
{

    [Range(0, 200)]
    public int boostAmount;


    public Direction direction;



    /// <summary>
    /// Up and Down map to +z and -z, Left and Right to -x and +x, so directions lie on the ground
    /// plane; other enum values push nothing.
    /// </summary>
    void AddForceOnDirection(Collider other)
    {
        switch(direction)
        {
            case Direction.Up:
                {
                    other.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, boostAmount));
                    break;
                }
            case Direction.Down:
                {
                    other.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, -boostAmount));
                    break;
                }
            case Direction.Left:
                {
                    other.GetComponent<Rigidbody>().AddForce(new Vector3(-boostAmount, 0, 0));
                    break;

                }
            case Direction.Right:
                {
                    other.GetComponent<Rigidbody>().AddForce(new Vector3(boostAmount, 0, 0));
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Runs each physics step while the collider stays inside, so the total push grows the longer
    /// the ball stays on the pad.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        AddForceOnDirection(other);
    }


    public enum Direction
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3
    }

}
