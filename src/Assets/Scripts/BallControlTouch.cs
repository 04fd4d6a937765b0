/*
 * Touch version of ball dragging that reads only the first touch: a touch beginning on the ball
 * (layer 8 raycast) picks it up, later phases record positions, moves drag the ball, and an ended
 * or cancelled touch releases it.
 */
using UnityEngine;

public class BallControlTouch : BallControlBase {
	RaycastHit hit;
	Ray ray;
	Touch touch;
	
	void Update(){
		if(Input.touchCount > 0){
			touch = Input.GetTouch(0);
			// A Began frame records no position, so tracking starts from the touch's next phase.
			if(touch.phase == TouchPhase.Began){
				if(!touchDown){
					ray = Camera.main.ScreenPointToRay(touch.position);
					if(Physics.Raycast(ray, out hit, 100, 1 << 8)){
						if(hit.transform.gameObject == Ball.instance.gameObject) {
							touchDown = true;
							Ball.instance.PickUpBall(true);
							LaneController.instance.PickUpBall(true);
						}
					}
				}
			} else {
				if(touchDown){
					PushNewPosition(touch.position);
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
						Ball.instance.PickUpBall(false);
						LaneController.instance.PickUpBall(false);
						touchDown = false;
					}
					if(touch.phase == TouchPhase.Moved){
						Ball.instance.UpdateBallPosition(touch.position);
					}
				}
			}
		}
	}
}
