using UnityEngine;

public class ScreenScroll : MonoBehaviour {
	// In pixels from the bottom of the screen, as the pointer is.
	public Rect touchRect;
	public float horizInput;
	public bool touchDown;
	
	float lastX;
	
	void Update(){
		Vector3 p = Input.mousePosition;
		if(Input.GetMouseButton(0) && touchRect.Contains(p)){
			horizInput = touchDown ? p.x - lastX : 0;
			touchDown = true;
			lastX = p.x;
		} else {
			horizInput = 0;
			touchDown = false;
		}
	}
}
