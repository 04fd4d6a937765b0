/*
 * When the ball is released moving along +x, one coroutine waits until the ball and every active
 * pin have slowed to stillSpeed, or maxRollTime passes. It then counts active pins moved off their
 * spot and hands the count to ScoreManagerClassic.AddThrow.
 */
using UnityEngine;
using System.Collections;

public class LaneController : MonoBehaviour {
	public static LaneController instance;
	
	public float maxRollTime = 10.0f;
	public float stillSpeed = 0.05f;
	
	Component[] pins;
	bool watching;
	
	void Awake(){
		instance = this;
		pins = GetComponentsInChildren(typeof(Pin));
	}
	
	public void PickUpBall(bool pickUp){
		if(!pickUp && !watching && Ball.instance.rigidbody.velocity.x > 0){
			StartCoroutine(WatchRoll());
		}
	}
	
	IEnumerator WatchRoll(){
		watching = true;
		float timer = 0.0f;
		while(timer < maxRollTime && (Ball.instance.rigidbody.velocity.magnitude > stillSpeed || !PinsSettled())){
			yield return 0;
			timer += Time.deltaTime;
		}
		int knocked = 0;
		foreach(Pin pin in pins){
			if(pin.gameObject.active && pin.IsDown()){
				knocked++;
			}
		}
		ScoreManagerClassic.instance.AddThrow(knocked);
	}
	
	bool PinsSettled(){
		foreach(Pin pin in pins){
			if(pin.gameObject.active && pin.rigidbody.velocity.magnitude > stillSpeed){
				return false;
			}
		}
		return true;
	}
	
	public void ResetGame(bool newFrame){
		watching = false;
		foreach(Pin pin in pins){
			// On a new rack all pins stand. Otherwise only pins still up stay active, and knocked
			// pins stay hidden until the next rack.
			pin.Stand(newFrame || (pin.gameObject.active && !pin.IsDown()));
		}
	}
}
