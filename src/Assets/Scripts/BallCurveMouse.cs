/*
 * While the ball moves along +x short of spinEndX, dragging the held mouse sideways shifts its z
 * velocity by curvePerPixel per pixel. On reaching spinEndX it broadcasts BallSpinOver once, until
 * ResetGame clears spinOver.
 */
using UnityEngine;

public class BallCurveMouse : MonoBehaviour {
	public static BallCurveMouse instance;
	
	public bool touchDown;
	public float spinEndX = 17.9f;
	public float curvePerPixel = 0.004f;
	
	float lastX;
	bool spinOver;
	
	void Awake(){
		instance = this;
	}
	
	void Update(){
		if(spinOver || rigidbody.velocity.x <= 0){
			return;
		}
		if(Input.GetMouseButtonDown(0)){
			touchDown = true;
			lastX = Input.mousePosition.x;
		}
		if(touchDown && Input.GetMouseButton(0)){
			Vector3 velocity = rigidbody.velocity;
			velocity.z -= (Input.mousePosition.x - lastX) * curvePerPixel;
			rigidbody.velocity = velocity;
			lastX = Input.mousePosition.x;
		} else {
			touchDown = false;
		}
		if(transform.position.x >= spinEndX){
			spinOver = true;
			touchDown = false;
			RootGameObject.instance.gameObject.BroadcastMessage("BallSpinOver");
		}
	}
	
	public void ResetGame(bool newFrame){
		spinOver = false;
		touchDown = false;
	}
}
