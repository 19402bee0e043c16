using UnityEngine;

namespace ZALVITIA {
    // rotate object about its axis at specified speed
    public class Rotator : MonoBehaviour
    {

        public float rotationSpeed = 55.0f;
        public float direction = 1f;
        public Vector3 upVec = Vector3.up;

        void Update()
        {
            // Scaling by deltaTime gives 55 degrees per second regardless of frame rate; negative
            // direction reverses.
            transform.Rotate(upVec * Time.deltaTime * rotationSpeed * direction);
        }

    }
}
