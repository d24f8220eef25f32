/*
 * Drives an AI bus along z with fixed wheel torque and, once it has covered 50 units from its
 * start point, steers it sideways toward or away from the road collider's x position, according to
 * its assigned lane. Each frame Update sets drag and torque and picks a lane-change coroutine by
 * carPosition. It then applies inputSteer to the front wheels, sleeps or deactivates the bus by
 * its z distance to the player's bike, and matches speed with obstacles found by a forward
 * raycast. Each Navigate coroutine makes a single steering decision and ends, so Update relaunches
 * one every frame until turned is set. setSpeed and setPosition share the turned and turning flags
 * with Update, and setPosition resets them for a bus being placed again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BusAI_Script : MonoBehaviour {
	
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	private float inputSteer;
	/// <summary>
	/// Update restores both wheels to this torque every frame before any coroutine halves it, so a
	/// steering frame drives at 20.
	/// </summary>
	private float inputTorque = 40.0f;
	/// <summary>
	/// turned ends the lane change until setPosition clears it, and turning suppresses the obstacle
	/// raycast while a Navigate coroutine is steering.
	/// </summary>
	private bool turned = false;
	private bool turning = false;
	/// <summary>
	/// This is the z where the bus was placed; distanceCovered is measured from it, and the lane
	/// change begins at 50.
	/// </summary>
	private float startPoint;
	private float distanceCovered;
	private bool activated;
	private CarPosition carPosition = CarPosition.Normal;
	private RaycastHit hit;
	private GameObject bike;
	private GameObject bridge;
	private int RaycastHitDistance = 100;
	/// <summary>
	/// This is the x of the road collider, which every Navigate coroutine measures lateral distance
	/// against.
	/// </summary>
	private float bridgePos;
	BoxCollider collider;
	private float bridgeWidth;

	public void Start() {
		// To solve the roll over problem.
		float offset = -1.5f;
		Vector3 centerOfMassTemp = GetComponent<Rigidbody>().centerOfMass;
		// Lowering the local centre of mass to y = -1.5 makes the body harder to tip.
		centerOfMassTemp.y = offset;
		GetComponent<Rigidbody>().centerOfMass = centerOfMassTemp;

		startPoint = transform.position.z;
		bike = GameObject.Find(GameControl.PlayerBike);
		bridge = GameObject.Find(GameControl.ActiveTrack);
		// Start needs objects named by GameControl.PlayerBike and GameControl.ActiveTrack, the
		// latter with a Colliders/RoadCollider child; if Find returns null here, the member access
		// throws.
		bridgePos = bridge.transform.Find("Colliders").transform.Find("RoadCollider").transform.position.x;
		BoxCollider roadCollider = bridge.transform.Find("Colliders").transform.Find("RoadCollider").GetComponent<Collider>() as BoxCollider;
		bridgeWidth = roadCollider.size.x;
	}
	
	public void Update() {
		if(!AI_Enhanced.stopAIBus) {
			// Drag grows with speed: at 25 units/s it is 0.1.
			GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 250;
			
			// Reset the z component of the rotation.
			Vector3 rotationTemp = transform.eulerAngles;
			// Zeroing the Euler z angle every frame keeps the bus from rolling sideways.
			transform.rotation = Quaternion.Euler(rotationTemp.x, rotationTemp.y, 0);
			
			// Always set bus at max speed.
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;
			
			distanceCovered = transform.position.z - startPoint;
			
			// StartCoroutine by name runs the coroutine at once, up to its yield, in the same
			// frame; each Navigate method decides once and returns, so a new one starts every
			// frame while turned is false. CenterRight starts nothing and stays in its lane.
			if(!turned && distanceCovered >= 50) {
				switch (carPosition) {
				case CarPosition.Right:
					turning = true;
					StartCoroutine("NavigateRightToMiddle");
					break;
				case CarPosition.Left:
					turning = true;
					StartCoroutine("NavigateLeftToMiddle");
					break;
				case CarPosition.CenterLeft:
					turning = true;
					StartCoroutine("NavigateMiddleToLeft");
					break;
				case CarPosition.CenterRight:
					break;
				case CarPosition.Normal:
					int zeroAngle1 = 0;
					Quaternion rotationvalue1 = transform.rotation;
					rotationvalue1.y = zeroAngle1;
					transform.rotation = rotationvalue1;
					
					FrontLeftWheel.steerAngle = 0;
					FrontRightWheel.steerAngle = 0;
					break;
				}
			}
			else {
				// Locked to 0 degrees Y when driving straight
				// Even if AI makes changes, get back to straight.
				int zeroAngle = 0;
				Quaternion rotationvalue = transform.rotation;
				rotationvalue.y = zeroAngle;
				transform.rotation = rotationvalue;
				
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
			}
			
			// Normal AI Steering.
			FrontLeftWheel.steerAngle = 10*inputSteer;
			FrontRightWheel.steerAngle = 10*inputSteer;
			
			
			// Deactivate once the bus is far enough behind the player's bike.
			if(bike.transform.position.z - transform.position.z >= GameControl.destroyAfterDistance)
				gameObject.SetActive(false);
			
			// Not being in view distance of player,
			// Make it sleep.
			if(!activated) {
                // Until the bus first comes within viewDistance of the bike on z, its rigidbody is
                // put to sleep each frame; activated then stays true until setPosition resets it.
                if (Mathf.Abs(transform.position.z - bike.transform.position.z) >= GameControl.viewDistance) {
                    GetComponent<Rigidbody>().Sleep();
                }
                else {
                    activated = true;
                }
			}
			
			// Raycast for collision prediction:
			// When an obstacle is ahead, slow down or match its velocity.
			if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, RaycastHitDistance) && !turning) {
				if(hit.collider.gameObject.name == "Collider1" || hit.collider.gameObject.name == "Collider2") {
					// An obstacle more than 50 units ahead halves the bus velocity on every frame
					// it is hit; a nearer one makes the bus take the obstacle's own velocity, so
					// it follows without closing in.
					if(hit.transform.position.z - transform.position.z > 50)
						GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity * 0.5f;
					else if (hit.transform.position.z - transform.position.z <= 50) {
						FrontLeftWheel.brakeTorque = 0;
						FrontRightWheel.brakeTorque = 0;
						// This reads hit.rigidbody, so the obstacle collider needs an attached
						// Rigidbody.
						GetComponent<Rigidbody>().velocity = hit.rigidbody.velocity;
					}
				}
			}
		}
		else {
			// While AI_Enhanced.stopAIBus is set, the bus is held still each frame, while the
			// wheel torque from earlier frames stays as it was.
			GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		}
	}
	
	// Contact with the body collider locks vertical movement and rotation around X.
	public void OnCollisionEnter(Collision collision) {
		foreach(var contact in collision.contacts) {
			if(contact.otherCollider.name.Equals("BodyCollider")) {
				// The assignment replaces any constraints set before, rather than adding to them.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX;
			}
		}
	}
	
	/// <summary>
	/// Stores the lane the bus will act on, clears its rotation and reactivates an inactive bus;
	/// clearing activated makes the sleep check in Update apply again.
	/// </summary>
	public void setPosition(CarPosition position) {
		carPosition = position;
		transform.rotation = Quaternion.identity;
		
		if(gameObject.activeSelf == false)
			gameObject.SetActive(true);
		activated = false;
		// A pooled bus starts its lane change afresh from where it is placed.
		turned = false;
		turning = false;
		startPoint = transform.position.z;
	}

	//Car is at the left center of the road.
	public IEnumerator NavigateLeftToMiddle() {
	
		// Lateral distance becomes a truncated percentage of 25 units: 3 units gives 12, and 11
		// units gives 44.
		float carPos = transform.position.x;
		
		float distance = bridgePos - carPos;

		int disInPer = (int)Mathf.Abs(distance*100/25);
		
		if(carPos != bridgePos) {
		
			// The coroutine acts only while the bus is yawed and still has lower x than bridgePos;
			// eulerAngles.y lies in 0 to 360, so a slight left yaw reads just below 360.
			if(transform.eulerAngles.y != 0 && distance > 0) {
			
			    // Bands by distance: 16 to 44 is 4 to about 11.25 units, 9 to 15 is 2.25 to 4
			    // units, and 3 to 8 is 0.75 to 2.25 units, where the steering reverses to
			    // straighten.
			    if(disInPer > 15 && disInPer <= 44) {
			    	setSpeed(true);
			    	// Not reached to middle
			    	// car rotation to right
			    	
			    	// more than 5
			    	if(transform.eulerAngles.y < 5) {
			    		inputSteer = 0.5f;
			    	}
			    	else {
				    	if(transform.eulerAngles.y > 5 && transform.eulerAngles.y < 40) {
				    		// check if opposite
				    		inputSteer = 0.2f;
				    	}
				    	else if(transform.eulerAngles.y > 355 && transform.eulerAngles.y < 360) {
				    		inputSteer = 0.2f;
				    	}
				    	else if(transform.eulerAngles.y > 330 && transform.eulerAngles.y < 355) {
				    		// Finetune
				    		inputSteer = 0.6f;
				    	}
			    	}
			    }
			    else if(disInPer > 8 && disInPer <= 15) {
			    	setSpeed(true);
			    	if(transform.eulerAngles.y < 5) {
			    		inputSteer = 0.5f;
			    	}
			    	else {
				    	if(transform.eulerAngles.y > 5 && transform.eulerAngles.y < 7) {
				    		// check if opposite
				    		inputSteer = 0.2f;
				    	}
				    	else if(transform.eulerAngles.y > 355 && transform.eulerAngles.y < 360) {
				    		inputSteer = 0.2f;
				    	}
				    	else if(transform.eulerAngles.y > 330 && transform.eulerAngles.y < 355) {
				    		// Finetune
				    		inputSteer = 0.6f;
				    	}
			    	}
			    }
			    else if(disInPer <= 8 && disInPer > 2) {
			    	setSpeed(true);
			    	if(transform.eulerAngles.y > 8) {
			    		inputSteer = -0.8f;
			    	}
			    	else {
			    		if(transform.eulerAngles.y > 5 && transform.eulerAngles.y <= 8) {
				    		inputSteer = -0.4f;
				    	}
				    	else if(transform.eulerAngles.y > 355 && transform.eulerAngles.y < 360) {
				    		inputSteer = 0.3f;
				    	}
				    	else if(transform.eulerAngles.y > 330 && transform.eulerAngles.y < 355) {
				    		// Finetune
				    		inputSteer = 0.6f;
				    	}
			    	}
			    }
			    else if(disInPer < 2) {
			    	// Below 2 per cent, under 0.5 units, the lane change is done: turned stops
			    	// further coroutines, setSpeed(false) restores drive and clears turning, and
			    	// the y component of the quaternion is zeroed.
			    	turned = true;
			    	setSpeed(false);
			    	inputSteer = 0;
			    	
			    		int zeroAngle = 0;
						Quaternion rotationvalue = transform.rotation;
						rotationvalue.y = zeroAngle;
						transform.rotation = rotationvalue;
			    }
			}
		}

		yield return null;
	}
	
	//Car is at the right center of the road.
	public IEnumerator NavigateMiddleToLeft() {
		float carPos = transform.position.x;
		
		float distance = bridgePos - carPos;

		int disInPer = (int)Mathf.Abs(distance*100/25);
		
		if(carPos != bridgePos) {
		
			if(transform.eulerAngles.y != 0 && distance >= 0) {
			
			    // The coroutine steers at -0.5 until the bus is more than 20 per cent, 5 units,
			    // away, then steers at 0.8 to straighten.
			    if(disInPer >= 0 && disInPer <= 20) {
			    	setSpeed(true);
			    	inputSteer = -0.5f;
			    }
			    else if(disInPer > 20 && disInPer <= 25) {
			    	setSpeed(true);
			    	inputSteer = 0.8f;
			    }
			    else if(disInPer >= 25 && disInPer <= 33) {
			    	setSpeed(true);
			    	inputSteer = 0.8f;
			    }
			    else if(disInPer > 33) {
			    	// The lane change finishes once disInPer reaches 34, which needs at least 8.5
			    	// units of distance.
			    	turned = true;
			    	setSpeed(false);
			    	inputSteer = 0;
			    	
			    	int zeroAngle = 0;
					Quaternion rotationvalue = transform.rotation;
					rotationvalue.y = zeroAngle;
					transform.rotation = rotationvalue;
			    }
			}
		}
		yield return null;
	}
	
	public IEnumerator NavigateRightToMiddle() {
		float carPos = transform.position.x;
		
		// The distance is taken as an absolute value, so the side of bridgePos the bus is on does
		// not change which band applies.
		float distance = Mathf.Abs(bridgePos - carPos);

		int disInPer = (int)Mathf.Abs(distance*100/25);
		if(carPos != bridgePos) {
		
			if(transform.eulerAngles.y != 0 && distance > 0) {
			
			    if(disInPer > 15 && disInPer <= 44) {
			    	setSpeed(true);
			    	// Not reached to middle
			    	// car rotation to left
			    	if(transform.eulerAngles.y > 355 || transform.eulerAngles.y >= 0) {
			    		inputSteer = -0.5f;
			    	}
			    	else if(transform.eulerAngles.y < 355 && transform.eulerAngles.y > 350) {
			    		inputSteer = -0.2f;
			    	}
			    }
			    else if(disInPer > 12 && disInPer <= 15) {
			    	setSpeed(true);
			    	if(transform.eulerAngles.y > 355) {
			    		inputSteer = 0.8f;
			    	}
			    	else {
				    	if(transform.eulerAngles.y < 355 && transform.eulerAngles.y > 345) {
				    		// check if opposite
				    		inputSteer = 0.6f;
				    	}
				    	else if(transform.eulerAngles.y < 5 && transform.eulerAngles.y > 0) {
				    		// check if opposite
				    		inputSteer = -0.2f;
				    	}
				    	else if(transform.eulerAngles.y > 5 && transform.eulerAngles.y < 30) {
				    		inputSteer = -0.6f;
				    	}
			    	}
			    }
			    else if(disInPer > 2 && disInPer <= 12) {
			    	setSpeed(true);
			    	if(transform.eulerAngles.y < 350) {
			    		inputSteer = 0.8f;
			    	}
			    	else {
			    		if(transform.eulerAngles.y < 355 && transform.eulerAngles.y >= 350) {
				    		inputSteer = 0.6f;
				    	}
				    	else if(transform.eulerAngles.y > 0 && transform.eulerAngles.y < 5) {
				    		inputSteer = -0.3f;
				    	}
				    	else if(transform.eulerAngles.y > 5 && transform.eulerAngles.y < 30) {
				    		inputSteer = -0.6f;
				    	}
			    	}
			    }
			    else if(disInPer < 2) {
			    	turned = true;
			    	setSpeed(false);
			    	inputSteer = 0;
			    	int zeroAngle = 0;
					Quaternion rotationvalue = transform.rotation;
					rotationvalue.y = zeroAngle;
					transform.rotation = rotationvalue;
			    }
			}
		}
		yield return null;
	}
	
	// Brakes and halves the torque while steering, restores normal drive otherwise.
	public void setSpeed(bool steering) {
		if(steering) {
			FrontLeftWheel.brakeTorque = 20;
			FrontRightWheel.brakeTorque = 20;
			// This halves whatever torque the wheels hold; Update resets it to inputTorque first
			// in each frame, so one call per frame gives 20.
			FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.5f;
			FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.5f;
		}
		else {
			// Clearing turning here, or in setPosition, re-enables the obstacle raycast in Update.
			turning = false;
			FrontLeftWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque = 0;
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;
		}
	}
	
}
