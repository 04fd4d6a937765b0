/*
 * A pin remembers where it stood when woken and counts as down once more than 0.05 off that spot.
 * Stand puts it back still, shown or hidden.
 */
using UnityEngine;

public class Pin : MonoBehaviour {
	Vector3 spot;
	Quaternion spotRotation;
	
	void Awake(){
		spot = transform.position;
		spotRotation = transform.rotation;
	}
	
	public bool IsDown(){
		return (transform.position - spot).magnitude > 0.05f;
	}
	
	public void Stand(bool standing){
		transform.position = spot;
		transform.rotation = spotRotation;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		gameObject.active = standing;
	}
}
