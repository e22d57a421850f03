using UnityEngine;

public class InAppBuyOkPopup : MonoBehaviour {

	public MainPanelsHandler panelsHandler;

	public dfSprite sp750;
	public dfSprite sp1000;
	public dfSprite sp1500;
	public dfSprite spNoAds;
	private static System.Collections.Generic.Dictionary<string,int> dt;

	/// <summary>
	/// Hides every picture first so at most one shows; an unrecognised product ID leaves all four
	/// hidden.
	/// </summary>
	public void setItem (string item) {
		sp750.Hide();
		sp1000.Hide();
		sp1500.Hide();
		spNoAds.Hide();
		switch(item)
		{
		case "get_dol_750_s" :
			sp750.Show();
			break;
		case "get_dol_1000_s" :
			sp1000.Show();
			break;
		case "get_dol_1500_s" :
			sp1500.Show();
			break;
		case "remove_ads_s" :
			spNoAds.Show();
			break;
		}
	}

	public void OnControlShown()
	{
		panelsHandler.DisablePanels ();
	}
	
	public void QUIT () {
		// Restores the panels that OnControlShown disabled.
		panelsHandler.EnableEnabledPanels ();
		GetComponent<dfPanel>().Hide();
	}
}
