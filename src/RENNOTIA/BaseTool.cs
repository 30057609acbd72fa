using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Geometry helpers of the fight: ground and wall points found by rays, the area tests of the
    /// skills on the ground (XZ) plane, and the running ids given to new actors.
    /// </summary>
    public class BaseTool
    {
        /// <summary>Height above a point from which the ray down to the ground starts.</summary>
        private const float GROUND_RAY_HEIGHT = 100f;

        private int m_intQueueValue = 0;

        /// <summary>The next actor id: 1, 2, 3 ... for the run.</summary>
        public int GetIntQueueValue()
        {
            m_intQueueValue++;
            return m_intQueueValue;
        }

        /// <summary>
        /// The ground under (or over) the point: where a ray cast down from above it hits; Vector3.zero
        /// when nothing is hit (the callers' sign of no ground: they fall back to a spawn point).
        /// </summary>
        public Vector3 GetGroundPoint(Vector3 point)
        {
            RaycastHit hit;
            Ray ray = new Ray(point + Vector3.up * GROUND_RAY_HEIGHT, Vector3.down);
            if (Physics.Raycast(ray, out hit, GROUND_RAY_HEIGHT * 2))
            {
                return hit.point;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Where a move from start toward target first hits a wall; the target when nothing is in
        /// the way.
        /// </summary>
        public Vector3 GetWallHitPoint(Vector3 start, Vector3 target)
        {
            Vector3 dir = target - start;
            float dist = dir.magnitude;
            RaycastHit hit;
            if (dist > 0 && Physics.Raycast(new Ray(start, dir), out hit, dist))
            {
                return hit.point;
            }
            return target;
        }

        /// <summary>
        /// True when a target of radius dstRadius at point touches the circle of radius around
        /// center, measured on the ground plane.
        /// </summary>
        public bool IsPointInCircleXZ(Vector3 center, Vector3 point, float radius, float dstRadius)
        {
            return DistanceXZ(center, point) <= radius + dstRadius;
        }

        /// <summary>
        /// True when a target of radius dstRadius at point touches the fan of the given radius and
        /// full angle (degrees) that opens from src along the facing of eulerAngles.
        /// </summary>
        public bool PointInFunXZ(Vector3 src, Vector3 eulerAngles, float angle, float radius, Vector3 point, float dstRadius)
        {
            float dist = DistanceXZ(src, point);
            if (dist > radius + dstRadius)
            {
                return false;
            }
            if (dist <= 0.0001f)
            {
                return true;
            }
            Vector3 forward = Quaternion.Euler(0, eulerAngles.y, 0) * Vector3.forward;
            Vector3 toPoint = new Vector3(point.x - src.x, 0, point.z - src.z);
            return Vector3.Angle(new Vector3(forward.x, 0, forward.z), toPoint) <= angle * 0.5f;
        }

        /// <summary>
        /// True when point lies in the rectangle that starts at src and reaches length ahead along
        /// the facing of eulerAngles, width wide (half on each side).
        /// </summary>
        public bool IsPointInRectangleXZ(Vector3 src, Vector3 eulerAngles, float length, float width, Vector3 point)
        {
            Vector3 forward = Quaternion.Euler(0, eulerAngles.y, 0) * Vector3.forward;
            Vector3 right = Quaternion.Euler(0, eulerAngles.y, 0) * Vector3.right;
            Vector3 toPoint = new Vector3(point.x - src.x, 0, point.z - src.z);
            float ahead = toPoint.x * forward.x + toPoint.z * forward.z;
            float side = toPoint.x * right.x + toPoint.z * right.z;
            return ahead >= 0 && ahead <= length && Mathf.Abs(side) <= width * 0.5f;
        }

        public static void SetPosition(Transform trans, Vector3 position)
        {
            trans.position = position;
        }

        public static void SetLocalPosition(Transform trans, Vector3 position)
        {
            trans.localPosition = position;
        }

        private static float DistanceXZ(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dz = a.z - b.z;
            return Mathf.Sqrt(dx * dx + dz * dz);
        }
    }
}
