using UnityEngine;

public class InAppBuyOkPopup : MonoBehaviour {

	public MainPanelsHandler panelsHandler;

	public dfSprite sp750;
	public dfSprite sp1000;
	public dfSprite sp1500;
	public dfSprite spNoAds;
	public gdsimple[] gdss;
	public gd[] gds;
	// The dollars each product credits.
	private static System.Collections.Generic.Dictionary<string,int> dt = new System.Collections.Generic.Dictionary<string,int> {
		{ "get_dol_750_s", 750 }, { "get_dol_1000_s", 1000 }, { "get_dol_1500_s", 1500 } };

	void OnEnable()
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchaseAnswered += onPurchaseAnswered;
	}

	void OnDisable()
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchaseAnswered -= onPurchaseAnswered;
	}

	/// <summary>
	/// Billing's answer to a purchase: a paid one credits its dollars or turns ads off, refreshes
	/// the money labels and shows the bought item; an unpaid one changes nothing.
	/// </summary>
	void onPurchaseAnswered(string item, bool paid)
	{
		if(!paid)
		{
			return;
		}
		if(item == "remove_ads_s")
		{
			AMan.setADisabled();
		}
		else
		{
			CritV.sgmdb(CritV.ggmdbz() + dt[item]);
		}
		foreach(gdsimple c in gdss)
		{
			c.RefreshD();
		}
		foreach(gd c in gds)
		{
			c.RefreshD();
		}
		setItem(item);
		GetComponent<dfPanel>().Show();
	}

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
