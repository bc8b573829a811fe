/*
 * Drives a computer-controlled car with physics along a chain of waypoints that starts at
 * WayPoint.start. Each physics step, FixedUpdate asks the active waypoint for a target point and
 * UpdateWithTargetPosition turns the front wheels toward it. It pushes the body forward only if
 * OnCollisionStay reported a wheel contact since the previous step. OnTriggerEnter advances to the
 * next waypoint and re-arms the forward raycasts in Update, which flip steerToNext when they see
 * an object named "Body". When the car is slow, ResetCar turns it back toward the active waypoint
 * after a delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI_Script : MonoBehaviour {
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	public GameObject PlayerCar;
	public float wheelForce = 120.0f;
	bool hasWheelContact = false;
	float steerMaxAngle = 25.0f;
	
	WayPoint activeWayPoint;
	Transform TempPosition;

	bool gameFinished, gameOver;
	[System.NonSerialized]
	public static int carPosition;
	[System.NonSerialized]
	public static int position;
	bool collion = false;
	float _originalRotX;
	float _originalRotZ;
	bool steerToNext = false;
	
	bool reset = false;
	int path = 0;
	int route = 1;
	bool slow = false;
	[HideInInspector]
	public int layerMask = 256;
	int time = 0;
	float timeCount;
	[System.NonSerialized]
	public static float RaceFinishTime;
	// Use this for initialization
	public void  Start () {
		RaceFinishTime = 0;
		position = 0;
		activeWayPoint = WayPoint.start;
		
		
		// The inertia tensor scales with mass, for example (1000, 1000, 2000) for a mass of 1000,
		// so the body resists turning about its local z axis twice as much.
		rigidbody.centerOfMass = new Vector3(0,0,0);
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		rigidbody.inertiaTensor = new Vector3(1,1,2)*rigidbody.mass;
		// These are quaternion components, not angles in degrees.
		_originalRotX = transform.rotation.x;			
    	_originalRotZ = transform.rotation.z;	
	}
	
	 public void  UpdateWithTargetPosition (Vector3 target) {
		if (gameFinished==false){
		var localTarget  =  transform.InverseTransformPoint(target);
		// Example: a local target at (5, 0, 5) gives atan2(5, 5) = 45 degrees, which is clamped to
		// 25. A target straight behind gives about ±180, so the wheels go to full lock.
		float targetAngle = Mathf.Atan2(localTarget.x, localTarget.z);
		  targetAngle *= Mathf.Rad2Deg;
		  targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
	 	
		frontLeftWheel.localEulerAngles = new Vector3(0,targetAngle,0);
		frontRightWheel.localEulerAngles = new Vector3(0,targetAngle,0);
		
		// Drag is cleared on every call, so the braking drag of 4 holds only on steps where the
		// sharp-turn test passes again.
		rigidbody.drag = 0.0f;
		if(hasWheelContact){
			rigidbody.AddRelativeForce( 0,0,wheelForce);
			// The angle is already clamped to 25, so braking applies between 18 and 25 degrees
			// above speed 10, for example at 20 degrees and speed 12.
			if(Mathf.Abs (targetAngle) > 18 && rigidbody.velocity.magnitude > 10)
					rigidbody.drag = 4.0f;
		}
		Debug.DrawLine(transform.position, target);
		// OnCollisionStay sets the flag again during the next physics step, so force needs a fresh
		// ground contact each step.
		hasWheelContact = false;
		}
	}
		 public void  FixedUpdate () {
		// time stays 0 in this class, so at Time.time 61.5 this gives 60.5.
		timeCount = (Time.time-time)-1;
		Vector3 target;
		// While steerToNext is set the car steers past the active waypoint toward the next one.
		if(!steerToNext){
				target = activeWayPoint.CalculateTargetPosition(transform.position);
				route = 1;
			}
		else target = activeWayPoint.CalculatePosition(transform.position);

	 	
		UpdateWithTargetPosition(target);
	}
	
	  public void OnTriggerEnter (Collider triggerWaypoint) {
		// Only the active waypoint's trigger counts, so waypoints must be reached in order.
		// Setting reset enables ResetCar, and clearing path lets the raycasts toggle steerToNext
		// again.
		if(activeWayPoint.collider == triggerWaypoint && gameFinished==false){
				reset = true;
				activeWayPoint = activeWayPoint.next;
				path = 0;
		}
	}
	
	
	  public void Update  (){
		// This vector only gives the ray's direction; the length of 40 passed to Raycast limits
		// the distance.
		Vector3 forwardVector = transform.forward * 40;
	
		RaycastHit hit;

		
		if (Physics.Raycast (new Vector3(frontLeftWheel.transform.position.x, frontLeftWheel.transform.position.y+0.6f, frontLeftWheel.transform.position.z), forwardVector, out hit, 40, layerMask)){
			// path limits the steerToNext toggle to once per waypoint; both rays hitting the same
			// "Body" in one frame toggle only once because the first sets path.
			if(hit.collider.gameObject.name == "Body" && path==0){
				if(steerToNext)
					steerToNext = false;
				else
					steerToNext = true;
				path = 1;
			}
		}
				
		if (Physics.Raycast (new Vector3(frontRightWheel.transform.position.x, frontRightWheel.transform.position.y+0.6f, frontRightWheel.transform.position.z), forwardVector, out hit, 40, layerMask)){
			if(hit.collider.gameObject.name == "Body" && path==0){
				if(steerToNext)
					steerToNext = false;
				else
					steerToNext = true;
				path = 1;
			}
		}
				
		
		// Each frame below speed 4 starts another ResetCar coroutine, and each one waits its own 3
		// seconds.
		if(rigidbody.velocity.magnitude < 4 )
			StartCoroutine(ResetCar());				
	}


	  public void OnCollisionStay (Collision collision) {
		// Keep track of wheel contacts to be able to apply force when on groud
		foreach (ContactPoint contact in collision.contacts) {
			if(contact.thisCollider.transform == frontLeftWheel)
				hasWheelContact = true;
			if(contact.thisCollider.transform == frontRightWheel)
				hasWheelContact = true;
			if(contact.thisCollider.transform == backLeftWheel)
				hasWheelContact = true;
			if(contact.thisCollider.transform == backRightWheel)
				hasWheelContact = true;
		}
	}
	 public void OnCollisionEnter (Collision collision) {
		// A hit from a collider named FL_Collider throws the player car sideways. At equal or
		// greater x it gets x velocity 8, otherwise -10. Its vertical velocity is zeroed and its z
		// velocity gains 5.
		if(collision.collider.name == "FL_Collider" ){
			if(PlayerCar.rigidbody.position.x >= rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(  8,0, PlayerCar.rigidbody.velocity.z  + 5);
			if(PlayerCar.rigidbody.position.x < rigidbody.position.x)
				PlayerCar.rigidbody.velocity = new Vector3(-10,0, PlayerCar.rigidbody.velocity.z  + 5);
		}
	}
		
	 public IEnumerator ResetCar() {
		// reset is never cleared here, so after the first waypoint trigger every reset rotates the
		// car.
		if(reset){
		// Near the waypoint it turns with CalculateNextRotation, farther away with
		// CalculateTargetRotation.
		if(Vector3.Distance(transform.position, activeWayPoint.transform.position) < 10){

			// The distance is measured before the wait, but the rotation uses the car's position
			// after it.
			yield return new WaitForSeconds(3);
			if(route==1)
				rigidbody.MoveRotation(activeWayPoint.CalculateNextRotation(transform.position));
		}else{
			yield return new WaitForSeconds(3);		
			if(route==1)
				rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
		}
	  }
	}
	
	  public void FinishTime(){
		RaceFinishTime = timeCount;
		
	}
	
	 public void stopCar(){	
    	rigidbody.velocity = Vector3.zero;
   		gameObject.rigidbody.useGravity=false;
	}
	 
	  public void getPlayerCar(GameObject playerSelectedCar){
    	PlayerCar = playerSelectedCar;
   
	}
}
