using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Camera shake on the main camera: ShakeStart jolts the camera by a random offset within
    /// ShakeRange every frame for ShakeTime seconds, then leaves it where it was.
    /// </summary>
    public class CameraEffect : MonoBehaviour
    {
        public float ShakeTime = 0.3f;
        public float ShakeRange = 0.1f;

        private float mShakeEnd;
        private Vector3 mOffset = Vector3.zero;

        public void ShakeStart()
        {
            mShakeEnd = Time.time + ShakeTime;
        }

        void LateUpdate()
        {
            transform.position -= mOffset;
            mOffset = Time.time < mShakeEnd ? Random.insideUnitSphere * ShakeRange : Vector3.zero;
            transform.position += mOffset;
        }
    }
}
