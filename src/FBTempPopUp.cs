/*
 * Disables the main panels while shown, and re-enables them when OK or Cancel hides it.
 */
using UnityEngine;

public class FBTempPopUp : MonoBehaviour
{
	public MainPanelsHandler panelsHandler;

	public void OnControlShown()
	{
		panelsHandler.DisablePanels();
	}

	public void OK_Or_Cancel_Click()
	{
		panelsHandler.EnableEnabledPanels();
		GetComponent<dfPanel>().Hide();
	}
}
