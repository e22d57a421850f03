/*
 * Shows the number from CritV.ggmdb on the attached dfLabel and treats -1 as a special case. In
 * that case it shows 0, waits about 1.4 seconds, writes 1000 through CritV.sgmdb, shows gdBegBon,
 * disables two panels and sets the mode to RACE.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gd : MonoBehaviour {
	public dfPanel gdBegBon;
	public dfPanel panelToDisable;
	public dfPanel panelToDisable2;
	public void OnControlShown () {
		int t = CritV.ggmdb();
		if (t == -1){
			t = 0;
			StartCoroutine(waitForBonus());
		}
		this.GetComponent<dfLabel>().Text = t.ToString();
		
	}

	IEnumerator waitForBonus () {

		float t = 0;
		while(t < 1.4){
			t += Time.deltaTime;
			yield return 0;
		}
		
		int nc = 1000;
		CritV.sgmdb(nc);
		this.GetComponent<dfLabel>().Text = "1000";
		gdBegBon.Show();
		panelToDisable.Disable();
		panelToDisable2.Disable();
		LevelsManager.gameType = GAME_TYPE.RACE;
		yield return 0;
	}
	
	public void RefreshD()
	{
		int t = CritV.ggmdb();
		// A -1 reading leaves the label's current text unchanged.
		if (t != -1){
			this.GetComponent<dfLabel>().Text = t.ToString();
		}
	}
}
