/*
 * Keeps a visible wheel aligned with its WheelCollider. A ray is cast down from the collider
 * centre as far as the suspension travel plus the radius. On a hit the wheel sits one radius above
 * the hit point; otherwise it hangs at full suspension extension. The spin angle adds rpm × 6
 * degrees per second, since one rpm is 360 degrees in 60 seconds, so 100 rpm turns the wheel 600
 * degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour {

	public WheelCollider CorrespondingCollider;
	private float RotationValue;
	
	// Update is called once per frame
	void Update () 
	{
		
		RaycastHit hit;
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
		if ( Physics.Raycast ( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit,CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			transform.position =  hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);//added radius to the hit point so that wheels does not go into ground
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		
		// Steering is applied about the wheel's vertical axis and spin about its local x axis,
		// both on top of the collider's orientation.
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue,CorrespondingCollider.steerAngle, 0);
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		WheelHit GroundHit;
		CorrespondingCollider.GetGroundHit(out GroundHit);
	}
	
}
