using UnityEngine;

// Arcade mode cannot be chosen (MenuGUI.Start sets CLASSIC): only what InGameGUI reads.
public class ScoreManagerArcade : MonoBehaviour {
	public static ScoreManagerArcade instance;
	
	public int frameNumber = 1;
	public int score;
	public int ballCount;
	
	void Awake(){
		if(!instance){
			instance = this;
		}
	}
	
	public int GetFrameNumber(){
		return frameNumber;
	}
	
	public int GetScore(){
		return score;
	}
	
	public int GetBallCount(){
		return ballCount;
	}
}
