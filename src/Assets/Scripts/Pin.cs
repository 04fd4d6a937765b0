using UnityEngine;

public class Pin : MonoBehaviour {
	Vector3 spot;
	
	void Awake(){
		spot = transform.position;
	}
	
	public bool IsDown(){
		return (transform.position - spot).magnitude > 0.05f;
	}
	
	public void Stand(bool standing){
		transform.position = spot;
		rigidbody.velocity = Vector3.zero;
		gameObject.active = standing;
	}
}
