/*
 * Component with an empty enable hook; attaching it changes nothing.
 */
using UnityEngine;

public class LightQualityCheck : MonoBehaviour
{
    private void OnEnable()
    {
    }
}
