/*
 * While shown, the main panels are disabled, each price label is refreshed, and the ads panel
 * hides when AMan.isADisabled() is true. QUIT re-enables the panels and hides this panel.
 */
using UnityEngine;

public class InAppShopPanel : MonoBehaviour
{
	public MainPanelsHandler panelsHandler;
	public InAppPriceLabel[] priceLabels;
	public dfSprite adsPanel;
	
	public void OnControlShown()
	{
		panelsHandler.DisablePanels();
		refreshPrices();
		if(AMan.isADisabled())
		{
			adsPanel.Hide();
		}
	}

	public void QUIT()
	{
		panelsHandler.EnableEnabledPanels();
		GetComponent<dfPanel>().Hide();
	}

	void refreshPrices()
	{
		foreach(InAppPriceLabel item in priceLabels)
		{
			item.Refresh();
		}
	}
	
}
