// The host's scene table, the world map and the loading between it and a cuisine (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	// The world map: an island button for each cuisine, the cuisine popup (stats, daily income, Enter),
	// the locked-cuisine popup (buy) and the coming-soon popup; the popups start hidden.
	static void Game()
	{
		// The map gets three islands, one per cuisine, each with an Image, an Animator and an
		// AnimationButtons. Their images, animators and CuisineInfos entries are added to three
		// parallel lists in the same order, so Cuisine1 sits at index 0 of CuisinesIslands,
		// worldPlayButton and CuisineInfo.
		UIWorldMap map = Add<UIWorldMap>("WorldMap");
		map.CuisineInfo = new List<CuisineInfos>();
		List<Image> islands = new List<Image>();
		List<Animator> playButtons = new List<Animator>();
		// The counter runs from 1 to 3, so objects are named Cuisine1 to Cuisine3, while their
		// list indices run from 0 to 2.
		for (int i = 1; i <= 3; i++)
		{
			GameObject island = Obj("Cuisine" + i, map.gameObject, typeof(Image), typeof(Animator), typeof(AnimationButtons));
			islands.Add(island.GetComponent<Image>());
			playButtons.Add(island.GetComponent<Animator>());
			// Each island's lock icon starts hidden, and its CuisineInfos entry holds a reference
			// to it.
			GameObject lockIcon = Obj("LockIcon", island);
			lockIcon.SetActive(false);
			map.CuisineInfo.Add(new CuisineInfos { CapImage = Obj("Cap", island, typeof(Image)).GetComponent<Image>(), StatusIcon = Obj("Status", island, typeof(Image)).GetComponent<Image>(), LockIcon = lockIcon });
		}
		// The lists are turned into arrays only after the loop, so each array holds all three
		// islands in the order they were built.
		map.CuisinesIslands = islands.ToArray();
		map.worldPlayButton = playButtons.ToArray();
		// WorldPopUp also sets the map's PlayingCuisineName, EnterClicked and closeclicked, so the
		// map's fields are filled while the popup is built. The popup is hidden only after it is
		// complete.
		map.worldPopUp = WorldPopUp(map);
		map.worldPopUp.SetActive(false);

		// The wrapper CuisineLockedPopup is the object that starts hidden. Its child LockedPopUp
		// carries the Animator and AnimationButtons, so the animated object's parent is the
		// wrapper.
		map.CuisineLockedPopup = Obj("CuisineLockedPopup", map.gameObject);
		GameObject locked = Obj("LockedPopUp", map.CuisineLockedPopup, typeof(Animator), typeof(AnimationButtons));
		map.LockedAnimation = locked.GetComponent<Animator>();
		map.LockedCuisineName = UIText("CuisineName", locked);
		map.LockedButtons = Obj("LockedButtons", locked);
		// The XP, coin and gem requirement texts sit under LockedButtons, while the unlock text
		// sits under PurchaseButtons.
		map.cuisine_ReqXP = UIText("ReqXP", map.LockedButtons);
		map.cuisine_ReqCoins = UIText("ReqCoins", map.LockedButtons);
		map.cuisine_ReqGems = UIText("ReqGems", map.LockedButtons);
		map.PurchaseButtons = Obj("PurchaseButtons", locked);
		map.CuisinesUnlockText = UIText("UnlockText", map.PurchaseButtons);
		// The close button gets an Animator and AnimationButtons but no UI Button, unlike the
		// Enter button built in WorldPopUp.
		map.LockedCloseClicked = Obj("LockedCloseButton", locked, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
		map.CuisineLockedPopup.SetActive(false);

		// The coming-soon popup follows the same pattern: a hidden wrapper around an animated
		// child that holds the name, the description and the close button.
		map.CuisineComingSoonPopup = Obj("CuisineComingSoonPopup", map.gameObject);
		GameObject soon = Obj("ComingSoonPopUp", map.CuisineComingSoonPopup, typeof(Animator), typeof(AnimationButtons));
		map.ComingSoonAnimation = soon.GetComponent<Animator>();
		map.ComingSoonCuisineName = UIText("CuisineName", soon);
		map.ComingSoonCuisineDesc = UIText("Description", soon);
		map.ComingSoonClicked = Obj("ComingSoonCloseButton", soon, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
		map.CuisineComingSoonPopup.SetActive(false);
	}

	/// <summary>The cuisine popup: name, stars, daily income with its claim button and timer, kitchen and decor stats, Enter and close.</summary>
	static GameObject WorldPopUp(UIWorldMap map)
	{
		GameObject go = Obj("WorldPopUp", map.gameObject, typeof(UIWorldPopUp), typeof(meTimer), typeof(Animator), typeof(AnimationButtons));
		UIWorldPopUp popup = go.GetComponent<UIWorldPopUp>();
		// A TotalSec of 3600 is 60 × 60, one hour if the value counts seconds.
		popup.TotalSec = 3600;
		popup.CuisineName = UIText("CuisineName", go);
		// The map's PlayingCuisineName and the popup's CuisineName are the same Text, so setting
		// either one changes the popup's title.
		map.PlayingCuisineName = popup.CuisineName;
		popup.TotalStars_count = UIText("TotalStars", go);
		popup.reward_amount = UIText("RewardAmount", go);
		popup.claimbutton = Obj("ClaimButton", go, typeof(Animator), typeof(AnimationButtons));
		popup.progressbar = Obj("ProgressBar", go);
		popup.ClaimTimerBar = Obj("TimerBar", popup.progressbar, typeof(Slider)).GetComponent<Slider>();
		popup.ClaimtimerText = UIText("TimerText", popup.progressbar);
		popup.TaskPercentageText = UIText("TaskPercentage", go);

		popup.kitchen_states = Obj("KitchenStats", go);
		popup.DishPriceInc_text = UIText("DishPriceInc", popup.kitchen_states);
		popup.CookingTime_text = UIText("CookingTime", popup.kitchen_states);
		popup.kitchenUp_FillText = UIText("KitchenUpgrade", popup.kitchen_states);
		// DecorStats gets its own meTimer besides the popup's. It starts hidden, while
		// KitchenStats stays shown.
		popup.decore_states = Obj("DecorStats", go, typeof(meTimer));
		popup.ExtraClients_text = UIText("ExtraClients", popup.decore_states);
		popup.Customer_waitingTime_text = UIText("CustomerWaitingTime", popup.decore_states);
		popup.TipAmountInc_text = UIText("TipAmountInc", popup.decore_states);
		popup.TipTimeInc_text = UIText("TipTimeInc", popup.decore_states);
		popup.DecoreUp_FillText = UIText("DecorUpgrade", popup.decore_states);
		popup.decore_states.SetActive(false);

		GameObject market = Obj("MarketButton", go, typeof(Animator));
		popup.MarketButtonAnim = market.GetComponent<Animator>();
		// Both buttons have a child named Notification, so finding one by name has to start from
		// its button.
		popup.MarketNotification = Obj("Notification", market, typeof(Image)).GetComponent<Image>();
		GameObject decor = Obj("DecorButton", go, typeof(Animator));
		popup.DecoreButtonAnim = decor.GetComponent<Animator>();
		popup.DecorNotificatiom = Obj("Notification", decor, typeof(Image)).GetComponent<Image>();

		// The tutorial's FTUE_Enter step finds this button by the name EnterButton, so renaming it
		// breaks that step.
		map.EnterClicked = Obj("EnterButton", go, typeof(Animator), typeof(AnimationButtons), typeof(Button)).GetComponent<Animator>();
		map.closeclicked = Obj("CloseButton", go, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
		return go;
	}

	static Text UIText(string name, GameObject parent)
	{
		return Obj(name, parent, typeof(Text)).GetComponent<Text>();
	}

	// The loading screen between the world map and a cuisine, with its bundle-failed popup.
	static void IntermediateLoading()
	{
		IntermediateLoad loading = Add<IntermediateLoad>("IntermediateLoad");
		loading.constLoadTime = 3f;
		loading.waitTime = 10f;
		loading.homeButton = Obj("HomeButton", loading.gameObject);
		loading.homeButton.SetActive(false);
		loading.slowInternetWarning = UIText("SlowInternetWarning", loading.gameObject);
		loading.slowInternetWarning.gameObject.SetActive(false);
		loading.stateText = UIText("State", loading.gameObject);
		// percentSlider is filled with a Text, not a Slider.
		loading.percentSlider = UIText("Percent", loading.gameObject);
		// The bundle-failed popup is a UIGeneralPopUps built outside Popups. Only root and
		// EnterButton are set, and its root is a child named PopUp rather than the object itself.
		UIGeneralPopUps failed = Add<UIGeneralPopUps>("BundleFailedPopUpRoot");
		failed.root = Obj("PopUp", failed.gameObject);
		failed.EnterButton = Obj("OkButton", failed.root, typeof(Animator)).GetComponent<Animator>();
		failed.root.SetActive(false);
		loading.bundleFailedPopUp = failed;
	}

	// The cuisine scenes, loadable once their bundles are loaded.
	static void CuisineScenes()
	{
		// Each key maps a scene name to the method that builds that scene; IntermediateLoading is
		// registered here alongside the cuisine scenes.
		SceneManager.sceneTable["IntermediateLoading"] = IntermediateLoading;
		SceneManager.sceneTable["Geometry1"] = Geometry1;
		SceneManager.sceneTable["Market1"] = Market1;
		SceneManager.sceneTable["Decore1"] = Decore1;
	}
}
