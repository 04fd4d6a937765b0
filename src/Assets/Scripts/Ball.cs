using UnityEngine;
using System.Collections.Generic;

public class Ball : MonoBehaviour {
	public static Ball instance;
	
	public Vector3 startPos;
	public float laneHalfWidth = 0.42f;
	public float flickTime = 0.25f;
	public float minFlickSpeed = 200.0f;
	public float pixelsToSpeed = 0.011f;
	public float maxSpeed = 12.0f;
	
	bool held;
	bool rolled;
	
	void Awake(){
		instance = this;
		startPos = transform.position;
	}
	
	public void PickUpBall(bool pickUp){
		// Once rolled, the ball can't be picked up again until ResetGame clears the flag.
		if(pickUp && !rolled){
			held = true;
			RootGameObject.instance.gameObject.BroadcastMessage("BallPickedUp");
		} else if(!pickUp && held){
			held = false;
			Vector3 flick = Flick();
			// Only an upward flick faster than minFlickSpeed rolls the ball; any other release
			// returns it to startPos.
			if(flick.y > minFlickSpeed){
				rolled = true;
				// Screen y drives world x and screen x drives -z. For example, a (100, 400) px/s
				// flick times 0.011 gives (4.4, 0, -1.1), under the cap.
				Vector3 velocity = new Vector3(flick.y, 0, -flick.x) * pixelsToSpeed;
				rigidbody.velocity = velocity.magnitude > maxSpeed ? velocity.normalized * maxSpeed : velocity;
				BallFollowCamera.instance.SetTarget(transform);
				RootGameObject.instance.gameObject.BroadcastMessage("BallRolled");
			} else {
				transform.position = startPos;
				RootGameObject.instance.gameObject.BroadcastMessage("BallPutDown");
			}
		}
	}
	
	// The pointer's speed in pixels per second over its last moments.
	Vector3 Flick(){
		List<Vector3> positions = ((BallControlBase)GetComponent(typeof(BallControlBase))).lastPositions;
		if(positions.Count < 2){
			return Vector3.zero;
		}
		Vector3 last = positions[positions.Count - 1];
		// z is each sample's time. The last sample always matches, so Find always returns a
		// sample; if it is the last one, dt is 0 and the result is zero.
		Vector3 first = positions.Find(p => p.z >= last.z - flickTime);
		float dt = last.z - first.z;
		return dt > 0 ? (last - first) / dt : Vector3.zero;
	}
	
	public void UpdateBallPosition(Vector3 screenPosition){
		if(!held){
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		if(ray.direction.y < 0){
			// This is where the ray meets the plane y = startPos.y. A ray that doesn't point down
			// never reaches that plane, so the ball stays put.
			float t = (startPos.y - ray.origin.y) / ray.direction.y;
			Vector3 pos = startPos;
			pos.z = Mathf.Clamp(ray.origin.z + ray.direction.z * t, -laneHalfWidth, laneHalfWidth);
			transform.position = pos;
		}
	}
	
	public void HideBall(){
		rigidbody.velocity = Vector3.zero;
		GetComponent<Renderer>().enabled = false;
	}
	
	public void ResetGame(bool newFrame){
		held = false;
		rolled = false;
		transform.position = startPos;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		GetComponent<Renderer>().enabled = true;
	}
}
