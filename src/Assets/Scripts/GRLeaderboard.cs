/*
 * Keeps the best local score per named board: each instance joins a shared static list on Awake
 * and loads its score saved under "local" plus its name; SubmitScore keeps a higher score or
 * counts ties, saving each change.
 */
using UnityEngine;
using System.Collections;

public class GRLeaderboard : MonoBehaviour
{
	static ArrayList leaderboards;
	
	public string serverLeaderboardKey;
	public string leaderBoardName;
	
	GRScoreInt localScore;
	string localScorePrefix;
	
	public int count = 1;
	public bool isLocal = true;
	
	void Awake(){
		if(leaderboards == null){
			leaderboards = new ArrayList();
		}
		leaderboards.Add(this);
		// The prefix is built once here, so renaming the board later does not move its saved
		// score.
		localScorePrefix = "local"+leaderBoardName;
		LoadTable();
	}
	
	public GRScoreInt GetScore(){
		return localScore;
	}
	public void SetScore(GRScoreInt si){
		localScore = si;
	}
	
	void SaveTable(){
		if(localScore != null){
			localScore.Save(localScorePrefix);	
		}
	}
	
	void LoadTable(){
		localScore=GRScoreInt.Get(localScorePrefix);
	}
	
	public bool SubmitScore(GRScoreInt grScore){
		if(isLocal){
			// Non-local boards never accept a score. For a stored 120 with counter 1, a score of
			// 150 replaces it with counter 1, 120 raises the counter to 2, and 90 returns false.
			if(localScore == null || grScore.score > localScore.score){
				localScore = grScore;
				localScore.counter = 1;
				localScore.submitted = false;
				SaveTable();
				return true;
			} else if(grScore.score == localScore.score){
				localScore.counter ++;
				localScore.submitted = false;
				SaveTable();
				return true;
			}	
		}
		return false;
	}
	
	public void SubmitToServer(){
		if(localScore != null && localScore.submitted == false){
			int[] s = {localScore.score, localScore.counter};
		}
	}
	
	public void ScoreSubmittedDelegete(){
		localScore.submitted = true;
		SaveTable();
	}
	
	public void ResetScore(){
		localScore.score = 0;
		localScore.counter = 0;
		localScore.submitted = false;
		SaveTable();
	}
	
	public static GRLeaderboard GetLeaderboardByName(string boardName){
		int count;
		GRLeaderboard lb;
		
		for(count=0;count<leaderboards.Count;count++){
			lb = (GRLeaderboard)leaderboards[count];
			if(lb.leaderBoardName == boardName){
				return lb;
			}
		}
		return null;
	}
}
