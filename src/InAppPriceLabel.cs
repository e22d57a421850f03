/*
 * Copies the store's price text for item_id into this label. If the product or its price is null,
 * the text stays unchanged.
 */
using UnityEngine;

public class InAppPriceLabel : MonoBehaviour
{
	public string item_id;
	public void Refresh()
	{
		GoogleProductTemplate targetPT = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(item_id);
		if(targetPT != null)
		{
			if(targetPT.price != null)
			{
				GetComponent<dfLabel>().Text = targetPT.price;
			}
		}
	}
}
