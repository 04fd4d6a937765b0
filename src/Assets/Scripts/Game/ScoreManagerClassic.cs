/*
 * Records a ten-frame game one throw at a time. AddThrow stores the pins, moves the frame on,
 * broadcasts UpdateScoreBoard and any strike or spare message, then after resetDelay resets the
 * lane or ends the game. EndGame sums the frame totals into stats and leaderboards and broadcasts
 * GameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreManagerClassic : MonoBehaviour {
	public static ScoreManagerClassic instance;
	
	public float resetDelay = 1.5f;
	
	// Pins knocked down by each throw of each frame, -1 where not thrown.
	int[,] throws = new int[10, 3];
	int frame;
	int throwNumber;
	int strikesInRow;
	int strikeCount;
	/// <summary>
	/// Each PreNewGame bumps this, and EndThrow gives up when it has changed, so a throw from an
	/// earlier game cannot reset or end the new one.
	/// </summary>
	int gameNumber;
	
	void Awake(){
		if(!instance){
			instance = this;
		}
		PreNewGame();
	}
	
	public void PreNewGame(){
		for(int f = 0; f < 10; f++){
			for(int t = 0; t < 3; t++){
				throws[f, t] = -1;
			}
		}
		frame = 0;
		throwNumber = 0;
		strikesInRow = 0;
		strikeCount = 0;
		gameNumber++;
	}
	
	public int GetFrameNumber(){
		return frame + 1;
	}
	
	public int GetScore(int frameIndex, int throwIndex){
		return throws[frameIndex, throwIndex];
	}
	
	// The frame's own points once known: a strike or spare waits for the throws that follow.
	public int GetScoreTotal(int frameIndex){
		List<int> rolls = new List<int>();
		int start = 0;
		for(int f = 0; f < 10; f++){
			if(f == frameIndex){
				start = rolls.Count;
			}
			for(int t = 0; t < 3; t++){
				if(throws[f, t] >= 0){
					rolls.Add(throws[f, t]);
				}
			}
		}
		if(throws[frameIndex, 0] < 0){
			return -1;
		}
		// For a strike, 10 then 7, 2, the rolls from start are 10, 7, 2. Since 10 + 7 is at least
		// 10, three count, for 19. A spare 6, 4 then 5 gives 15, and an open 3, 4 gives 7.
		int count = rolls.Count - start >= 2 && rolls[start] + rolls[start + 1] >= 10 ? 3 : 2;
		if(rolls.Count - start < count){
			return -1;
		}
		int total = 0;
		for(int i = start; i < start + count; i++){
			total += rolls[i];
		}
		return total;
	}
	
	public void AddThrow(int pins){
		int first = throws[frame, 0];
		int previous = throwNumber > 0 ? throws[frame, throwNumber - 1] : 0;
		// All ten stand for the first throw of a frame, and in the tenth again after a strike or a spare.
		bool freshRack = throwNumber == 0;
		// In the tenth frame the second throw faces a full rack after a 10. The third does after
		// 10, 10 or after a spare such as 6, 4, but not after 10, 3, where 3 then 7 makes a spare.
		if(frame == 9 && throwNumber == 1){
			freshRack = first == 10;
		} else if(frame == 9 && throwNumber == 2){
			freshRack = (first == 10 && previous == 10) || (first < 10 && first + previous == 10);
		}
		bool strike = freshRack && pins == 10;
		bool spare = !freshRack && pins > 0 && previous + pins == 10;
		bool newRack = strike || spare || (frame < 9 && throwNumber == 1);
		// The tenth frame ends after its third throw, or after its second when the first two make
		// under 10.
		bool gameOver = frame == 9 && (throwNumber == 2 || (throwNumber == 1 && first + pins < 10));
		
		throws[frame, throwNumber] = pins;
		// In the tenth frame newRack never advances the frame. It only reaches ResetGame, which
		// stands all pins again.
		if(frame < 9 && newRack){
			frame++;
			throwNumber = 0;
		} else if(!gameOver){
			throwNumber++;
		}
		
		if(strike){
			strikesInRow++;
			strikeCount++;
		} else {
			strikesInRow = 0;
		}
		
		RootGameObject.instance.gameObject.BroadcastMessage("UpdateScoreBoard");
		if(strike || spare){
			MessageManager.instance.ShowMessage(strike, strikesInRow);
		}
		StartCoroutine(EndThrow(newRack, gameOver, gameNumber));
	}
	
	IEnumerator EndThrow(bool newRack, bool gameOver, int game){
		yield return new WaitForSeconds(resetDelay);
		if(game != gameNumber || !Ball.instance){
			yield break;
		}
		if(gameOver){
			EndGame();
		} else {
			RootGameObject.instance.gameObject.BroadcastMessage("ResetGame", newRack);
		}
	}
	
	void EndGame(){
		int total = 0;
		for(int f = 0; f < 10; f++){
			total += GetScoreTotal(f);
		}
		GRScoreInt gameTotal = new GRScoreInt();
		gameTotal.score = total;
		gameTotal.Save(Prefs.PREF_GAME_TOTAL);
		
		GameStats.IncrementStat(GameStats.STAT_GAMES_PLAYED);
		GameStats.AddToStat(GameStats.STAT_TOTAL_SCORE, total);
		GameStats.AddToStat(GameStats.STAT_STRIKE, strikeCount);
		if(total == 300){
			GameStats.IncrementStat(GameStats.STAT_PERFECT);
		}
		
		LocalLeaderboard.instance.AddGame(total, strikeCount);
		MenuGUI.instance.localLeaderboard.SubmitScore(gameTotal);
		RootGameObject.instance.gameObject.BroadcastMessage("GameOver");
	}
}
