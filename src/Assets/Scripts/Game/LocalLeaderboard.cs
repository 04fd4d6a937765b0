/*
 * Keeps TOP_COUNT entries loaded from keys keyPrefix plus index, where a missing entry reads as
 * score 0. AddGame inserts a game at the first place it beats, shifting lower entries down and
 * dropping the last.
 */
using UnityEngine;

// The best classic games on this device, highest first: score, and strikes as the counter.
public class LocalLeaderboard : MonoBehaviour {
	public const int TOP_COUNT = 10;
	public static LocalLeaderboard instance;
	
	protected string keyPrefix = "localtop";
	GRScoreInt[] entries;
	
	void Awake(){
		if(!instance){
			instance = this;
		}
		Load();
	}
	
	protected void Load(){
		entries = new GRScoreInt[TOP_COUNT];
		for(int i = 0; i < TOP_COUNT; i++){
			entries[i] = GRScoreInt.Get(keyPrefix + i);
		}
	}
	
	public int GetScoreAt(int index){
		return entries[index] == null ? 0 : entries[index].score;
	}
	
	public int GetStrikesAt(int index){
		return entries[index] == null ? 0 : entries[index].counter;
	}
	
	public void AddGame(int score, int strikes){
		for(int i = 0; i < TOP_COUNT; i++){
			// Only a strictly higher score enters, so a tie goes below the older entry and a score
			// of 0 never enters. Entries from i onward are saved again.
			if(score > GetScoreAt(i)){
				for(int j = TOP_COUNT - 1; j > i; j--){
					entries[j] = entries[j - 1];
				}
				entries[i] = new GRScoreInt();
				entries[i].score = score;
				entries[i].counter = strikes;
				for(int j = i; j < TOP_COUNT; j++){
					if(entries[j] != null){
						entries[j].Save(keyPrefix + j);
					}
				}
				return;
			}
		}
	}
}
