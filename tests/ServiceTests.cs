using UnityEngine;
using Xunit;

public class ServiceTests : HostTest
{
	readonly dfPanel menu;
	readonly MainPanelsHandler panels;

	public ServiceTests()
	{
		// menu is the handler's only panel, so menu.IsEnabled shows whether an open popup has
		// locked the main panels.
		menu = Control<dfPanel>("menu");
		panels = Control<MainPanelsHandler>("panels");
		panels.panels = new dfControl[] { menu };
	}

	/// <summary>
	/// Starts the panel hidden so a test can see that opening shows it, and adds T to the same
	/// object so Panel(component) finds the panel again.
	/// </summary>
	static T Popup<T>(string name) where T : Component
	{
		dfPanel p = Control<dfPanel>(name);
		p.Hide();
		return p.gameObject.AddComponent<T>();
	}

	static dfPanel Panel(Component c) { return c.GetComponent<dfPanel>(); }

	/// <summary>
	/// The label starts with its own fallback text, so a test can tell a store price from a label
	/// that was left alone.
	/// </summary>
	static InAppPriceLabel Price(string sku, string text)
	{
		dfLabel l = Control<dfLabel>(sku);
		l.Text = text;
		InAppPriceLabel p = l.gameObject.AddComponent<InAppPriceLabel>();
		p.item_id = sku;
		return p;
	}

	[Fact]
	public void InAppShopShowsStorePricesAsksBillingAndClosesAfterAQuarterSecond()
	{
		AndroidInAppPurchaseManager billing = SA_Singleton<AndroidInAppPurchaseManager>.instance;
		// Cleared first, so the assertion after the first frame proves that the frame started
		// billing.
		GPaymnetManagerExample.isInited = false;
		try
		{
			// Only the 750 product is in the inventory, so only its label should take the store
			// price and the other label keeps "$1.49".
			billing.inventory.addProduct(new GoogleProductTemplate { SKU = "get_dol_750_s", price = "0.89 EUR" });
			InAppShopPanel shop = Popup<InAppShopPanel>("shop");
			shop.panelsHandler = panels;
			shop.priceLabels = new[] { Price("get_dol_750_s", "$0.99"), Price("get_dol_1000_s", "$1.49") };
			shop.adsPanel = Control<dfSprite>("ads");
			dfButton reference = Control<dfButton>("play");
			dfButton openBtn = Control<dfButton>("inApp");
			// The opener starts hidden and should follow the visibility of the reference button,
			// shown here after a frame and hidden again at the end.
			openBtn.Hide();
			InAppPBtn open = openBtn.gameObject.AddComponent<InAppPBtn>();
			open.shopPanel = shop;
			open.visibleReference = reference;
			InAppBuyOkPopup bought = Popup<InAppBuyOkPopup>("bought");
			bought.panelsHandler = panels;
			dfSprite[] pics = { bought.sp750 = Control<dfSprite>(), bought.sp1000 = Control<dfSprite>(), bought.sp1500 = Control<dfSprite>(), bought.spNoAds = Control<dfSprite>() };
			bought.gdss = new[] { Control<dfLabel>("cash").gameObject.AddComponent<gdsimple>() };
			bought.gds = new gd[0];

			Host.Frame();
			Assert.True(GPaymnetManagerExample.isInited);
			Assert.True(openBtn.IsVisible);
			open.SendMessage("OnClick");
			Assert.True(Panel(shop).IsVisible);
			Assert.False(menu.IsEnabled);
			Assert.Equal("0.89 EUR", shop.priceLabels[0].GetComponent<dfLabel>().Text);
			Assert.Equal("$1.49", shop.priceLabels[1].GetComponent<dfLabel>().Text);
			Assert.True(shop.adsPanel.IsVisible);

			InAppBuyBtn buy = Control<InAppBuyBtn>("buy750");
			buy.shopPanel = shop;
			buy.itemId = "get_dol_750_s";
			buy.SendMessage("OnClick");
			// With answerPaid still false, the click records the request but pays nothing.
			Assert.Equal(new[] { "get_dol_750_s" }, billing.purchaseRequests);
			// The shop is still open at 0.2 s and closed by 0.3 s, which brackets a quarter-second
			// delay.
			Host.Seconds(0.2f);
			Assert.True(Panel(shop).IsVisible);
			Host.Seconds(0.1f);
			Assert.False(Panel(shop).IsVisible);
			Assert.True(menu.IsEnabled);
			Assert.Equal(0, CritV.ggmdbz());
			Assert.False(Panel(bought).IsVisible);

			// Once billing answers paid, the same click pays 750 at once and opens the bought
			// popup with only the 750 picture.
			billing.answerPaid = true;
			buy.SendMessage("OnClick");
			Assert.Equal(750, CritV.ggmdbz());
			Assert.Equal("750", bought.gdss[0].GetComponent<dfLabel>().Text);
			Assert.True(Panel(bought).IsVisible);
			Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(pics, p => p.IsVisible));
			// Buying the no-ads item shows only the no-ads picture, and the shop opened afterwards
			// leaves its ads panel hidden.
			buy.itemId = "remove_ads_s";
			buy.SendMessage("OnClick");
			Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(pics, p => p.IsVisible));
			Host.Seconds(0.3f);
			open.SendMessage("OnClick");
			Assert.False(shop.adsPanel.IsVisible);

