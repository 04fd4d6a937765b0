/*
 * Camera follow for the rolling ball: SetTarget measures the camera's distance from the ball's
 * start, and each LateUpdate smooth-damps only the camera's x toward the target's x while y and z
 * stay at the camera's start values; ResetGame drops the target and snaps the camera back.
 */
using UnityEngine;

public class BallFollowCamera : MonoBehaviour {
	public static BallFollowCamera instance;
	
	public Transform target;
	public float targetDistance;  
	
	Transform thisTransform;
	Vector3 startPos;
	Vector3 tmpVector;
	
	public float smoothLag = 0.2f;
	public float maxSpeed = 20.0f;
	Vector3 smoothVelocity = Vector3.zero;
	
	Vector3 currentPos;
	Vector3 offset;
	Vector3 newTargetPos;
	Vector3 newPosition;

	void Awake(){
		if(!instance){
			instance = this;
		}
	}
	
	void Start () {
		thisTransform = transform;
		startPos = thisTransform.position;
		
		if(target){
			SetTarget(target);
		}
	}
	
	void Apply() {
		tmpVector.x = target.position.x;
		tmpVector.y = startPos.y;
		tmpVector.z = startPos.z;
		ApplyPositionDamping(tmpVector);
	}
	
	void LateUpdate() {
		if(target){
			Apply();
		}
	}
	
	void ApplyPositionDamping (Vector3 targetCenter) {
		currentPos = thisTransform.position;
		
		offset = currentPos - targetCenter;
		// Point at targetDistance from the target along the current offset; only its x is used
		// below.
		newTargetPos = offset.normalized* targetDistance + targetCenter;		
		
		newPosition.x = Mathf.SmoothDamp(currentPos.x, newTargetPos.x, ref smoothVelocity.x, smoothLag, maxSpeed);
		newPosition.z = targetCenter.z;
		newPosition.y = targetCenter.y;
		
		thisTransform.position = newPosition;
	}
	
	public void SetTarget(Transform newTarget){
		target = newTarget;
		
		if(target){
			Vector3 pos = thisTransform.position;
			// Measured from the ball's start position rather than its current one, so the gap is
			// fixed at the moment the target is set.
			pos = pos - Ball.instance.startPos;
			targetDistance = pos.magnitude;
		}
	}
	
	public void ResetGame(bool newFrame){
		target = null;
		thisTransform.position = startPos;
	}
}
