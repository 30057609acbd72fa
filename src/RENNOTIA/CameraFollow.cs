using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The fight camera: it keeps behind and above its target at m_distance, following it each
    /// frame. It can jump to a new target, glide to it over a time or at a speed, and keep
    /// moving while the game is paused (IgnoreTimeScale).
    /// </summary>
    public class CameraFollow : MonoBehaviour
    {
        public Transform target;
        public float m_distance = 10f;
        public float m_height = 8f;
        public bool IgnoreTimeScale;

        private float m_fMoveSpeed;
        private float m_fMoveTime;

        public void SetDistance(float distance)
        {
            m_distance = distance;
        }

        public void jumpToTarget(Transform newTarget)
        {
            target = newTarget;
            m_fMoveSpeed = 0f;
            m_fMoveTime = 0f;
            if (target != null)
            {
                transform.position = WantedPosition();
                transform.LookAt(target);
            }
        }

        /// <summary>Glides to the new target, there after time seconds.</summary>
        public void moveToTarget(Transform newTarget, float time)
        {
            target = newTarget;
            m_fMoveTime = Mathf.Max(0.0001f, time);
            m_fMoveSpeed = 0f;
        }

        public void moveToTargetBySpeed(Transform newTarget, float speed)
        {
            target = newTarget;
            m_fMoveSpeed = speed;
            m_fMoveTime = 0f;
        }

        private Vector3 WantedPosition()
        {
            return target.position - Vector3.forward * m_distance + Vector3.up * m_height;
        }

        void LateUpdate()
        {
            if (target == null)
            {
                return;
            }
            float dt = IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            Vector3 wanted = WantedPosition();
            if (m_fMoveTime > 0)
            {
                float t = Mathf.Clamp01(dt / m_fMoveTime);
                transform.position = Vector3.Lerp(transform.position, wanted, t);
                m_fMoveTime = Mathf.Max(0f, m_fMoveTime - dt);
            }
            else if (m_fMoveSpeed > 0)
            {
                transform.position = Vector3.MoveTowards(transform.position, wanted, m_fMoveSpeed * dt);
                if (transform.position == wanted)
                {
                    m_fMoveSpeed = 0f;
                }
            }
            else
            {
                transform.position = wanted;
            }
            transform.LookAt(target);
        }
    }

    /// <summary>The camera's turn round a boss as it comes on (BossCameraTrigger).</summary>
    public class CameraBossProcedure
    {
        /// <summary>The fight camera turns to the boss of the map; it goes back to the main hero when the boss's entry is over.</summary>
        public static void ChangeToCameraCircleProcedure()
        {
            Camera camera = Camera.main;
            CameraFollow follow = camera != null ? camera.GetComponent<CameraFollow>() : null;
            ActorBase boss = CoreEntry.gGameMgr != null ? CoreEntry.gGameMgr.GetBossActorBase() : null;
            if (follow == null || boss == null)
            {
                return;
            }
            follow.moveToTarget(boss.transform, 1f);
        }
    }
}
