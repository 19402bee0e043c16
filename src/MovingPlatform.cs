using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// This script moves a platform along its stop points.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
    //Stop Points in the Scene
    public Transform[] stopPoint;
    public Vector3 targetPoint;
    public float Speed;
    public int currentPosition;
    private bool canMove;
    public bool hasDelay;
    public int delay;

    private void Start()
    {
        try
        {
            targetPoint = stopPoint[0].transform.position;
            canMove = true;
        }
        catch
        {
            Debug.Log("Failed Start");
        }

    }

    private void FixedUpdate()
    {
        if (canMove)
        {
            MovePlatform(targetPoint);
            CheckLocation();
        }
    }


    //Find the next selected point on the platform path
    private void FindNextPoint()
    {
        currentPosition++;
        if (currentPosition >= stopPoint.Length)
            currentPosition = 0;
        targetPoint = stopPoint[currentPosition].transform.position;
    }

    //Moves the platform towards the next stop point
    private void MovePlatform(Vector3 targetPoint)
    {
        transform.position = Vector3.MoveTowards(transform.position, targetPoint, Speed * Time.deltaTime);
    }

    //Check if the platform has reached its destination
    private void CheckLocation()
    {
        if (transform.position == targetPoint)
        {
            //Will delay the platform if this is toggled
            if (hasDelay)
            {
                StartCoroutine(DelayPlatform(delay));
                canMove = false;
            }
            FindNextPoint();

        }
    }

    //Delays the platform
    private IEnumerator DelayPlatform(int delay)
    {
        yield return new WaitForSeconds(delay);
        canMove = true;
    }
}
