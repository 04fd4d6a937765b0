using UnityEngine;

// LocalLeaderboard's API on its own keys; arcade mode cannot be chosen.
public class LocalArcadeLeaderboard : LocalLeaderboard {
	public static new LocalArcadeLeaderboard instance;
	
	void Awake(){
		keyPrefix = "localarcadetop";
		if(!instance){
			instance = this;
		}
		Load();
	}
}
