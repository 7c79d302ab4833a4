// The host's scene table, level selection and the pre-level screen (in Main) (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	static void LevelSelectionScreens(UIRoot root)
	{
		LevelSelection(root);
		PreLevelSelect();
	}

	/// <summary>
	/// The level selection (hidden until shown): the level list in its scroll view, the top and bottom
	/// bars with the Home, Decor, Market and Task buttons (each under the parent whose name its
	/// animation event reads), the input blockers and the chest popup; its rate-us popup is UIRoot's
	/// feedback popup.
	/// </summary>
	static void LevelSelection(UIRoot root)
	{
		UILevelSelection levels = Add<UILevelSelection>("LevelSelection");
		levels.numberOfLevels = 5;
		levels.atElement = 3;
		levels.LevelButton = LevelButton();
		levels.root = Obj("LevelSelectionRoot", levels.gameObject, typeof(Animator), typeof(AnimationButtons));
		levels.root.SetActive(false);
		levels.levelSelectionAnim = levels.root.GetComponent<Animator>();
		levels.BackgroundImage = Obj("Background", levels.root, typeof(Image)).GetComponent<Image>();
		levels.BackgroundImage.gameObject.SetActive(false);
		levels.LevelSCroll = Obj("LevelScroll", levels.root, typeof(ScrollRect)).GetComponent<ScrollRect>();
		levels.levelRoot = Obj("Levels", levels.LevelSCroll.gameObject);
		levels.LevelSCroll.content = (RectTransform)levels.levelRoot.transform;
		levels.TopButtons = Obj("TopButtons", levels.root);
		levels.textWorldname = Obj("WorldName", levels.TopButtons, typeof(Text)).GetComponent<Text>();
		levels.Bottombuttons = Obj("BottomButtons", levels.root);
		levels.homeButton = BarButton("LevelHomeButton", "Homelvl", levels.Bottombuttons);
		levels.deCoreButton = BarButton("LevelDecorButton", "Decorlvl", levels.Bottombuttons);
		levels.marketButton = BarButton("LevelMarketButton", "Marketlvl", levels.Bottombuttons);
		levels.TaskButton = BarButton("LevelTaskButton", "Tasklvl", levels.Bottombuttons);
		levels.disableImage = Obj("DisableImage", levels.root);
		levels.disableImage1 = Obj("DisableImage1", levels.root);
		levels.disableImage2 = Obj("DisableImage2", levels.root);
		levels.disableImage.SetActive(false);
		levels.disableImage1.SetActive(false);

		// The chest popup: its animator's events open and close it; the chest's skeleton with its tap
		// button as child 0, the shine and burst it turns on as its siblings 1 and 2, the coins text.
		GameObject chestPopup = Obj("ChestPopup", levels.root, typeof(Animator), typeof(AnimationButtons));
		levels.ChestAnim = chestPopup.GetComponent<Animator>();
		GameObject chest = Obj("Chest", chestPopup, typeof(meAnimationGraphicEvents), typeof(Spine.Unity.SkeletonGraphic));
		chest.GetComponent<Spine.Unity.SkeletonGraphic>().animationNames = new[] { "idle", "collect", "open", "disappear" };
		levels.Chest = chest.GetComponent<meAnimationGraphicEvents>();
		Obj("ChestButton", chest, typeof(Button), typeof(Image)).GetComponent<Button>().interactable = false;
		Obj("ChestShine", chestPopup).SetActive(false);
		Obj("ChestBurst", chestPopup).SetActive(false);
		levels.textChestWin = Obj("ChestWinText", chestPopup, typeof(Text)).GetComponent<Text>();
		levels.textChestWin.gameObject.SetActive(false);

		levels.RateusPopup = root.UiFeedBack;
	}

	/// <summary>A bottom-bar button: its animator and the animation event handler, under its named parent.</summary>
	static Animator BarButton(string name, string parentName, GameObject bar)
	{
		return Obj(name, Obj(parentName, bar), typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
	}

	/// <summary>
	/// The level button prefab: child 0 the stars over their base, children 1 to 3 the chest's closed,
	/// open and shadow objects (the closed one holds the chest that disappears and the idle one), then
	/// the master-chef icon, the lock with its glow and the level number.
	/// </summary>
	static GameObject LevelButton()
	{
		GameObject button = Obj("LevelButton", null, typeof(UILevel), typeof(Button), typeof(Image));
		UILevel level = button.GetComponent<UILevel>();
		GameObject stars = Obj("Stars", button, typeof(Animator));
		level.StarsAnim = stars.GetComponent<Animator>();
		level.starBase = Obj("StarBase", stars);
		level.stars = new[] { Obj("Star1", stars), Obj("Star2", stars), Obj("Star3", stars) };
		GameObject closed = Obj("ClosedChest", button);
		GameObject chest = Obj("Chest", closed);
		Obj("ChestDisappear", chest, typeof(meAnimationGraphicEvents), typeof(Spine.Unity.SkeletonGraphic));
		chest.GetComponentInChildren<Spine.Unity.SkeletonGraphic>().animationNames = new[] { "idle", "collect", "open", "disappear" };
		Obj("ChestIdle", chest);
		Obj("OpenChest", button);
		Obj("ChestShadow", button);
		level.MasterChefIcon = Obj("MasterChefIcon", button);
		level.LockedIcon = Obj("LockedIcon", button);
		Obj("Lock", level.LockedIcon);
		Obj("LockGlow", level.LockedIcon).SetActive(false);
		level.levelNo_Text = Obj("LevelNo", button, typeof(Text)).GetComponent<Text>();
		level.deactivatedState = new Sprite { name = "LevelButtonOpen" };
		level.activatedState = new Sprite { name = "LevelButtonLocked" };
		Engine.Prefab(button);
		// Set only on the chest levels' buttons, by the level selection; no effect until one glows.
		level.ClosedChest = null;
		level.OpenChest = null;
		level.chestShadow = null;
		level.TempVFX = null;
		return button;
	}

	/// <summary>
	/// The pre-level screen (hidden until shown): the level number, the row of three boosters (each an
	/// icon with its video-cooldown meTimer, button, count and plus sign, and a locked icon with its
	/// unlock-level text), the booster popup (buy with gems, watch a video, its cooldown), the
	/// equipped booster, and the Play and Close buttons under a parent named for the pre-level.
	/// </summary>
	static void PreLevelSelect()
	{
		UIPreLevelSelect preLevel = Add<UIPreLevelSelect>("PreLevelSelect");
		preLevel.root = Obj("PreLevelRoot", preLevel.gameObject, typeof(Animator), typeof(AnimationButtons));
		preLevel.root.SetActive(false);
		preLevel.PreLevelAnim = preLevel.root.GetComponent<Animator>();
		// The level's HUD (Gameplay.cs), which pause and leaving a level hide and show.
		preLevel.InGameHUD = sInGameHud;
		preLevel.highlightSprite = new Sprite { name = "BoosterHighlight" };
		preLevel.deHighlightSprite = new Sprite { name = "BoosterNormal" };
		preLevel.SelectedBoosterSprite = new[] { new Sprite { name = "HypnoTip" }, new Sprite { name = "TakeAway" }, new Sprite { name = "AssistPriya" } };

		GameObject row = Obj("Boosters", preLevel.root);
		preLevel.boosters_Panel = row;
		preLevel.SelectText = Obj("SelectText", row);
		int count = 3;
		preLevel.BoosterIcons = new GameObject[count];
		preLevel.BoosterLocekdIcons = new GameObject[count];
		preLevel.BoosterUnlocked = new Image[count];
		preLevel.Booster_Buttons = new List<Button>();
		preLevel.CountText = new Text[count];
		preLevel.TxtBoosterUnlockLevel = new Text[count];
		preLevel.AnimBoosterSelected = new Animator[count];
		preLevel.AnimCurves = new animationCurve[count];
		preLevel.PlusIcons = new GameObject[count];
		preLevel.CountRoot = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject slot = Obj("Booster" + (i + 1), row);
			GameObject icon = Obj("BoosterIcon", slot, typeof(meTimer), typeof(Button), typeof(Image), typeof(Animator), typeof(animationCurve));
			Obj("Glow", icon);
			Obj("NewBadge", icon).SetActive(false);
			preLevel.BoosterIcons[i] = icon;
			preLevel.BoosterUnlocked[i] = icon.GetComponent<Image>();
			preLevel.Booster_Buttons.Add(icon.GetComponent<Button>());
			preLevel.AnimBoosterSelected[i] = icon.GetComponent<Animator>();
			preLevel.AnimCurves[i] = icon.GetComponent<animationCurve>();
			preLevel.CountRoot[i] = Obj("Count", icon);
			preLevel.CountText[i] = Obj("CountText", preLevel.CountRoot[i], typeof(Text)).GetComponent<Text>();
			preLevel.PlusIcons[i] = Obj("Plus", icon);
			// The button's on-click, as set in the inspector: select this booster, then toggle its icon.
			int booster = i + 1;
			Image image = preLevel.BoosterUnlocked[i];
			icon.GetComponent<Button>().onClick.AddListener(() => { preLevel.onBoosterSelect(booster); preLevel.setHighlighter(image); });
			GameObject locked = Obj("BoosterLocked", slot);
			Obj("LockOpen", locked).SetActive(false);
			Obj("Lock", locked);
			preLevel.BoosterLocekdIcons[i] = locked;
			preLevel.TxtBoosterUnlockLevel[i] = Obj("UnlockText", locked, typeof(Text)).GetComponent<Text>();
		}

		// The booster popup: its animator's close event (under "Booster PanelRoot") hides the panel.
		preLevel.selectedBooster_Panel = Obj("Booster PanelRoot", preLevel.root);
		preLevel.selectedBooster_Panel.SetActive(false);
		GameObject popup = Obj("BoosterPopup", preLevel.selectedBooster_Panel, typeof(Animator), typeof(AnimationButtons));
		preLevel.BoosterPopupAnim = popup.GetComponent<Animator>();
		preLevel.PreLevelSelection_Config = new PreLevelSelect_Data
		{
			LevelNo_Text = Obj("LevelNo", preLevel.root, typeof(Text)).GetComponent<Text>(),
			boosterName = Obj("BoosterName", popup, typeof(Text)).GetComponent<Text>(),
			boosterDescription = Obj("BoosterDescription", popup, typeof(Text)).GetComponent<Text>(),
			boosterIcon = Obj("BoosterIcon", popup, typeof(Image)).GetComponent<Image>(),
			boosterNames = new List<string> { "Hypno Tip", "Take Away", "Assist Priya" },
			boosterDescriptions = new List<string>
			{
				"Every customer is happy and tips the most.",
				"Couriers come in for extra orders and the level gets 36 more seconds.",
				"Priya serves orders for you."
			},
			boosterID = new List<int> { 1, 2, 3 }
		};
		preLevel.notavailable = Obj("NotAvailable", popup);
		preLevel.use = Obj("Use", popup);
		preLevel.remove = Obj("Remove", popup);
		preLevel.buttonVideoFree = Obj("VideoFree", popup);
		preLevel.buttonVideoGems1 = GemsButton("BuyWithGems", popup);
		preLevel.buttonVideoTimer = Obj("VideoTimer", popup);
		preLevel.buttonVideoTimer.SetActive(false);
		preLevel.timerVideotext = Obj("TimerText", preLevel.buttonVideoTimer, typeof(Text)).GetComponent<Text>();
		preLevel.buttonVideoGems2 = GemsButton("BuyWithGemsWhileTimer", popup);
		preLevel.buttonVideoGems2.SetActive(false);
		preLevel.boosterGemCostText = Obj("GemCost", popup, typeof(Text)).GetComponent<Text>();

		GameObject selected = Obj("SelectedBooster", preLevel.root);
		preLevel.SelectedBoosteriMAGE = Obj("Icon", selected, typeof(Image)).GetComponent<Image>();
		preLevel.SelectedBoosterSpriteCount = Obj("Count", selected, typeof(Text)).GetComponent<Text>();

		GameObject buttons = Obj("PreLevelButtons", preLevel.root);
		preLevel.PlayAnim = Obj("PreLevelPlay", buttons, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
		preLevel.CloseAnim = Obj("PreLevelClose", buttons, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
	}

	/// <summary>A buy-with-gems button: its icon, then the price text as child 1.</summary>
	static GameObject GemsButton(string name, GameObject parent)
	{
		GameObject button = Obj(name, parent);
		Obj("GemIcon", button);
		Obj("Price", button, typeof(Text));
		return button;
	}
}
