/*
 * Runs a two-step like-bonus dialog. The first OK calls fbManager.likeMe, relabels the button
 * "check", hides cancel and starts a 0.55-second timer. A later OK acts only once the timer has
 * set isReady: it re-enables the main panels, hides this panel and calls CheckLike.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class FBLikeBonus : MonoBehaviour
{
	public MainPanelsHandler panelsHandler;
	public FBManager fbManager;
	public dfLabel confirmBtn;
	public dfButton cancelBtn;

	enum BTN_STATE
	{
		CHECK,
		GO
	}

	BTN_STATE btn_state = BTN_STATE.GO;

	bool isReady = false;

	public void OK_click()
	{
		switch(btn_state)
		{
			case BTN_STATE.GO:
				fbManager.likeMe();
				confirmBtn.Text = "check";
				btn_state = BTN_STATE.CHECK;
				isReady = false;
				cancelBtn.Hide();
				StartCoroutine(WaitToBeReady());
				break;
			case BTN_STATE.CHECK:
				// Clicks before the timer ends do nothing, and the state stays CHECK.
				if(isReady)				
				{
					panelsHandler.EnableEnabledPanels();
					GetComponent<dfPanel>().Hide();
					fbManager.CheckLike();
				}
				break;
		}
	}
	
	public void Cancel_Click()
	{
		panelsHandler.EnableEnabledPanels();
		GetComponent<dfPanel>().Hide();
	}

	IEnumerator WaitToBeReady()
	{
		float t = 0.0f;
		while(t < 0.55f)
		{
			t += Time.deltaTime;
			yield return 0;
		}
		isReady = true;
		yield return 0;
	}
}