			reference.Hide();
			Host.Frame();
			Assert.False(openBtn.IsVisible);
		}
		finally
		{
			billing.answerPaid = false;
			billing.purchaseRequests.Clear();
			billing.inventory = new AndroidInventory();
			GPaymnetManagerExample.isInited = false;
		}
	}

	[Fact]
	public void LikeBonusOpensThePageChecksAfterAMomentAndPaysFiftyOnce()
	{
		FBTempPopUp temp = Popup<FBTempPopUp>("fbTemp");
		temp.panelsHandler = panels;
		FBIco ico = Control<FBIco>("fbIco");
		ico.fbTempPopup = temp;
		ico.SendMessage("OnClick");
		Assert.True(Panel(temp).IsVisible);
		Assert.False(menu.IsEnabled);
		// The confirm call closes the temporary popup and unlocks the menu again.
		temp.OK_Or_Cancel_Click();
		Assert.False(Panel(temp).IsVisible);
		Assert.True(menu.IsEnabled);

		FBLikeBonusResult result = Popup<FBLikeBonusResult>("likeResult");
		result.mainPanelsHandler = panels;
		result.gds = new[] { Control<dfLabel>("gd").gameObject.AddComponent<gd>() };
		result.gdsimples = new[] { Control<dfLabel>("gdsimple").gameObject.AddComponent<gdsimple>() };
		FBManager fb = Control<FBManager>("fb");
		fb.url = "https://www.facebook.com/mtbdownhill";
		fb.likeBonusResult = result;
		FBLikeBonus like = Popup<FBLikeBonus>("like");
		like.panelsHandler = panels;
		like.fbManager = fb;
		like.confirmBtn = Control<dfLabel>("ok");
		like.cancelBtn = Control<dfButton>("cancel");
		Panel(like).Show();

		// The first OK opens the page, turns the confirm label into "check" and hides cancel.
		like.OK_click();
		Assert.Equal(new[] { fb.url }, Application.openedURLs);
		Assert.Equal("check", like.confirmBtn.Text);
		Assert.False(like.cancelBtn.IsVisible);
		// An OK at 0.5 s leaves the panel open, and one at 0.6 s closes it and shows the result,
		// so the check waits between those two times.
		Host.Seconds(0.5f);
		like.OK_click();
		Assert.True(Panel(like).IsVisible);
		Host.Seconds(0.1f);
		like.OK_click();
		Assert.False(Panel(like).IsVisible);
		Assert.True(Panel(result).IsVisible);
		Assert.False(menu.IsEnabled);

		result.OK_Click();
		Assert.Equal(50, CritV.ggmdbz());
		Assert.Equal("50", result.gds[0].GetComponent<dfLabel>().Text);
		Assert.Equal("50", result.gdsimples[0].GetComponent<dfLabel>().Text);
		Assert.False(Panel(result).IsVisible);
		Assert.True(menu.IsEnabled);
		// Another like check and confirm leaves the total at 50, so the bonus is paid only once.
		fb.CheckLike();
		result.OK_Click();
		Assert.Equal(50, CritV.ggmdbz());
	}

	[Fact]
	public void ShareAndLinkButtonsReachThePlatform()
	{
		// sharedIntents is static, so it is emptied before and after the test to keep the
		// single-entry assertion exact.
		AndroidSocialGate.sharedIntents.Clear();
		Control<GPlusBtn>("gplus").SendMessage("OnClick");
		OpenUrlBtn link = Control<OpenUrlBtn>("rate");
		link.url = "market://details?id=com.mtb.downhill";
		link.SendMessage("OnClick");
		Assert.Equal(new[] { "com.google.android.apps.plus: MTB Downhill Challenges - I'm playing MTB Downhill Challenges" }, AndroidSocialGate.sharedIntents);
		Assert.Equal(new[] { link.url }, Application.openedURLs);
		AndroidSocialGate.sharedIntents.Clear();
	}
}
