// The host's scene table, tasks, settings, credits, the general popups, audio and the debug panel (in Main)
// (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static void MenuScreens()
	{
		TaskScreen(Add<UITasks>("UITasks"));
		Settings();
		Add<UIDebug>("Debug");
	}

	/// <summary>
	/// The settings: the settings button (shown), its panel (hidden until shown) with the popup's
	/// animator, the close button, the on/off roots of each toggle, and the credits the credits button
	/// shows. An animated object's events go to the AnimationButtons beside it, which reads its parent's
	/// name: the button's under "Settings", the panel's under "SettingPanel".
	/// </summary>
	static void Settings()
	{
		UISettings settings = Add<UISettings>("Settings");
		settings.SettingButtonAnim = Animated("SettingButton", settings.gameObject, typeof(UnityEngine.UI.Button));
		settings.root = Hidden("SettingPanel", settings.gameObject);
		settings.SettingPanelAnim = Animated("SettingPanelPopup", settings.root);
		settings.CloseButtonAnim = Animated("SettingCloseButton", settings.root, typeof(UnityEngine.UI.Button));
		GameObject sound = Obj("SoundToggle", settings.root), music = Obj("MusicToggle", settings.root), notification = Obj("NotificationToggle", settings.root);
		settings.SoundToggleRootOn = Obj("On", sound);
		settings.SoundToggleRootOff = Obj("Off", sound);
		settings.MusicToggleRootOn = Obj("On", music);
		settings.MusicToggleRootOff = Obj("Off", music);
		settings.NotificationToggleRootOn = Obj("On", notification);
		settings.NotificationToggleRootOff = Obj("Off", notification);
		settings.feedbackURL = "https://studio.example/feedback";
		settings.moreGamesURL = "https://studio.example/games";
		settings.rateGamesURL = "market://details?id=com.example.kitchengame";
		// The credits button shows the credits' root, which scrolls its content while shown.
		UICredits credits = Add<UICredits>("Credits");
		credits.root = Hidden("CreditsRoot", credits.gameObject);
		credits.content = (RectTransform)Obj("Content", credits.root).transform;
		credits.speed = 60f;
		settings.CreditsScreen = credits.root;
	}

	/// <summary>An object with an animator and the AnimationButtons its animation events call.</summary>
	static Animator Animated(string name, GameObject parent, params Type[] more)
	{
		GameObject go = Obj(name, parent, typeof(Animator), typeof(AnimationButtons));
		foreach (Type t in more)
			go.AddComponent(t);
		return go.GetComponent<Animator>();
	}

	/// <summary>An object under a parent, hidden until the code shows it.</summary>
	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// UIRoot's general popups, hidden. Each is told apart by its object's name, and is its own root: its
	/// close hides the object itself and manualShow shows the root again. Under "GeneralPopup" the
	/// popup's animator (named after the popup + "Anim"), whose open and close events find the popup as
	/// their grandparent, the Enter button (+ "Enter"), and under "GeneralClose" the close button
	/// (+ "Close"), whose event closes every general popup.
	/// </summary>
	static void Popups(UIRoot root)
	{
		Dictionary<string, string> names = new Dictionary<string, string>
		{
			{ "UILevelUP", "UILevelUPRoot" }, { "UICuisineLevelUp", "UILevelUP_unlockCuisineRoot" }, { "UIAds", "NoAdsPopUpRoot" },
			{ "UIConnection", "ConnectionPopUpRoot" }, { "UINoCoins", "NoCoinsPopUpRoot" }, { "UINoJems", "NoDiamondPopUpRoot" },
			{ "UIOffer", "OfferPopUpRoot" }, { "UIQuit", "QuitPopUpRoot" }, { "UiFeedBack", "FeedBackPopUpRoot" },
			{ "UIInfo", "StateInfoPopUpRoot" }, { "UIOfferAutoMachine", "AutoMachineOfferPopUp" }
		};
		foreach (System.Reflection.FieldInfo f in typeof(UIRoot).GetFields())
			if (f.FieldType == typeof(UIGeneralPopUps))
			{
				UIGeneralPopUps popup = Add<UIGeneralPopUps>(names[f.Name]);
				popup.root = popup.gameObject;
				GameObject panel = Obj("GeneralPopup", popup.gameObject);
				popup.popupAnim = Animated(popup.name + "Anim", panel);
				popup.EnterButton = Animated(popup.name + "Enter", panel, typeof(UnityEngine.UI.Button));
				popup.closeAnim = Animated(popup.name + "Close", Obj("GeneralClose", panel), typeof(UnityEngine.UI.Button));
				popup.levelUpCoins = Obj("Coins", popup.gameObject, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
				popup.levelUpGems = Obj("Gems", popup.gameObject, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
				popup.LableText = Obj("Label", popup.gameObject, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
				popup.gameObject.SetActive(false);
				f.SetValue(root, popup);
			}
	}

	/// <summary>
	/// The audio controller: its own source plays the effects, GameBG_Main the music, one level-select
	/// track a cuisine.
	/// </summary>
	static void Audio()
	{
		meAudioController audio = Obj("AudioController", null, typeof(AudioSource), typeof(meAudioController)).GetComponent<meAudioController>();
		audio.aData = new AudioData
		{
			GameBG_Main = Obj("GameBG_Main", null, typeof(AudioSource)),
			worldBGClip = new AudioClip { name = "WorldMapMusic" },
			levelSelectBGClip = new[] { new AudioClip { name = "LevelSelectMusic1" }, new AudioClip { name = "LevelSelectMusic2" } }
		};
		Add<meIngameAudioController>("IngameAudioController").gamePlayClip = new AudioClip { name = "GameplayMusic" };
	}
}
