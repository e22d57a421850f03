using UnityEngine;

/// <summary>
/// Shows the trick in progress and its points: the trick's base points from Freestyle's table, plus
/// its points per second for the time it is held. When the trick ends its points go to the
/// Freestyle score.
/// </summary>
public class TricksDisplayPanel : MonoBehaviour {

	public Freestyle freestyle;
	public dfLabel trickLabel;

	private TRICK currentTrick = TRICK.NONE;
	private float heldTime;

	public void addFigure(TRICK _t) {
		currentTrick = _t;
		heldTime = 0;
		UpdateUI();
	}

	public void UpdateTrickPoints(TRICK _t) {
		if(currentTrick != _t)
		{
			addFigure(_t);
		}
		else
		{
			heldTime += Time.deltaTime;
			UpdateUI();
		}
	}

	public void UpdateManualPoints(float _seconds) {
		if(currentTrick != TRICK.MANUAL)
		{
			addFigure(TRICK.MANUAL);
		}
		heldTime = _seconds;
		UpdateUI();
	}

	public void setTrickTerminated(TRICK _t) {
		if(currentTrick == _t)
		{
			freestyle.addPoint(getPoints());
			resetAllTricks();
		}
	}

	public void resetAllTricks() {
		currentTrick = TRICK.NONE;
		heldTime = 0;
		trickLabel.Text = string.Empty;
	}

	private int getPoints() {
		return Freestyle.getTrickPoints(currentTrick) + (int)Mathf.Round(Freestyle.getTrickPointsPerSecond(currentTrick) * heldTime);
	}

	private void UpdateUI() {
		trickLabel.Text = TricksList.GetTrickName(currentTrick) + " +" + getPoints().ToString();
	}
}
