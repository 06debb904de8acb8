/*
 * Rotates the transform by rotationVector degrees per second in local space, every frame.
 */
using UnityEngine;

namespace RALNEVAN.LowPolyCharacterPack
{
    public class Rotator : MonoBehaviour
    {
        public Vector3 rotationVector = Vector3.zero;

        void Update()
        {
            transform.Rotate(rotationVector * Time.deltaTime);
        }
    }
}
