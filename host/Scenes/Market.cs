// The host's scene table, the market and decor scenes (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	// The market of cuisine 1 (a scene of the cuisine1/market bundle): the screen (hidden until shown) with
	// its food and equipment tabs, each a scroll list of cards in the order of the cuisine's config, the
	// selected card's panel, the auto machine's offer card and its offer timer.
	static void Market1()
	{
		UIMarket market = Add<UIMarket>("Market");
		market.root = Obj("MarketRoot", market.gameObject);
		MarketProperties p = market.marketProperties = new MarketProperties();
		p.foodButton = UIImage("FoodToggleButton", market.root);
		p.FoodButtonIcon = UIImage("Icon", p.foodButton.gameObject);
		p.AppButton = UIImage("EquipmentsToggleButton", market.root);
		p.AppButtonIcon = UIImage("Icon", p.AppButton.gameObject);
		p.foodPanel_ref = ScrollList("FoodPanel", market.root);
		p.equipments_ref = ScrollList("EquipmentsPanel", market.root);

		GameObject panel = Obj("SelectedItem", market.root);
		GameObject iconFrame = Obj("IconFrame", panel);
		p.icon = UIImage("Icon", iconFrame);
		Obj("UpgradeGlow", iconFrame).SetActive(false);
		market.FoodIconAnim = iconFrame.AddComponent<Animator>();
		// The icon's pop animation raises the upgrade's events (MarketItemPopOut, MarketItemPopIn, MarketItemPopInEnd).
		iconFrame.AddComponent<AnimationButtons>();
		p.AutoMachineIcon = UIImage("AutoMachineIcon", panel);
		p.LockedIconImage = Obj("LockedIcon", panel);
		p.name_Txt = UIText("Name", panel);
		market.textUpgradeLevel = UIText("UpgradeLevel", panel);
		p.XpText = UIText("XP", panel);
		p.earningXP_Txt = UIText("EarningXP", p.XpText.gameObject);
		p.Unlockat_Text = UIText("UnlocksAt", panel);
		p.fullyUpg_Text = UIText("FullyUpgraded", panel);
		p.premiumAdditionalInfo = Obj("PremiumInfo", panel);
		p.premiumCountText = UIText("PremiumCount", p.premiumAdditionalInfo);
		p.premiumGemsFillText = UIText("RefillGems", p.premiumAdditionalInfo);
		p.gainBar = Obj("GainBar", panel);
		p.GainbarText = UIText("Label", p.gainBar);
		p.Currentgain = UIText("Current", p.gainBar);
		p.GainOnUpg = UIText("OnUpgrade", p.gainBar);
		p.PrepBar = Obj("PrepBar", panel);
		p.CurrentPrepTime = UIText("Current", p.PrepBar);
		p.DecPrepTime = UIText("OnUpgrade", p.PrepBar);
		GameObject upgrade = Obj("UpgradeButton", panel, typeof(Button), typeof(Animator));
		p.upgradeButton = upgrade.GetComponent<Button>();
		market.upgradeButton = upgrade.GetComponent<Animator>();
		UIText("Label", upgrade).text = "Upgrade";
		p.coins_Txt = UIText("Coins", upgrade);
		p.gems_Txt = UIText("Gems", upgrade);
		market.ToggleAutoMachine = UIImage("Toggle", Obj("AutoMachineToggle", panel));
		market.ToggleAutoMachine.transform.parent.gameObject.SetActive(false);
		market.ToggleSprites = new[] { new Sprite { name = "ToggleOn" }, new Sprite { name = "ToggleOff" } };
		market.txAutoMachineTimer = UIText("Time", Obj("AutoMachineTimer", panel));
		market.txAutoMachineTimer.transform.parent.gameObject.SetActive(false);

		GameObject buttons = market.ButtonsRoot = Obj("ButtonsRoot", market.root);
		market.decoreButton = ScreenButton("MarketDecorButton", "MarketDecor", buttons);
		market.LevelSelectionButton = ScreenButton("MarketLevelButton", "MarketLevelSelection", buttons);
		market.HomeButtonAnim = ScreenButton("MarketHomeButton", "MarketHome", buttons);

		Transform food = p.foodPanel_ref.transform.GetChild(0).GetChild(0);
		market.foodCard = new List<UIUpgradeCard> { UpgradeCard("Bun_Food_Market", food, "Bun", 1, 4), UpgradeCard("Patty_Food_Market", food, "Patty", 2, 4), UpgradeCard("Cheese_Food_Market", food, "Cheese", 3, 4), UpgradeCard("GulabJamun_Food_Market", food, "GulabJamun", 9, 3) };
		Transform equipments = p.equipments_ref.transform.GetChild(0).GetChild(0);
		market.applianceCard = new List<UIUpgradeCard> { UpgradeCard("Serving Tabletop_Station_Market", equipments, "Serving Tabletop", 1, 4), UpgradeCard("Grill_Station_Market", equipments, "Grill", 3, 4) };
		// The offer's card starts hidden: the code shows it while the offer runs.
		market.offerCard = new List<UIUpgradeCard> { UpgradeCard("Automatic Machine_Station_Market", equipments, "Automatic Machine", 8, 1) };
		market.offerCard[0].gameObject.SetActive(false);

		// The offer's countdown: a timer of its own (its key: item 8, instance 1) of the offer's 30 minutes, that expires the offer.
		meTimer offerTimer = market.ref_AutoMachineTimer = Obj("AutoMachineOfferTimer", market.gameObject, typeof(meTimer)).GetComponent<meTimer>();
		offerTimer.itemID = 8;
		offerTimer.instanceID = "1";
		offerTimer.BuildingGen_Time = 1800;
		market.root.SetActive(false);
	}

	/// <summary>A screen's button: its tap animation, whose end event goes where its parent's name says.</summary>
	static Animator ScreenButton(string name, string parentName, GameObject bar)
	{
		return Obj(name, Obj(parentName, bar), typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
	}

	/// <summary>A scroll list: the ScrollRect, its viewport (child 0) and the content the cards go in (its child 0).</summary>
	static GameObject ScrollList(string name, GameObject parent)
	{
		GameObject list = Obj(name, parent, typeof(ScrollRect));
		list.GetComponent<ScrollRect>().content = (RectTransform)Obj("Content", Obj("Viewport", list)).transform;
		return list;
	}

	/// <summary>
	/// A market card: a button showing the item's thumbnail, lock, NEW tag, highlight and one mark a level
	/// reached; its name and ID and a sprite a level as the inspector holds them.
	/// </summary>
	static UIUpgradeCard UpgradeCard(string objectName, Transform list, string item, int id, int levels)
	{
		GameObject go = Obj(objectName, list.gameObject, typeof(UIUpgradeCard), typeof(Button));
		UIUpgradeCard card = go.GetComponent<UIUpgradeCard>();
		card.cardDetails = new CardDetails { Name = item, ID = id, Thumbnail = UIImage("Thumbnail", go) };
		card.lockIcon = UIImage("Lock", go);
		card.NewTag = UIImage("NewTag", go);
		card.Highlighter = Obj("Highlighter", go);
		card.unlockSlotIcon = Obj("UnlockSlot", go);
		card.upgHighlighter = new GameObject[levels];
		card.upgradeSprites = new Sprite[levels];
		for (int i = 0; i < levels; i++)
		{
			card.upgHighlighter[i] = Obj("Level" + (i + 1), go);
			card.upgHighlighter[i].SetActive(false);
			card.upgradeSprites[i] = new Sprite { name = item + "_" + i };
		}
		return card;
	}

	static Image UIImage(string name, GameObject parent)
	{
		return Obj(name, parent, typeof(Image)).GetComponent<Image>();
	}

	// The decor of cuisine 1 (a scene of the cuisine1/decore bundle): the screen (hidden until shown) with the
	// stats bars and the item stats popup (hidden until opened), and the scroll list of the cuisine's decor
	// (DecoreIDdatas1: a table and a lamp, one instance each).
	static void Decore1()
	{
		UIDecore decor = Add<UIDecore>("Decor");
		decor.root = Obj("DecorRoot", decor.gameObject);
		GameObject buttons = decor.ButtonsRoot = Obj("ButtonsRoot", decor.root);
		decor.MarketButtonAnim = ScreenButton("DecorMarketButton", "DecorMarket", buttons);
		decor.LevelSelectionButtonAnim = ScreenButton("DecorLevelButton", "DecorLevel", buttons);
		decor.HomeButtonAnim = ScreenButton("DecorHomeButton", "DecorHome", buttons);
		decor.statepanel = Obj("StatePanel", decor.root, typeof(Animator));
		decor.DecorStateAnim = decor.statepanel.GetComponent<Animator>();
		decor.ExtraClients_text = UIText("ExtraClients", decor.statepanel);
		decor.Customer_waitingTime_text = UIText("CustomerWaitingTime", decor.statepanel);
		decor.TipAmountInc_text = UIText("TipAmount", decor.statepanel);
		decor.TipTimeInc_text = UIText("TipTime", decor.statepanel);
		// The decor items stay live while the screen is hidden (their upgrade timers run on), so their list
		// is beside the screen's root.
		decor.decoreRect = Obj("DecorList", decor.gameObject, typeof(ScrollRect)).GetComponent<ScrollRect>();
		decor.decorContent = Obj("Content", decor.decoreRect.gameObject);
		decor.decoreRect.content = (RectTransform)decor.decorContent.transform;
		decor.Particalesystem = Obj("UpgradeParticles", decor.root);

		meDecoreController table = DecorController("Table", 1, decor.decorContent);
		meDecoreController lamp = DecorController("Lamp", 2, decor.decorContent);
		decor.decoreControllers = new List<meDecoreController> { table, lamp };
		decor.decoreCards = new[] { DecorItem(table, 1), DecorItem(lamp, 1) };
		decor.affectedParameters = new List<affectedData>
		{
			new affectedData { affctedParam = statsParam.customerWaitingTime, associatedDecoreControllers = new List<meDecoreController> { table } },
			new affectedData { affctedParam = statsParam.TipAmountIncreased, associatedDecoreControllers = new List<meDecoreController> { table } },
			new affectedData { affctedParam = statsParam.TipTimeIncreased, associatedDecoreControllers = new List<meDecoreController> { lamp } },
			new affectedData { affctedParam = statsParam.ExtraClient, associatedDecoreControllers = new List<meDecoreController> { lamp } }
		};

		decor.StatsPopup = Obj("Stats_Panel", decor.root);
		DecoreStatsPopup stats = decor.PopupStats = new DecoreStatsPopup();
		// Its open and close animations' end events read the parent's name.
		GameObject popup = Obj("StatsPopUp", decor.StatsPopup, typeof(Animator), typeof(AnimationButtons));
		stats.DecorAnim = popup.GetComponent<Animator>();
		stats.Name = UIText("Name", popup);
		stats.XPValue = UIText("Value", Obj("XP", popup));
		stats.ItemImage = UIImage("Item", popup);
		stats.upgradeSlots = new GameObject[3];
		for (int i = 0; i < stats.upgradeSlots.Length; i++)
			stats.upgradeSlots[i] = UpgradeMark("Slot" + (i + 1), popup);
		stats.TimerText = UIText("Timer", popup);
		stats.CoinsText = UIText("Coins", popup);
		stats.GemsText = UIText("Gems", popup);
		stats.upgradeButton = Obj("UpgradeButton", popup, typeof(Button)).GetComponent<Button>();
		stats.upgradeWithGemsButton = FinishNowButton(popup);
		stats.upgradeWatchVideoButton = Obj("VideoButton", popup, typeof(Button)).GetComponent<Button>();
		stats.Particalesystem = Obj("Particles", popup);
		stats.OverallPerc = UIText("Overall", popup);
		stats.OverallFill = UIImage("OverallFill", popup);
		decor.StatsPopup.SetActive(false);
		decor.root.SetActive(false);
	}

	/// <summary>A decor controller: the decor's ID and name and its art for each of its three upgrades.</summary>
	static meDecoreController DecorController(string name, int id, GameObject list)
	{
		meDecoreController controller = Obj(name, list, typeof(meDecoreController)).GetComponent<meDecoreController>();
		controller.decoreProperties = new decoreItemProperties { ID = id, name = name, upgradeAssets = new[] { new Sprite { name = name + "1" }, new Sprite { name = name + "2" }, new Sprite { name = name + "3" } } };
		return controller;
	}

	/// <summary>
	/// A decor item (an instance of its controller's decor) with its own timer: its art (child 0) and pop
	/// animator (child 1), name, shadow, three level dots, its buttons (select, upgrade, finish with gems,
	/// watch a video, info), cost and timer texts.
	/// </summary>
	static meDecoreItem DecorItem(meDecoreController controller, int instance)
	{
		GameObject go = Obj(controller.name + instance, controller.gameObject, typeof(meDecoreItem), typeof(Image), typeof(meTimer));
		meDecoreItem item = go.GetComponent<meDecoreItem>();
		// Unassigned: the item takes its own timer itself, and makes itself the timer's item then.
		item.timerRef = None<meTimer>();
		Obj("Art", go);
		Obj("Pop", go, typeof(Animator));
		item.cardDetails = new DecoreCard { instanceID = instance };
		item.DecoreName = Obj("Name", go, typeof(Text));
		item.Shadow = Obj("Shadow", go);
		GameObject dots = Obj("Dots", go, typeof(Button));
		dots.GetComponent<Button>().enabled = false;
		for (int i = 0; i < 3; i++)
			item.cardDetails.upgradeDots.Add(UpgradeMark("Dot" + (i + 1), dots));
		item.but = Obj("SelectButton", go, typeof(Button)).GetComponent<Button>();
		item._upgradeButton = Obj("UpgradeButton", go, typeof(Button), typeof(Animator)).GetComponent<Button>();
		item._finishWithGems = FinishNowButton(go);
		item._watchVideo = Obj("VideoButton", go, typeof(Button)).GetComponent<Button>();
		item.infoButton = Obj("InfoButton", go);
		item.FreeText = Obj("FreeText", go);
		item.FreeText.SetActive(false);
		item.cardDetails.coinsText = UIText("Coins", go);
		item.cardDetails.GemText = UIText("Gems", go);
		item.cardDetails.timerText = UIText("Timer", go);
		item.cardDetails.timerText_repos = UIText("TimerRunning", go);
		return item;
	}

	/// <summary>A level mark: its fill (child 0) is shown for each level reached.</summary>
	static GameObject UpgradeMark(string name, GameObject parent)
	{
		GameObject mark = Obj(name, parent);
		UIImage("Fill", mark).gameObject.SetActive(false);
		return mark;
	}

	/// <summary>The finish-now button: its gem icon (child 0) and its gem cost (child 1).</summary>
	static Button FinishNowButton(GameObject parent)
	{
		GameObject button = Obj("FinishWithGemsButton", parent, typeof(Button));
		UIImage("Icon", button);
		UIText("Cost", button);
		return button.GetComponent<Button>();
	}
}
