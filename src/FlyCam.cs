/*
 * Flies this object along the shared waypoint list every frame. It turns smoothly toward the
 * current waypoint, moves along its own forward axis at a fixed speed, and moves on to the next
 * waypoint once close enough, wrapping back to the first.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
    public float rotateSpeed = 1;
    public float moveSpeed = 10;
    public float magnitudeMax = 10;
    private int currentWaypoint=0;

    void Update()
    {
        if (WaypointCam.waypoints.Length > 0)
        {
            // This is the waypoint's offset in this object's local space, and its length is the
            // distance used in the arrival test below.
            var targetDir = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,
                    WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z));

            Vector3 tempWay = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,  
                WaypointCam.waypoints[currentWaypoint].position.z);

            Quaternion targetRotation = Quaternion.LookRotation(tempWay - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);

            Vector3 forward = transform.TransformDirection(Vector3.forward);
            transform.position += forward * moveSpeed*Time.deltaTime;

            // magnitudeMax is the arrival radius: with the default 10, the target switches once
            // the waypoint is less than 10 units away.
            if (targetDir.magnitude < magnitudeMax)
            {
                currentWaypoint++;
                if (currentWaypoint >= WaypointCam.waypoints.Length)
                {
                    currentWaypoint = 0;
                }
            }
        }
    }
}
