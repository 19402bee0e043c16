using UnityEngine;

/// <summary>
/// This script handles rotating any object on the X,Y, or Z axis
/// </summary>
public class Rotator : MonoBehaviour
{
    //Holds the axis info
    public enum Axis { X, Y, Z };
    public Axis axis;

    //Holds the roation speed
    public float rotationModifier = 2f;
    private void FixedUpdate()
    {
        switch (axis)
        {
            case Axis.X:
                transform.Rotate(new Vector3(90, 0, 0) * rotationModifier * Time.deltaTime);
                break;
            case Axis.Y:
                transform.Rotate(new Vector3(0, 90, 0) * rotationModifier * Time.deltaTime);
                break;
            case Axis.Z:
                transform.Rotate(new Vector3(0, 0, 90) * rotationModifier * Time.deltaTime);
                break;

        }
    }
}
