/*
 * Runs the trick-list challenge: a config names the tricks to perform, and the run is won only
 * when all of them are done. CalledStart copies the chosen config's tricks into a working list.
 * popTrick crosses one off per call between StartChallenge and EndChallenge and redraws the list.
 * GetAndCheckForTrophy reads that list, so CalledStart must first have run in FREESTYLE_TRICKS
 * mode; the objective and title methods only read configs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TricksConfig{
	public Transform spawnPoint;
	public Collider startLine;
	public Collider finishLine;
	public TRICK[] tricks;
	/// <summary>
	/// A single reward; this mode has no silver or bronze level.
	/// </summary>
	public int cash;
	public Transform[] toDisableParts;
	public bool isFullAds = false;
  	public string challengeTitle = string.Empty;
} 

public class TricksList : MonoBehaviour {


	public TricksConfig[] tricksConfigs;
	
	public dfLabel trickListUI;
	
	bool isChallenging = false;
	/// <summary>
	/// Working copy of the chosen tricks. It stays null until CalledStart runs in FREESTYLE_TRICKS,
	/// and both UpdateUI and GetAndCheckForTrophy read it.
	/// </summary>
	List<TRICK> tricks;
	public bool isMainMenu = false;

	void Awake () {
		if(!isMainMenu){
			if (LevelsManager.gameType == GAME_TYPE.FREESTYLE_TRICKS){
				GetComponent<GameController>().SpawnTransform = tricksConfigs[LevelsManager.gameNb].spawnPoint;
				trickListUI.gameObject.SetActive(true);
			}else{
				trickListUI.gameObject.SetActive(false);
			}
		}
	}

	void Start () {
		isChallenging = false;
	}
	public void CalledStart () {
		
		for(int i = 0; i < tricksConfigs.Length; i++){
			if(i != LevelsManager.gameNb || LevelsManager.gameType != GAME_TYPE.FREESTYLE_TRICKS){
				tricksConfigs[i].startLine.gameObject.SetActive(false);
				tricksConfigs[i].finishLine.gameObject.SetActive(false);
			}
		}
		for(int i = 0; i < tricksConfigs.Length; i++){
			if(i == LevelsManager.gameNb && LevelsManager.gameType == GAME_TYPE.FREESTYLE_TRICKS){
				tricksConfigs[i].startLine.gameObject.SetActive(true);
				tricksConfigs[i].finishLine.gameObject.SetActive(true);

				foreach(Transform t in tricksConfigs[i].toDisableParts){
					t.gameObject.SetActive(false);
				}
			}
		}

		if(LevelsManager.gameType == GAME_TYPE.FREESTYLE_TRICKS){
			// A copy is made so that removing tricks leaves the config's array whole for the next
			// start.
			tricks = new List<TRICK>(tricksConfigs[LevelsManager.gameNb].tricks);
			trickListUI.gameObject.SetActive(true);
			UpdateUI();
		}else{
			trickListUI.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows one trick name per line with no trailing newline; an empty list shows a completion
	/// message instead.
	/// </summary>
	public void UpdateUI(){
		string s = string.Empty;
		if(tricks.Count == 0){
			s = "Well Done!!";
		}else{
			for(int i = 0; i < tricks.Count; i++){
				s += GetTrickName(tricks[i]);
				if(i < (tricks.Count -1)){
					s += "\n";
				}
			}
		}
		trickListUI.Text = s;
	}

	public void EndChallenge(){
		isChallenging = false;
	}
	
	public void StartChallenge(){
		isChallenging = true;
	}

	/// <summary>
	/// List.Remove drops only the first match, so a trick listed twice must be done twice. A trick
	/// that is not on the list changes nothing, but the UI is still redrawn.
	/// </summary>
	public void popTrick(TRICK _t){
		
		if(isChallenging){
			tricks.Remove(_t);
			UpdateUI();
		}
	}

	/// <summary>
	/// x is 3 or 0, and y is the config's cash or 0. The stored medal is only ever raised.
	/// </summary>
	public Vector2 GetAndCheckForTrophy(){
		int awardedMedal = 0;
		int wonCash = 0;
		// Gold and the cash only when every trick is crossed off; otherwise nothing.
		if(tricks.Count == 0){
			awardedMedal = 3;
			wonCash = tricksConfigs[LevelsManager.gameNb].cash;
		}
		
		if(LevelsManager.getMedal(LevelsManager.getLevelValueByLoadedLevel(), GAME_TYPE.FREESTYLE_TRICKS, LevelsManager.gameNb) < awardedMedal){
			LevelsManager.setMedal(LevelsManager.getLevelValueByLoadedLevel(), GAME_TYPE.FREESTYLE_TRICKS, LevelsManager.gameNb, awardedMedal);
		}
		
		if(wonCash > 0){
			int cuCash = CritV.ggmdbz();
			CritV.sgmdb(cuCash + wonCash);
		}
		
		return new Vector2(awardedMedal, wonCash);
	}

	public String[] GetObjectives(){
		string s = string.Empty;
		for(int i = 0; i < tricksConfigs[LevelsManager.gameNb].tricks.Length; i++){
			s += GetTrickName(tricksConfigs[LevelsManager.gameNb].tricks[i]);
			if(i < (tricksConfigs[LevelsManager.gameNb].tricks.Length -1)){
				s += " + ";
			}
		}

		// Only the first slot is filled; for example, No Hands and Flip with 300 cash give "No
		// Hands + Flip - [300$]". The two empty slots keep the three-slot shape.
		return  new String[]{	
			s + " - [" + tricksConfigs[LevelsManager.gameNb].cash.ToString() + "$]",
			string.Empty,
			string.Empty
		};
	}

	public String[] GetObjectives(int _gameNb){		
		string s = string.Empty;
		for(int i = 0; i < tricksConfigs[_gameNb].tricks.Length; i++){
			s += GetTrickName(tricksConfigs[_gameNb].tricks[i]);
			if(i < (tricksConfigs[_gameNb].tricks.Length -1)){
				s += " + ";
			}
		}

		return  new String[]{	
			s + " - [" + tricksConfigs[_gameNb].cash.ToString() + "$]",
			string.Empty,
			string.Empty
		};
	}

	public bool GetIsFullAds(){
		return tricksConfigs[LevelsManager.gameNb].isFullAds;
	}

  public String GetTitle(int _gameNb){
    return tricksConfigs[_gameNb].challengeTitle;
  }
	
	/// <summary>
	/// Display names used by both the live list and the objectives; an unlisted value gives an
	/// empty string.
	/// </summary>
	public static string GetTrickName(TRICK trick){
		
		switch (trick) {
			
		case TRICK.NOHAND:
			return "No Hands";
		case TRICK.NOTHING:
			return "Nothing";
		case TRICK.SUPERMAN:
			return "Superman";
		case TRICK.BIGBROTHER:
			return "Big Brother";
		case TRICK.FLIP:
			return "Flip";
		case TRICK.MANUAL:
			return "Manual";
		default:
			return string.Empty;
		}
	}
}
