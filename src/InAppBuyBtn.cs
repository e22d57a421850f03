/*
 * Clicking starts the purchase of itemId through AndroidInAppPurchaseManager. About 0.25 seconds
 * later it closes the shop panel via QUIT.
 */
using UnityEngine;
using System.Collections;

public class InAppBuyBtn : MonoBehaviour
{
	public InAppShopPanel shopPanel;
	public string itemId = string.Empty;
	void OnClick()
	{
		StartCoroutine(waitAndClosePanel());
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(itemId);
	}

	IEnumerator waitAndClosePanel()
	{
		float t = 0.0f;
		while(t < 0.25f)
		{
			t += Time.deltaTime;
			yield return 0;
		}
		shopPanel.QUIT();
		yield return 0;
	}
}
