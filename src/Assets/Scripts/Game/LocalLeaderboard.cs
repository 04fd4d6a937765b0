using UnityEngine;

// The best classic games on this device, highest first: score, and strikes as the counter.
public class LocalLeaderboard : MonoBehaviour {
	public const int TOP_COUNT = 10;
	public static LocalLeaderboard instance;
	
	protected string keyPrefix = "localtop";
	
	void Awake(){
		if(!instance){
			instance = this;
		}
	}
	
	public int GetScoreAt(int index){
		GRScoreInt entry = GRScoreInt.Get(keyPrefix + index);
		return entry == null ? 0 : entry.score;
	}
	
	public int GetStrikesAt(int index){
		GRScoreInt entry = GRScoreInt.Get(keyPrefix + index);
		return entry == null ? 0 : entry.counter;
	}
	
	public void AddGame(int score, int strikes){
		for(int i = 0; i < TOP_COUNT; i++){
			if(score > GetScoreAt(i)){
				for(int j = TOP_COUNT - 1; j > i; j--){
					Save(j, GetScoreAt(j - 1), GetStrikesAt(j - 1));
				}
				Save(i, score, strikes);
				return;
			}
		}
	}
	
	void Save(int index, int score, int strikes){
		GRScoreInt entry = new GRScoreInt();
		entry.score = score;
		entry.counter = strikes;
		entry.Save(keyPrefix + index);
	}
}
