/*
 * On Start, walks the whole transform hierarchy depth-first, turning on projection for each
 * CharacterJoint and multiplying each Rigidbody's mass by massMultiplier. Calling
 * ChangeAllChildJoints again multiplies the masses again.
 */
using UnityEngine;

namespace RALNEVAN.LowPolyCharacterPack
{
    public class RagdollConfigurator : MonoBehaviour
    {
        public float massMultiplier = 6;

        void Start()
        {
            ChangeAllChildJoints(transform);
        }

        public void ChangeAllChildJoints(Transform src)
        {
            if (src.GetComponent<CharacterJoint>())
            {
                src.GetComponent<CharacterJoint>().enableProjection = true;
            }

            if (src.GetComponent<Rigidbody>())
            {
                src.GetComponent<Rigidbody>().mass *= massMultiplier;
            }

            foreach (Transform t in src)
            {
                ChangeAllChildJoints(t);
            }
        }
    }

}
