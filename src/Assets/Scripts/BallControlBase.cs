using UnityEngine;
using System.Collections.Generic;

public class BallControlBase : MonoBehaviour {
	public bool touchDown;
	
	// The pointer's recent positions: x and y in pixels, z the time it was there.
	public List<Vector3> lastPositions = new List<Vector3>();
	public int keepPositions = 6;
	
	public void PushNewPosition(Vector3 position){
		lastPositions.Add(new Vector3(position.x, position.y, Time.time));
		if(lastPositions.Count > keepPositions){
			lastPositions.RemoveAt(0);
		}
	}
}
