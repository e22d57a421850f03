using UnityEngine;

/// <summary>
/// Shows how much of the selected level is done in one game type: the medals won over three a
/// challenge, as a percentage.
/// </summary>
public class GetCompletion : MonoBehaviour {

	public GAME_TYPE gameType;
	public int challengesNb = 3;

	public void RefreshValue() {
		int medals = 0;
		for(int i = 0; i < challengesNb; i++)
		{
			medals += LevelsManager.getMedal(LevelsManager.getLevelNb(), gameType, i);
		}
		GetComponent<dfLabel>().Text = (medals * 100 / (challengesNb * 3)).ToString() + "%";
	}
}
