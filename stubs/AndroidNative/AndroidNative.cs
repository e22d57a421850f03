// Stand-in for the Android Native plug-in: the billing manager and its inventory, the product
// template, the social share gate and the payment manager example. There is no store here: a
// purchase is recorded as asked and answered at once through purchaseAnswered, unpaid; only a
// test's own call may make it answer paid (answerPaid) or put a product in the inventory. A share
// intent is recorded as the platform's share sheet would receive it.
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> where T : class, new()
{
	static T _instance;
	public static T instance { get { return _instance ?? (_instance = new T()); } }
}

public class GoogleProductTemplate
{
	public string SKU;
	public string price;
}

public class AndroidInventory
{
	readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();

	public void addProduct(GoogleProductTemplate product) { products[product.SKU] = product; }

	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		GoogleProductTemplate p;
		return products.TryGetValue(SKU, out p) ? p : null;
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public AndroidInventory inventory = new AndroidInventory();
	/// <summary>Every purchase asked for.</summary>
	public readonly List<string> purchaseRequests = new List<string>();
	/// <summary>Each purchase's answer: its SKU and whether it is paid.</summary>
	public event System.Action<string, bool> purchaseAnswered;
	/// <summary>Left false, so every answer is unpaid; only a test sets it.</summary>
	public bool answerPaid;

	public void purchase(string SKU)
	{
		purchaseRequests.Add(SKU);
		if (purchaseAnswered != null) purchaseAnswered(SKU, answerPaid);
	}
}

public static class AndroidSocialGate
{
	public static readonly List<string> sharedIntents = new List<string>();

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		sharedIntents.Add(packageNamePattern + ": " + caption + " - " + message);
	}
}

public static class GPaymnetManagerExample
{
	public static bool isInited;

	/// <summary>Connects to billing, which is up at once here.</summary>
	public static void init() { isInited = true; }
}
