/*
 * Gathers every Transform under this object, including its own, into a static array that other
 * scripts read as a waypoint path, and draws each one as gizmo spheres.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{
    static public Transform[] waypoints;
    public Color WaypointsColor = new Color(1, 0, 0, 1);
    public bool draw = true;

    void Awake()
    {
        waypoints = this.gameObject.GetComponentsInChildren<Transform>();

    }

    void OnDrawGizmos()
    {
        if (draw)
        {
            // The array is rebuilt here as well, so edits in the editor show up without entering
            // play mode.
            waypoints = this.gameObject.GetComponentsInChildren<Transform>();
            foreach (var waypoint in waypoints)
            {
                Gizmos.color = WaypointsColor;
                Gizmos.DrawSphere(waypoint.position, 1f);
                Gizmos.color = WaypointsColor;
                Gizmos.DrawWireSphere(waypoint.position, 6);
            }

        }

    }

}
