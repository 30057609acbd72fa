using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Effects of the fight camera: ShakeStart shakes it about where it stands for a moment (a
    /// big kill), on top of whatever moves it.
    /// </summary>
    public class CameraEffect : MonoBehaviour
    {
        public float m_shakeTime = 0.3f;
        public float m_shakeRange = 0.2f;

        private float m_fShakeLeft;
        private Vector3 m_vOffset;

        public void ShakeStart()
        {
            m_fShakeLeft = m_shakeTime;
        }

        void LateUpdate()
        {
            transform.position -= m_vOffset;
            m_vOffset = Vector3.zero;
            if (m_fShakeLeft <= 0)
            {
                return;
            }
            m_fShakeLeft -= Time.unscaledDeltaTime;
            m_vOffset = Random.insideUnitSphere * m_shakeRange;
            transform.position += m_vOffset;
        }
    }
}
