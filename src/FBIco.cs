/*
 * Clicking shows the dfPanel on fbTempPopup.
 */
using UnityEngine;

public class FBIco : MonoBehaviour
{
	public FBManager fbManager;
	public FBLikeBonus fbLikeBonus;
	public FBTempPopUp fbTempPopup;

	void OnClick()
	{
		fbTempPopup.GetComponent<dfPanel>().Show();
	}
}
