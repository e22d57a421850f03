using UnityEngine;

/// <summary>
/// The like page and the like bonus. There is no Facebook to ask whether the like was made, so a
/// check shows the bonus panel.
/// </summary>
public class FBManager : MonoBehaviour {

	public string url = string.Empty;
	public FBLikeBonusResult likeBonusResult;

	public void likeMe() {
		Application.OpenURL(url);
	}

	public void CheckLike() {
		likeBonusResult.mainPanelsHandler.DisablePanels();
		likeBonusResult.GetComponent<dfPanel>().Show();
	}
}
