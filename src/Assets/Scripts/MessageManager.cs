/*
 * Shows one of three message objects, for a strike, spare or bagger, at MenuGUI's messageBottom.
 * Update hides all three showTime seconds later, and a new message hides the previous one first.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour {
	public static MessageManager instance;
	
	public GameObject strikeMessage;
	public GameObject spareMessage;
	public GameObject baggerMessage;
	public float showTime = 1.5f;
	
	float hideTime;
	
	void Awake(){
		if(!instance){
			instance = this;
		}
		ResetMessagePositions();
	}
	
	void Update(){
		// A hideTime of 0 means no message is waiting to be hidden.
		if(hideTime > 0 && Time.time >= hideTime){
			hideTime = 0;
			ResetMessagePositions();
		}
	}
	
	public void SetMessageMaterial(Material m){
		foreach(GameObject message in new GameObject[] { strikeMessage, spareMessage, baggerMessage }){
			message.GetComponent<Renderer>().sharedMaterial = m;
		}
	}
	
	public void ResetMessagePositions(){
		strikeMessage.active = false;
		spareMessage.active = false;
		baggerMessage.active = false;
	}
	
	// A strike from the third in a row is a bagger, with that count.
	public void ShowMessage(bool strike, int strikesInRow){
		ResetMessagePositions();
		GameObject message = !strike ? spareMessage : strikesInRow >= 3 ? baggerMessage : strikeMessage;
		// This is written for every message, spares included, so BaggerNumber.instance must exist
		// even when no bagger shows.
		BaggerNumber.instance.baggerNumber = strikesInRow;
		message.transform.position = MenuGUI.instance.messageBottom.position;
		message.active = true;
		hideTime = Time.time + showTime;
	}
}
