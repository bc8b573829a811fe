/*
 * Waypoints form a chain through their next reference, and during Awake the static start takes
 * whichever one has isStart set. CalculateTargetPosition returns this waypoint until the given
 * position is closer than 6 units, then returns the next one. For example, from 4 units away it
 * hands on to next, and from 10 units away it keeps returning itself. In the editor each waypoint
 * draws an icon, plus a green line to next when selected.
 */
using UnityEngine;


[System.Serializable]
public class WayPoint : MonoBehaviour {


    [System.NonSerializedAttribute]
    public static WayPoint start;
    public WayPoint next;
    public bool isStart;


    public virtual Vector3 CalculateTargetPosition(Vector3 position)
    {
         if ((Vector3.Distance(transform.position,position) < 6))
        return next.transform.position;
         else return transform.position;
    }

    public virtual Quaternion CalculateTargetRotation(Vector3 position)
    {
         return transform.rotation;
    }

    public virtual Quaternion CalculateNextRotation(Vector3 position)
    {
        return next.transform.rotation;
    }

    public virtual void Awake()
    {


        if (isStart)
        {

            // If several waypoints have isStart set, start ends up as the last one whose Awake
            // runs.
            start = this;
        }

    }

    public virtual void OnDrawGizmos()
    {

        
	Gizmos.DrawIcon(transform.position, "Waypoint.tif");

    }

    public virtual void OnDrawGizmosSelected()
    {

        if (next)
        {

            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, next.transform.position);

        }
    }

    public virtual Vector3 CalculatePosition(Vector3 position)
    {
        return (next.transform.position);
    }

    public virtual float CalPosition()
    {
        return transform.position.z;
    }

}
