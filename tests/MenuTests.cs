/*
 * Exercises the menu screens by wiring their components onto bare GameObjects made with Control,
 * Off and Items. The tests then drive them with Show, Hide, selectedIndex changes, OnClick
 * messages and Host time. They cover the challenge texts for each game type, the first-run money
 * grant, the map's locked levels and paid unlock, and the pilot and bike shops with their
 * selectors, skin managers and TransformHider. Money is set and read through CritV.sgmdb and
 * CritV.ggmdbz, and ownership through the static isUnlocked checks.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	/// <summary>
	/// The object starts inactive, so components can be added and wired before SetActive(true)
	/// opens it.
	/// </summary>
	static GameObject Off(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Makes dfSprite controls item0 to item2, adds a T to each and passes its index to set, so
	/// item i can hold skin value i.
	/// </summary>
	static T[] Items<T>(Action<T, int> set) where T : Component
	{
		T[] a = new T[3];
		for (int i = 0; i < 3; i++) set(a[i] = Control<dfSprite>("item" + i).gameObject.AddComponent<T>(), i);
		return a;
	}

	/// <summary>
	/// One sprite for each of the three map levels.
	/// </summary>
	static dfSprite[] Sprites() { return new[] { Control<dfSprite>(), Control<dfSprite>(), Control<dfSprite>() }; }

	/// <summary>
	/// The model is the hider's only object to hide; tests read the model's activeSelf to see
	/// whether it was hidden.
	/// </summary>
	static TransformHider Hider(GameObject model)
	{
		TransformHider th = Control<TransformHider>("hider");
		th.objectsToHide = new[] { model };
		return th;
	}

	/// <summary>
	/// The game type is set first because the texts depend on it; the title is expected framed by
	/// "--- " and " ---".
	/// </summary>
	static void Texts(ChallengeConfigsToUIWrapper w, GAME_TYPE type, int nb, string title, params string[] lines)
	{
		LevelsManager.gameType = type;
		Assert.Equal(lines, w.GetObjectives(nb));
		Assert.Equal("--- " + title + " ---", w.getChallengeTitle(nb));
	}

	[Fact]
	public void ChallengeTextsComeFromTheSelectedLevelForEachGameType()
	{
		LevelScene level = LevelScene.Build();
		ChallengeConfigsToUIWrapper w = Control<ChallengeConfigsToUIWrapper>("menu");
		// Level number 1 picks the second transform, the level's gc; the first is an empty object.
		w.gcs = new[] { new GameObject("otherLevel").transform, level.gc.transform };
		LevelsManager.setLevelNumber(1);

		Texts(w, GAME_TYPE.RACE, 1, "Race 1", "0:20s - [500$]", "0:40s - [250$]", "1:00s - [100$]");
		// Reading the texts for entry 1 is expected to leave gameNb at 0.
		Assert.Equal(0, LevelsManager.gameNb);
		Texts(w, GAME_TYPE.PUMP_AND_TRACK, 0, "Pump Track 2", "0:15s - [500$]", "0:30s - [250$]", "0:45s - [100$]");
		Texts(w, GAME_TYPE.FREESTYLE_POINTS, 0, "Show Off", "3000pts - [400$]", "1500pts - [200$]", "500pts - [100$]");
		// Trick List has one objective, so lines two and three are empty.
		Texts(w, GAME_TYPE.FREESTYLE_TRICKS, 0, "Trick List", "No Hands + Flip + Manual - [300$]", "", "");
		Texts(w, GAME_TYPE.COLLECT_BIKE_LETTERS, 0, "B-I-K-E", "All letters - [300$]", "3 letters - [150$]", "2 letters - [50$]");
	}

	[Fact]
	public void FirstRunShowsZeroThenGrantsAThousandAndTheBonusPanel()
	{
		dfLabel money = Control<dfLabel>("money");
		gd g = money.gameObject.AddComponent<gd>();
		g.gdBegBon = Control<dfPanel>("bonus");
		g.gdBegBon.Hide();
		g.panelToDisable = Control<dfPanel>();
		g.panelToDisable2 = Control<dfPanel>();
		gdsimple simple = Control<dfLabel>("simple").gameObject.AddComponent<gdsimple>();

		// Hiding then showing the money label starts its display, which first reads 0.
		money.Hide();
		money.Show();
		Assert.Equal("0", money.Text);
		// The grant is expected between 1.3 and 1.5 seconds after showing: still 0 at 1.3, then
		// 1000 at 1.5, with the bonus panel shown and both other panels disabled.
		Host.Seconds(1.3f);
		Assert.Equal("0", money.Text);
		Assert.False(g.gdBegBon.IsVisible);
		Host.Seconds(0.2f);
		Assert.Equal("1000", money.Text);
		Assert.Equal(1000, CritV.ggmdbz());
		Assert.True(g.gdBegBon.IsVisible);
		Assert.False(g.panelToDisable.IsEnabled || g.panelToDisable2.IsEnabled);
		// RefreshD is called by hand and is expected to show the new 1000.
		simple.RefreshD();
		Assert.Equal("1000", simple.GetComponent<dfLabel>().Text);

		// With 250 set, a second showing is expected to read 250 and keep it, so the thousand
		// comes once.
		CritV.sgmdb(250);
		money.Hide();
		money.Show();
		Host.Seconds(2);
		Assert.Equal("250", money.Text);
		Assert.Equal(250, CritV.ggmdbz());
	}

	[Fact]
	public void MapDimsLockedLevelsAndPayingUnlocksAndChargesTheSelectedOne()
	{
		// With 600 money and medals 3 and 2 on the first two races of level 0, the completion
		// label is expected to read 55%.
		CritV.sgmdb(600);
		LevelsManager.setMedal(0, GAME_TYPE.RACE, 0, 3);
		LevelsManager.setMedal(0, GAME_TYPE.RACE, 1, 2);
		dfPanel map = Control<dfPanel>("map");
		map.Hide();
		map.gameObject.AddComponent<MapResize>();
		dfCoverflow cf = map.gameObject.AddComponent<dfCoverflow>();
		SelectLocationOnMap loc = map.gameObject.AddComponent<SelectLocationOnMap>();
		loc.levsprites = Sprites();
		loc.locksprites = Sprites();
		loc.locationsprites = Sprites();
		MapRightPanel rp = loc.rp = Control<MapRightPanel>("right");
		rp.mapLocator = loc;
		rp.tlImg = Control<dfSprite>();
		rp.tlLock = Control<dfSprite>();
		rp.title = Control<dfLabel>();
		rp.payPanel = Control<dfPanel>();
		rp.payButton = Control<dfButton>();
		rp.capPanel = Control<dfPanel>("cap").gameObject.AddComponent<CompletionAndPlayPanel>();
		dfLabel done = Control<dfLabel>("done");
		rp.capPanel.itemsToRefresh = new[] { done.gameObject.AddComponent<GetCompletion>() };
		unlLev pay = rp.payButton.gameObject.AddComponent<unlLev>();
		pay.mapLocator = loc;
		pay.rPanel = rp;
		pay.gdcontrol = Control<dfLabel>().gameObject.AddComponent<gd>();
		pay.gdsimplecontrol = Control<dfLabel>().gameObject.AddComponent<gdsimple>();

		// After one frame, the unlocked first level has opacity 1 and no lock; the locked ones
		// have 0.725 and a lock.
		map.Show();
		Host.Frame();
		Assert.Equal(new[] { 1f, .725f, .725f }, Array.ConvertAll(loc.levsprites, s => s.Opacity));
		Assert.Equal(new[] { false, true, true }, Array.ConvertAll(loc.locksprites, s => s.IsVisible));
		Assert.Equal("Green Hills", rp.title.Text);
		Assert.False(rp.payPanel.IsVisible);
		Assert.Equal("55%", done.Text);

		// Setting selectedIndex alone is expected to move the location marker and refill the right
		// panel.
		cf.selectedIndex = 1;
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(loc.locationsprites, s => s.IsVisible));
		Assert.Equal("Rocky Canyon", rp.title.Text);
		Assert.Equal(.725f, rp.tlImg.Opacity);
		Assert.True(rp.tlLock.IsVisible && rp.payPanel.IsVisible && rp.payButton.IsEnabled);
		Assert.False(rp.capPanel.GetComponent<dfPanel>().IsVisible);
		Assert.Equal("Pay $500 to unlock the event", rp.payButton.Text);
		// The click, then the static unlockLev call, pays 500: 600 − 500 = 100 on both money
		// labels. The level unlocks, its lock and pay panel hide, and its completion starts at 0%.
		rp.payButton.SendMessage("OnClick");
		unlLev.unlockLev();
		Assert.Equal(100, CritV.ggmdbz());
		Assert.True(LevelsManager.isLevUnlocked(1));
		Assert.Equal("100", pay.gdcontrol.GetComponent<dfLabel>().Text);
		Assert.Equal("100", pay.gdsimplecontrol.GetComponent<dfLabel>().Text);
		Assert.False(loc.locksprites[1].IsVisible || rp.payPanel.IsVisible);
		Assert.True(rp.capPanel.GetComponent<dfPanel>().IsVisible);
		Assert.Equal("0%", done.Text);

		// Level 2 costs 1500 with 100 in hand: the button is disabled and unlockLev changes
		// neither money nor lock.
		cf.selectedIndex = 2;
		Assert.Equal("You need $1500 to unlock the event", rp.payButton.Text);
		Assert.False(rp.payButton.IsEnabled);
		unlLev.unlockLev();
		Assert.Equal(100, CritV.ggmdbz());
		Assert.False(LevelsManager.isLevUnlocked(2));

		// With MapResize on the map, a width of 410 is expected to give a height of 200, a ratio
		// of 2.05.
		map.Width = 410;
		Assert.Equal(200f, map.Height, 3);
	}

	[Fact]
	public void PilotShopGivesTheFirstSkinSellsTheNextForFiftyAndTheSelectorDressesThePilot()
	{
		GameObject pilot3D = new GameObject("pilot3D");
		TransformHider th = Hider(pilot3D);
		GameObject shopGO = Off("shop");
		dfPanel shopPanel = shopGO.AddComponent<dfPanel>();
		dfCoverflow cf = shopGO.AddComponent<dfCoverflow>();
		ClothesShop shop = shopGO.AddComponent<ClothesShop>();
		// Shop item i is (PILOT_SKIN)i; the selector's items also get their own texture, so the
		// worn skin can be checked by reference.
		shop.pilotSkins = Items<PilotSkins>((p, i) => p.pilotSkin = (PilotSkins.PILOT_SKIN)i);
		shop.label = Control<dfLabel>();
		shop.okBtn = Control<dfButton>();
		shop.cancelBtn = Control<dfButton>();
		shop.th = th;
		shop.cancelBtn.gameObject.AddComponent<CancelTransaction>().th = th;
		PilotSelector sel = Control<dfCoverflow>("selector").gameObject.AddComponent<PilotSelector>();
		sel.getMoreBtn = Control<dfButton>();
		sel.renderer = Control<SkinnedMeshRenderer>("pilot");
		sel.pilotSkins = Items<PilotSkins>((p, i) => { p.pilotSkin = (PilotSkins.PILOT_SKIN)i; p.pilotTexture = new Texture(); });
		sel.clothesShop = shopPanel;
		sel.transformHider = th;
		ClotheTransaction buy = shop.okBtn.gameObject.AddComponent<ClotheTransaction>();
		buy.cf = cf;
		buy.shopPanel = shopPanel;
		buy.pilotSelector = sel;
		buy.th = th;
		buy.gdss = new gdsimple[0];
		buy.gds = new gd[0];

		// With nothing owned, opening offers a free pilot, with cancel hidden and the 3D pilot
		// hidden.
		shopGO.SetActive(true);
		Assert.Equal("Choose your pilot", shop.label.Text);
		Assert.Equal(3, cf.getControls().Count);
		Assert.False(shop.cancelBtn.IsVisible || pilot3D.activeSelf);
		// Index 1 costs nothing and unlocks BLACK; the shop closes, the pilot reappears and the
		// selector dresses it in skin 1.
		cf.selectedIndex = 1;
		buy.SendMessage("OnClick");
		Assert.Equal(0, CritV.ggmdbz());
		Assert.True(PilotSkins.isUnlocked(PilotSkins.PILOT_SKIN.BLACK));
		Assert.False(shopPanel.IsVisible);
		Assert.True(pilot3D.activeSelf);
		// The renderer makes its own Material the first time material is read, so the test
		// compares the texture on it, not the Material.
		Assert.Same(sel.pilotSkins[1].pilotTexture, sel.renderer.material.mainTexture);

		// Reopened with 0, the next skin costs 50 and cannot be bought; cancel brings the pilot
		// back.
		shopPanel.Show();
		Assert.Equal("You don't have 50$...", shop.label.Text);
		Assert.False(shop.okBtn.IsVisible || pilot3D.activeSelf);
		shop.cancelBtn.SendMessage("OnClick");
		Assert.True(pilot3D.activeSelf);

		// With 120, the shop is expected to select skin 2 at 50; buying leaves 120 − 50 = 70 and
		// unlocks PURPLE.
		CritV.sgmdb(120);
		shopPanel.Hide();
		shopPanel.Show();
		Assert.Equal("Buy for 50$", shop.label.Text);
		Assert.Same(shop.pilotSkins[2], cf.getControls()[cf.selectedIndex].GetComponent<PilotSkins>());
		buy.SendMessage("OnClick");
		Assert.Equal(70, CritV.ggmdbz());
		Assert.True(PilotSkins.isUnlocked(PilotSkins.PILOT_SKIN.PURPLE));
		// The selector is expected to list only the two owned skins; picking its second makes
		// PURPLE the worn skin.
		Assert.Equal(2, sel.GetComponent<dfCoverflow>().getControls().Count);
		sel.GetComponent<dfCoverflow>().selectedIndex = 1;
		Assert.Equal(PilotSkins.PILOT_SKIN.PURPLE, PilotSkinsManager.pilotSkin);
		Assert.Same(sel.pilotSkins[2].pilotTexture, sel.renderer.material.mainTexture);

		// A lone skin manager is expected to map CANADIAN to the selector's skin 1 texture.
		PilotSkinsManager m = Control<PilotSkinsManager>();
		m.pilotRenderer = Control<SkinnedMeshRenderer>();
		PilotSkinsManager.pilotSkin = PilotSkins.PILOT_SKIN.CANADIAN;
		m.SetSkin(sel.pilotSkins);
		Assert.Same(sel.pilotSkins[1].pilotTexture, m.pilotRenderer.material.mainTexture);

		// The selector's choice is worn in a level, with the owned bike.
		sel.refresh();
		LevelScene level = Level(GAME_TYPE.RACE);
		Assert.Same(level.pilotSkins[2].pilotTexture, level.pilotRenderer.material.mainTexture);
		Assert.Same(level.bikeSkins[0].bikeFrameTexture, level.frameRenderer.material.mainTexture);
		Assert.Same(level.bikeSkins[0].bikeBackTexture, level.triangleRenderer.material.mainTexture);
	}

	[Fact]
	public void BikeShopGivesTheFirstBikePricesBikesAndWheelsAndTheSelectorPaintsBothWheels()
	{
		GameObject bike3D = new GameObject("bike3D");
		TransformHider th = Hider(bike3D);
		// Wheel i is (WHEEL_SKIN)i with its own texture; the shop and the selector each get their
		// own three.
		Action<WheelSkin, int> wheel = (w, i) => { w.wheelSkin = (WheelSkin.WHEEL_SKIN)i; w.wheelTexture = new Texture(); };
		GameObject shopGO = Off("shop");
		dfPanel shopPanel = shopGO.AddComponent<dfPanel>();
		dfCoverflow cf = shopGO.AddComponent<dfCoverflow>();
		BikesAndWheelsShop shop = shopGO.AddComponent<BikesAndWheelsShop>();
		shop.bikeSkins = Items<BikeSkins>((b, i) => { b.bikeSkin = (BikeSkins.BIKE_SKIN)i; b.bikeFrameTexture = new Texture(); b.bikeBackTexture = new Texture(); });
		shop.wheelSkins = Items(wheel);
		// Skin slots left empty in the inspector.
		Array.Resize(ref shop.bikeSkins, 4);
		Array.Resize(ref shop.wheelSkins, 4);
		shop.label = Control<dfLabel>();
		shop.okBtn = Control<dfButton>();
		shop.cancelBtn = Control<dfButton>();
		shop.th = th;
		WheelSelector sel = Control<dfCoverflow>("selector").gameObject.AddComponent<WheelSelector>();
		sel.getMoreBtn = Control<dfButton>();
		sel.wheelRendererf = Control<MeshRenderer>();
		sel.wheelRendererb = Control<MeshRenderer>();
		sel.wheelSkins = Items(wheel);
		Array.Resize(ref sel.wheelSkins, 4);
		sel.bikeAndWheelsShop = shopPanel;
		sel.transformHider = th;
		BikesAndWheelsTransaction buy = shop.okBtn.gameObject.AddComponent<BikesAndWheelsTransaction>();
		buy.cf = cf;
		buy.shopPanel = shopPanel;
		buy.wheelSelector = sel;
		buy.th = th;
		buy.gdss = new gdsimple[0];
		buy.gds = new gd[0];

		// With no bike owned, three items are listed and a bike is free: index 2 unlocks GREEN at
		// no cost.
		shopGO.SetActive(true);
		Assert.Equal(3, cf.getControls().Count);
		Assert.False(shop.cancelBtn.IsVisible || bike3D.activeSelf);
		cf.selectedIndex = 2;
		Assert.Equal("Choose your bike", shop.label.Text);
		buy.SendMessage("OnClick");
		Assert.True(BikeSkins.isUnlocked(BikeSkins.BIKE_SKIN.GREEN));
		Assert.Equal(0, CritV.ggmdbz());
		Assert.False(shopPanel.IsVisible);
		Assert.True(bike3D.activeSelf);

		// With 250 the list is expected to grow to five; index 0 costs 150 and leaves 100.
		CritV.sgmdb(250);
		shopPanel.Show();
		Assert.Equal(5, cf.getControls().Count);
		Assert.Equal("Buy for 60$", shop.label.Text);
		cf.selectedIndex = 0;
		Assert.Equal("Buy for 150$", shop.label.Text);
		buy.SendMessage("OnClick");
		Assert.Equal(100, CritV.ggmdbz());
		Assert.True(BikeSkins.isUnlocked(BikeSkins.BIKE_SKIN.RED));

		// With 100 left, the 150 item is refused and OK is hidden, while the 60 item at index 2
		// sells: 100 − 60 = 40. YELLOW is unlocked and worn on both wheels.
		shopPanel.Show();
		Assert.Equal("You don't have 150$...", shop.label.Text);
		Assert.False(shop.okBtn.IsVisible);
		cf.selectedIndex = 2;
		Assert.Equal("Buy for 60$", shop.label.Text);
		Assert.True(shop.okBtn.IsVisible);
		buy.SendMessage("OnClick");
		Assert.Equal(40, CritV.ggmdbz());
		Assert.True(WheelSkin.isUnlocked(WheelSkin.WHEEL_SKIN.YELLOW));
		Assert.Equal(WheelSkin.WHEEL_SKIN.YELLOW, WheelSkinsManager.wheelSkin);
		Assert.Same(sel.wheelSkins[1].wheelTexture, sel.wheelRendererf.material.mainTexture);
		Assert.Same(sel.wheelSkins[1].wheelTexture, sel.wheelRendererb.material.mainTexture);

		// A bike skin manager set to GREEN is expected to put shop skin 2's frame and back
		// textures on its two renderers.
		BikeSkinManager m = Control<BikeSkinManager>();
		m.frameRenderer = Control<MeshRenderer>();
		m.triangleRenderer = Control<MeshRenderer>();
		BikeSkinManager.bikeSkin = BikeSkins.BIKE_SKIN.GREEN;
		m.SetSkin(shop.bikeSkins);
		Assert.Same(shop.bikeSkins[2].bikeFrameTexture, m.frameRenderer.material.mainTexture);
		Assert.Same(shop.bikeSkins[2].bikeBackTexture, m.triangleRenderer.material.mainTexture);

		// On a panel, the hider hides the 3D objects while the panel shows.
		dfPanel watched = th.gameObject.AddComponent<dfPanel>();
		watched.Hide();
		Assert.True(bike3D.activeSelf);
		watched.Show();
		Assert.False(bike3D.activeSelf);
	}
}
