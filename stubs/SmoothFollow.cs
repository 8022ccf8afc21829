// Stand-in for Unity's Standard Assets camera script (UnityStandardAssets.Utility.SmoothFollow):
// the camera keeps at its target's position plus a fixed offset, without smoothing.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10f;
        public float height = 5f;

        void LateUpdate()
        {
            if (target) transform.position = target.position + new Vector3(0f, height, -distance);
        }
    }
}
