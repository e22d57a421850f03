/*
 * Runs timed race challenges of two kinds, plain races and pump-and-track, with both kinds kept in
 * one raceConfigs array. getRaceConfigIndex turns the per-mode number LevelsManager.gameNb into an
 * array index by counting only configs of the current kind. Awake, CalledStart, the objective and
 * title methods and the trophy check all go through it. CalledStart turns on only that config's
 * lines and avalanche parts and resets the timer. Update adds frame time only between StartRace
 * and FinishRace, and GetAndCheckForTrophy compares the final time with the medal limits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RaceConfig{
	public Transform spawnPoint;
	public Collider startLine;
	public Collider finishLine;
	public RaceMedal bronzeMedal;
	public RaceMedal silverMedal;
	public RaceMedal goldMedal;
	/// <summary>
	/// getRaceConfigIndex uses this flag to count RACE configs and PUMP_AND_TRACK configs
	/// separately.
	/// </summary>
	public bool isPumpAndTrack = false;
	public bool isAvalanche = false;
	public Transform[] avalancheParts;
	public Transform[] toDisableParts;
	public bool isFullAds = false;
  	public String challengeTitle = string.Empty;
} 

[Serializable]
public class RaceMedal{
	public int time;
	public int cash;
}

public class Races : MonoBehaviour {
	
	public RaceConfig[] raceConfigs;

	/// <summary>
	/// Seconds since StartRace; CalledStart zeroes it, and it advances only while isRacing is true.
	/// </summary>
	float totalTime;
	bool isRacing;
	public dfButton accelerateBtn;
	public dfSprite timerSp;
	public dfLabel timerLabel;
	public bool isMainMenu = false;

	void Awake () {
		if(!isMainMenu){
			if(LevelsManager.gameType == GAME_TYPE.RACE || LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK){
				GetComponent<GameController>().SpawnTransform = raceConfigs[getRaceConfigIndex()].spawnPoint;
			}
		}
	}

	public void CalledStart () {
		int activeRaceConfigIndex = getRaceConfigIndex();
		// The lines and avalanche parts of all other configs are turned off; outside both race
		// modes, those of every config are turned off.
		for(int i = 0; i < raceConfigs.Length; i++){
			if(i != activeRaceConfigIndex || (LevelsManager.gameType != GAME_TYPE.RACE && LevelsManager.gameType != GAME_TYPE.PUMP_AND_TRACK)){
				raceConfigs[i].startLine.gameObject.SetActive(false);
				raceConfigs[i].finishLine.gameObject.SetActive(false);
				foreach(Transform t in raceConfigs[i].avalancheParts){
					t.gameObject.SetActive(false);
				}
			}
		}
		// Only the chosen config gets its lines and avalanche parts turned on and its
		// toDisableParts hidden.
		for(int i = 0; i < raceConfigs.Length; i++){
			if(i == activeRaceConfigIndex && (LevelsManager.gameType == GAME_TYPE.RACE || LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK)){
				raceConfigs[i].startLine.gameObject.SetActive(true);
				raceConfigs[i].finishLine.gameObject.SetActive(true);
				foreach(Transform t in raceConfigs[i].avalancheParts){
					t.gameObject.SetActive(true);
				}

				foreach(Transform t in raceConfigs[i].toDisableParts){
					t.gameObject.SetActive(false);
				}
			}
		}

		totalTime = 0;
		isRacing = false;
		// Pump-and-track runs without pedaling, so pedaling input is disabled and the accelerate
		// button is hidden.
		if(LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK){
			GetComponent<InputController>().setIsPedalingDisabled(true);
			accelerateBtn.Hide();
		}
    // The timer sprite is shown only in the two race modes.
    if(LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK || LevelsManager.gameType == GAME_TYPE.RACE)
    {
        timerSp.Show();
    }
    
    else
    {
        timerSp.Hide();
    }
	}

	void Update () {
		if(isRacing){
			// Time.deltaTime follows Unity's time scale, so slowed or paused time slows or stops
			// the timer too.
			totalTime += Time.deltaTime;
			timerLabel.Text = formatTimeForTimer(totalTime);
		}
	}

	public void StartRace () {
		isRacing = true;
	}

	public void FinishRace () {
		isRacing = false;
	}

	/// <summary>
	/// Returns the array index of the gameNb-th config of the current kind, counting from 0. For
	/// example, with isPumpAndTrack flags false, true, false, true, RACE with gameNb 1 returns 2,
	/// and PUMP_AND_TRACK with gameNb 0 returns 1. In any other mode the counter never moves.
	/// </summary>
	public int getRaceConfigIndex(){
		int raceConfigIndex = -1;
		for(int i = 0; i < raceConfigs.Length; i++)
		{
			if(LevelsManager.gameType == GAME_TYPE.RACE && !raceConfigs[i].isPumpAndTrack)
			{
				raceConfigIndex++;
			}
			if(LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK && raceConfigs[i].isPumpAndTrack)
			{
				raceConfigIndex++;
			}

			// The check follows each increment, so the loop stops at the exact config that brings
			// the count to gameNb.
			if(raceConfigIndex == LevelsManager.gameNb)
			{
				return i;
			}
		}
		//this shouldnt happend - if something is not set, it is probably because of a bad number!
		return 0;
	}
	/// <summary>
	/// Uses the current gameNb and lists gold, silver, bronze; for example, 75 seconds with 150
	/// cash gives "1:15s - [150$]".
	/// </summary>
	public String[] GetObjectives(){		
		return new String[]{	
			formatTime(raceConfigs[getRaceConfigIndex()].goldMedal.time) + " - [" + raceConfigs[getRaceConfigIndex()].goldMedal.cash.ToString() + "$]",
			formatTime(raceConfigs[getRaceConfigIndex()].silverMedal.time) + " - [" + raceConfigs[getRaceConfigIndex()].silverMedal.cash.ToString() + "$]",
			formatTime(raceConfigs[getRaceConfigIndex()].bronzeMedal.time) + " - [" + raceConfigs[getRaceConfigIndex()].bronzeMedal.cash.ToString() + "$]"
			};
	}

	public String[] GetObjectives(int _gameNb){
		// getRaceConfigIndex reads the shared gameNb, so it is set for the call and given back.
		int chosen = LevelsManager.gameNb;
		LevelsManager.gameNb = _gameNb;
		int race = getRaceConfigIndex();
		LevelsManager.gameNb = chosen;
		return new String[]{	
			formatTime(raceConfigs[race].goldMedal.time) + " - [" + raceConfigs[race].goldMedal.cash.ToString() + "$]",
			formatTime(raceConfigs[race].silverMedal.time) + " - [" + raceConfigs[race].silverMedal.cash.ToString() + "$]",
			formatTime(raceConfigs[race].bronzeMedal.time) + " - [" + raceConfigs[race].bronzeMedal.cash.ToString() + "$]"
		};
	}

	public bool GetIsFullAds(){
		return raceConfigs[getRaceConfigIndex()].isFullAds;
	}
	public String GetTitle(int _gameNb){
		// Like GetObjectives(int), this leaves LevelsManager.gameNb as it was.
		int chosen = LevelsManager.gameNb;
		LevelsManager.gameNb = _gameNb;
		int race = getRaceConfigIndex();
		LevelsManager.gameNb = chosen;
		return raceConfigs[race].challengeTitle;
	}

	/// <summary>
	/// Shows tenths of a second, rounded before the split, so 65.97 s gives "1:06.0";
	/// TimeSpan.Minutes wraps after an hour.
	/// </summary>
	public static string formatTimeForTimer(float _t){

		TimeSpan t = TimeSpan.FromMilliseconds( Mathf.Round(_t * 10) * 100 );
		int _m = t.Milliseconds / 100;
		string answer = string.Format("{0}:{1:D2}.{2}", t.Minutes, t.Seconds, _m);

		return answer;
	}
	/// <summary>
	/// Whole seconds become minutes and two-digit seconds, so 5 gives "0:05s". As in the timer
	/// format, hours are dropped.
	/// </summary>
	public static string formatTime(int _t){
		
		TimeSpan t = TimeSpan.FromSeconds( _t );
		
		string answer = string.Format("{0}:{1:D2}", t.Minutes, t.Seconds) + "s";
		
		return answer;
	}

	public Vector2 GetAndCheckForTrophy(){
		int awardedMedal = 0;
		int wonCash = 0;
		int raceConfigIndex = getRaceConfigIndex();
		// Each medal time is a limit in whole seconds, met inclusively. For example, gold 60,
		// silver 75 and bronze 90 with 72.4 s gives medal 2. A time slower than bronze leaves 0
		// and no cash.
		if(totalTime <= raceConfigs[raceConfigIndex].goldMedal.time){
			awardedMedal = 3; wonCash = raceConfigs[raceConfigIndex].goldMedal.cash;
		}else if( totalTime <= raceConfigs[raceConfigIndex].silverMedal.time){
			awardedMedal = 2; wonCash = raceConfigs[raceConfigIndex].silverMedal.cash;
		}else if( totalTime <= raceConfigs[raceConfigIndex].bronzeMedal.time){
			awardedMedal = 1; wonCash = raceConfigs[raceConfigIndex].bronzeMedal.cash;
		}
		
		// The stored medal is keyed by the current gameType and the per-mode gameNb, not the array
		// index, so race and pump-and-track results are kept apart. It is only written when the
		// new medal is better.
		if(LevelsManager.getMedal(LevelsManager.getLevelValueByLoadedLevel(), LevelsManager.gameType, LevelsManager.gameNb) < awardedMedal){
			LevelsManager.setMedal(LevelsManager.getLevelValueByLoadedLevel(), LevelsManager.gameType, LevelsManager.gameNb, awardedMedal);
		}
		
		if(wonCash > 0){
			int cuCash = CritV.ggmdbz();
			CritV.sgmdb(cuCash + wonCash);
		}

		// x is the medal and y the cash.
		return new Vector2(awardedMedal, wonCash);
	}
}
