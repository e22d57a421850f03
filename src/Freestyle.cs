/*
 * Runs the freestyle points challenge, with one config per challenge chosen by
 * LevelsManager.gameNb, a running point total and a medal award at the end. Awake points the
 * GameController spawn at the chosen config and shows or hides the trick panel and points label;
 * CalledStart enables only that config's start and finish lines and resets the total. Points count
 * only between StartChallenge and EndChallenge, and GetAndCheckForTrophy then turns totalPoints
 * into a medal and cash. The index-taking GetObjectives and GetTitle read any config without
 * touching shared state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FreestyleConfig{
	public Transform spawnPoint;
	public Collider startLine;
	public Collider finishLine;
	public FreestyleMedal bronzeMedal;
	public FreestyleMedal silverMedal;
	public FreestyleMedal goldMedal;
	public Transform[] toDisableParts;
	public bool isFullAds = false;
  public string challengeTitle = string.Empty;
} 

[Serializable]
public class FreestyleMedal{
	public int points;
	public int cash;
}

public class Freestyle : MonoBehaviour {

	/// <summary>
	/// Indexed by LevelsManager.gameNb during play. GetAndCheckForTrophy tests gold first, so a
	/// total that meets several thresholds gets the first one it meets.
	/// </summary>
	public FreestyleConfig[] freestyleConfigs;
	public TricksDisplayPanel trickUIPanel;
	public dfLabel pointsLabel;
	/// <summary>
	/// Changed only by addPoint while isStarted is true; CalledStart zeroes both fields.
	/// </summary>
	int totalPoints = 0;
	bool isStarted = false;
	public bool isMainMenu = false;

	void Awake () {
		// Nothing here runs on the main menu. Otherwise the spawn is set, and the panel and label
		// are shown, only for FREESTYLE_POINTS.
		if(!isMainMenu){
			if(LevelsManager.gameType == GAME_TYPE.FREESTYLE_POINTS){
				GetComponent<GameController>().SpawnTransform = freestyleConfigs[LevelsManager.gameNb].spawnPoint;
				trickUIPanel.gameObject.SetActive(true);
				pointsLabel.gameObject.SetActive(true);
        pointsLabel.Text = String.Empty;
			}else{
				trickUIPanel.gameObject.SetActive(false);
				pointsLabel.gameObject.SetActive(false);
			}
		}
	}

	public void CalledStart () {
		// The first pass turns off the start and finish lines of every config except the chosen
		// one; in any other mode it turns off all of them.
		for(int i = 0; i < freestyleConfigs.Length; i++){
			if(i != LevelsManager.gameNb || LevelsManager.gameType != GAME_TYPE.FREESTYLE_POINTS){
				freestyleConfigs[i].startLine.gameObject.SetActive(false);
				freestyleConfigs[i].finishLine.gameObject.SetActive(false);
			}
		}
		// The second pass turns on the chosen config's lines and hides the scenery listed in its
		// toDisableParts.
		for(int i = 0; i < freestyleConfigs.Length; i++){
			if(i == LevelsManager.gameNb && LevelsManager.gameType == GAME_TYPE.FREESTYLE_POINTS){
				freestyleConfigs[i].startLine.gameObject.SetActive(true);
				freestyleConfigs[i].finishLine.gameObject.SetActive(true);

				foreach(Transform t in freestyleConfigs[i].toDisableParts){
					t.gameObject.SetActive(false);
				}
			}
		}

		totalPoints = 0;
		isStarted = false;
	}

	void Update () {
		if(!isMainMenu){
			// The label is rewritten every frame, so the empty text set in Awake becomes "0 pts"
			// at the first Update.
			pointsLabel.Text = totalPoints.ToString() + " pts";
		}
	}

	public void EndChallenge(){
		isStarted = false;
	}

	public void StartChallenge(){
		isStarted = true;
	}

	public void addPoint(int p){
		if(isStarted){
			totalPoints += p;
		}
	}

	/// <summary>
	/// Lines run gold, silver, bronze; for example, gold at 5000 points with 200 cash gives
	/// "5000pts - [200$]".
	/// </summary>
	public string[] GetObjectives(){
		return  new String[]{	
			freestyleConfigs[LevelsManager.gameNb].goldMedal.points.ToString() + "pts - [" + freestyleConfigs[LevelsManager.gameNb].goldMedal.cash.ToString() + "$]",
			freestyleConfigs[LevelsManager.gameNb].silverMedal.points.ToString() + "pts - [" + freestyleConfigs[LevelsManager.gameNb].silverMedal.cash.ToString() + "$]",
			freestyleConfigs[LevelsManager.gameNb].bronzeMedal.points.ToString() + "pts - [" + freestyleConfigs[LevelsManager.gameNb].bronzeMedal.cash.ToString() + "$]"
		};
	}

	public string[] GetObjectives(int _gameNb){	
		return new String[]{	
			freestyleConfigs[_gameNb].goldMedal.points.ToString() + "pts - [" + freestyleConfigs[_gameNb].goldMedal.cash.ToString() + "$]",
			freestyleConfigs[_gameNb].silverMedal.points.ToString() + "pts - [" + freestyleConfigs[_gameNb].silverMedal.cash.ToString() + "$]",
			freestyleConfigs[_gameNb].bronzeMedal.points.ToString() + "pts - [" + freestyleConfigs[_gameNb].bronzeMedal.cash.ToString() + "$]"
		};
	}

	public bool GetIsFullAds(){
		return freestyleConfigs[LevelsManager.gameNb].isFullAds;
	}

	public Vector2 GetAndCheckForTrophy(){
		int awardedMedal = 0;
		int wonCash = 0;
		// Thresholds are inclusive and checked from gold down. For example, gold 5000, silver 3000
		// and bronze 1000 with 3200 points gives medal 2 and the silver cash. A total below bronze
		// leaves both values at 0.
		if(totalPoints >= freestyleConfigs[LevelsManager.gameNb].goldMedal.points){
			awardedMedal = 3; wonCash = freestyleConfigs[LevelsManager.gameNb].goldMedal.cash;
		}else if( totalPoints >= freestyleConfigs[LevelsManager.gameNb].silverMedal.points){
			awardedMedal = 2; wonCash = freestyleConfigs[LevelsManager.gameNb].silverMedal.cash;
		}else if( totalPoints >= freestyleConfigs[LevelsManager.gameNb].bronzeMedal.points){
			awardedMedal = 1; wonCash = freestyleConfigs[LevelsManager.gameNb].bronzeMedal.cash;
		}

		// The stored medal, keyed by FREESTYLE_POINTS and gameNb, is only ever raised, so a worse
		// run keeps the earlier best.
		if(LevelsManager.getMedal(LevelsManager.getLevelValueByLoadedLevel(), GAME_TYPE.FREESTYLE_POINTS, LevelsManager.gameNb) < awardedMedal){
			LevelsManager.setMedal(LevelsManager.getLevelValueByLoadedLevel(), GAME_TYPE.FREESTYLE_POINTS, LevelsManager.gameNb, awardedMedal);
		}

		// wonCash is added to the value CritV.ggmdbz returns, and the sum is written through
		// CritV.sgmdb.
		if(wonCash > 0){
			int cuCash = CritV.ggmdbz();
			CritV.sgmdb(cuCash + wonCash);
		}
		// x holds the medal from 0 to 3 and y holds the cash won.
		return new Vector2(awardedMedal, wonCash);
	}

	public void updateTrick(TRICK _t){
		if(isStarted){
			trickUIPanel.UpdateTrickPoints(_t);
		}
	}

	public void updateManualTrick(float _d){
		if(isStarted){
			trickUIPanel.UpdateManualPoints(_d);
		}
	}

	public void resetAllTricks(){
		trickUIPanel.resetAllTricks();
	}

	/// <summary>
	/// Adds FLIP and closes it in one step; unlike updateTrick, it does not check isStarted.
	/// </summary>
	public void handleBackFlip(){
		trickUIPanel.addFigure(TRICK.FLIP);
		trickUIPanel.setTrickTerminated(TRICK.FLIP);
	}

	public void setTrickTerminated(TRICK _t){
		trickUIPanel.setTrickTerminated(_t);
	}

	/// <summary>
	/// Fixed score per trick; any TRICK value not listed gives 0.
	/// </summary>
	public static int getTrickPoints(TRICK _t){
		int p = 0;
		switch(_t){
				
		case TRICK.NOHAND:
			p = 500;
			break;
		case TRICK.SUPERMAN:
			p = 1000;
			break;
		case TRICK.NOTHING:
			p = 1250;
			break;
		case TRICK.BIGBROTHER:
			p = 150;
			break;
		case TRICK.FLIP:
			p = 800;
			break;
		case TRICK.MANUAL:
			p = 150;
			break;
		}
		return p;
	}

	/// <summary>
	/// Per-second rate for each trick; FLIP, MANUAL and any unlisted value give 0.
	/// </summary>
	public static int getTrickPointsPerSecond(TRICK _t){
		int p = 0;
		switch(_t){
			
		case TRICK.NOHAND:
			p = 50;
			break;
		case TRICK.SUPERMAN:
			p = 80;
			break;
		case TRICK.NOTHING:
			p = 100;
			break;
		case TRICK.BIGBROTHER:
			p = 10;
			break;
		case TRICK.FLIP:
			p = 0;
			break;
		case TRICK.MANUAL:
			p = 0;
			break;
		}
		return p;
	}  

  public String GetTitle(int _gameNb){	
    return freestyleConfigs[_gameNb].challengeTitle;
  }
	
}
