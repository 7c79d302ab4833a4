// The host's scene table, the tutorial (in Main): its overlay, the first-launch chain, the one-off screen
// events; and the task list's cards (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The tutorial. Its overlay wakes first, since the first chunk anchors to it on being shown. The
	/// first-launch chain: a welcome to tap away, the pointer to the Burger island (a step with no button
	/// of its own, which lets the island's tap go on), the world popup's Enter button, level 1's button.
	/// Each screen event is one step under its parent; their handlers are switched off, so that they play
	/// only when their screen plays them, not on being woken with the scene.
	/// </summary>
	static void TutorialScreens()
	{
		Overlay();
		meFTUEController ftue = Add<meFTUEController>("FTUEController");
		ftue.sequentialRef = Obj("Sequential", ftue.gameObject);
		ftue.nonSequentialRef = Obj("NonSequential", ftue.gameObject);
		typeof(meFTUEController).GetField("sequentialChunks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ftue, new[]
		{
			Step("FTUE_Welcome", ftue.sequentialRef, "Welcome to your kitchen! Tap anywhere to go on.", 0.5f, tap: true),
			Step("FTUE_Island", ftue.sequentialRef, "Tap the Burger island.", 0.5f),
			Step("FTUE_Enter", ftue.sequentialRef, "Tap Enter to open the kitchen.", 0.5f, button: "EnterButton"),
			Step("FTUE_Level1", ftue.sequentialRef, "Tap level 1 to start cooking.", 0.5f, button: "LevelButton0")
		});
		ftue.levelSequence = new List<LevelSequence>();
		for (int i = 0; i < 5; i++)
			ftue.levelSequence.Add(new LevelSequence { LevelNumber = (i + 1).ToString(), FTUE_Sequence = new List<FTUE_EventHandler>() });
		ftue.NonGameplay_Events = new List<LevelSequence> { new LevelSequence { LevelNumber = "RESULT_SCREEN", FTUE_Sequence = new List<FTUE_EventHandler>() } };

		ftue.DecoreEvent = ScreenEvent("DecorFTUE", ftue, "Decorate your restaurant: guests wait longer and tip more.");
		ftue.MarketEvent = ScreenEvent("MarketFTUE", ftue, "Upgrade your food and kitchen here to earn more.");
		ftue.TaskEvent = Obj("TaskFTUE", ftue.nonSequentialRef);
		Step("Task_Claim", ftue.TaskEvent, "Task done! Claim your reward.", 0.5f, button: "TaskClaim").enabled = false;
		ftue.XpLevelUpEvent = ScreenEvent("XpLevelUpFTUE", ftue, "You reached a new level! Collect your reward.");
		ftue.DailyRewardClaimEvent = ScreenEvent("DailyRewardFTUE", ftue, "Your restaurant earned coins today. Claim them!");
		ftue.BoosterEvents = new[]
		{
			ScreenEvent("Booster1FTUE", ftue, "Hypno Tip is ready: pick it before you play."),
			ScreenEvent("Booster2FTUE", ftue, "Take Away is ready: pick it before you play."),
			ScreenEvent("Booster3FTUE", ftue, "Assist Priya is ready: pick it before you play.")
		};
		ftue.AutoMachineUnlockEvents = ScreenEvent("AMUnlockFTUE", ftue, "The automatic machine is on offer in the market.");
		ftue.AutoMachinePurchaseEvents = Obj("AMPurchaseFTUE", ftue.nonSequentialRef);
		Step("Automachine_FTUE_Purchase", ftue.AutoMachinePurchaseEvents, "Your automatic machine cooks by itself.", 0.5f, tap: true).enabled = false;
		ftue.BoosterInGame_Events = new List<FTUE_EventHandler>();
		foreach (string booster in new[] { "HypnoTip", "TakeAway", "AssistPriya" })
		{
			FTUE_EventHandler use = Step(booster + "_FTUE_Use", Obj(booster + "InGameFTUE", ftue.nonSequentialRef), "Tap the booster to use it.", 0.5f);
			use.enabled = false;
			ftue.BoosterInGame_Events.Add(use);
		}

		ftue.Cuisine_PremiumEvent = new List<FTUE_EventHandler>();
		for (int cuisine = 1; cuisine <= 2; cuisine++)
		{
			FTUE_EventHandler premium = Step("Premium" + cuisine + "_FTUE_Intro", Obj("Premium" + cuisine + "FTUE", ftue.nonSequentialRef), "Premium dishes earn more: refill them with gems.", 0.5f, tap: true);
			premium.enabled = false;
			ftue.Cuisine_PremiumEvent.Add(premium);
		}

		// What the inspector leaves unassigned.
		ftue.currentEvent = None<FTUE_EventHandler>();
		ftue.queuedEvent = ftue.currentEvent;
		ftue.nextProductEvent = ftue.currentEvent;
		ftue.nextProduct_beforeCust = ftue.currentEvent;
		ftue.burntEvent = ftue.currentEvent;
	}

	/// <summary>
	/// The overlay, hidden until a step shows it: the dialogue box anchored for any arrow angle, the
	/// arrow, and the full-screen dimmer whose tap ends a tap-anywhere step.
	/// </summary>
	static UIAnchoring Overlay()
	{
		UIAnchoring anchoring = Obj("Anchoring", null, typeof(Canvas), typeof(UIAnchoring)).GetComponent<UIAnchoring>();
		anchoring.Panel = Obj("Panel", anchoring.gameObject);
		anchoring.blackBG = Obj("BlackBG", anchoring.Panel, typeof(Image), typeof(Button)).GetComponent<Button>();
		anchoring.arrowParent = Obj("ArrowParent", anchoring.Panel);
		anchoring.arrowObj = (RectTransform)Obj("Arrow", anchoring.arrowParent, typeof(Image)).transform;
		GameObject box = Obj("DialogueBox", anchoring.Panel, typeof(Image));
		anchoring.dialogueBoxObj = (RectTransform)box.transform;
		anchoring.dialogueText = Obj("DialogueText", box, typeof(Text)).GetComponent<Text>();
		anchoring.dialogueResizeText = Obj("DialogueSize", box, typeof(Text)).GetComponent<Text>();
		anchoring.anchorData = new List<AnchorData> { new AnchorData { anchorName = "Any", anchor = (RectTransform)Obj("Anchor", anchoring.Panel).transform, minAngle = 0f, maxAngle = 360f } };
		anchoring.Panel.SetActive(false);
		return anchoring;
	}

	/// <summary>A screen event: its parent under the controller with one tap-anywhere step, played only by its screen.</summary>
	static GameObject ScreenEvent(string name, meFTUEController ftue, string dialogue)
	{
		GameObject parent = Obj(name, ftue.nonSequentialRef);
		Step(name.Replace("FTUE", "") + "_FTUE_Intro", parent, dialogue, 0.5f, tap: true).enabled = false;
		return parent;
	}

	/// <summary>
	/// A tutorial step (a UI event) pointing at itself with its dialogue. It ends on a tap anywhere
	/// (tap), on a press of the button found by name once it shows (button), or else when its screen
	/// goes on.
	/// </summary>
	static FTUE_EventHandler Step(string name, GameObject parent, string dialogue, float wait, bool tap = false, string button = null)
	{
		FTUE_EventHandler step = Obj(name, parent, typeof(FTUE_EventHandler)).GetComponent<FTUE_EventHandler>();
		step.isUIEvent = true;
		step.buttonEvent = tap;
		step.Dialogue = dialogue;
		step.referenceEventObjs = new referenceEventElements { waitTime = wait, showArrow = !tap, showBG = tap, TapAnyWhere = tap };
		if (button != null)
		{
			step.referenceEventObjs.referenceEventObj = None<GameObject>();
			step.referenceEventObjs.eventObjName = button;
		}
		else
			step.referenceEventObjs.referenceEventObj = step.gameObject;
		return step;
	}

	/// <summary>
	/// A reference the inspector leaves unassigned (None): a destroyed object, which compares equal to
	/// null as Unity's unassigned reference does, and which the engine's fill keeps.
	/// </summary>
	static T None<T>() where T : UnityEngine.Object
	{
		GameObject go = new GameObject("None");
		UnityEngine.Object none = typeof(T) == typeof(GameObject) ? go : (UnityEngine.Object)go.AddComponent(typeof(T));
		UnityEngine.Object.DestroyImmediate(go);
		return (T)none;
	}

	/// <summary>
	/// The task list (hidden until shown): the scroll view whose content holds the shown cards, the
	/// close button under the parent its animation event reads, the hidden pool of cards, the toast of a
	/// completed task, and the card prefab.
	/// </summary>
	static void TaskScreen(UITasks tasks)
	{
		tasks.root = Obj("TasksRoot", tasks.gameObject, typeof(Animator), typeof(AnimationButtons));
		tasks.taskAnim = tasks.root.GetComponent<Animator>();
		tasks.TaskScroll = Obj("TaskScroll", tasks.root, typeof(ScrollRect)).GetComponent<ScrollRect>();
		tasks.TaskRoot = Obj("Tasks", tasks.TaskScroll.gameObject);
		tasks.TaskScroll.content = (RectTransform)tasks.TaskRoot.transform;
		tasks.AllTaskcompletedText = Obj("AllTasksCompleted", tasks.root, typeof(Text));
		tasks.AllTaskcompletedText.GetComponent<Text>().text = "All tasks completed!";
		tasks.closeButton = Obj("CloseButton", Obj("Taskslvl", tasks.root), typeof(Animator), typeof(AnimationButtons), typeof(Button)).GetComponent<Animator>();
		tasks.root.SetActive(false);
		GameObject pool = Obj("Pool", tasks.gameObject);
		pool.SetActive(false);
		tasks.Poolcontainer = pool.transform;
		tasks.ToastRoot = Obj("Toast", tasks.gameObject);
		tasks.ToastMessege = Obj("ToastText", tasks.ToastRoot, typeof(Text)).GetComponent<Text>();
		tasks.ToastRoot.SetActive(false);
		tasks.TaskContent = TaskCard();
	}

	/// <summary>The task card prefab: description and hint, state icon and bars, rewards, claim button, progress bar.</summary>
	static GameObject TaskCard()
	{
		GameObject card = Obj("Task", null, typeof(UITaskContent), typeof(Animator));
		UITaskContent content = card.GetComponent<UITaskContent>();
		content.claimedAnim = card.GetComponent<Animator>();
		content.TaskStateBase = Obj("StateBase", card, typeof(Image)).GetComponent<Image>();
		content.TaskMainBar = Obj("MainBar", card, typeof(Image)).GetComponent<Image>();
		content.TaskSubBar = Obj("SubBar", card, typeof(Image)).GetComponent<Image>();
		content.TaskStateIcon = Obj("StateIcon", card, typeof(Image)).GetComponent<Image>();
		content.txDescription = Obj("Description", card, typeof(Text)).GetComponent<Text>();
		content.txInfoForPlayer = Obj("Info", card, typeof(Text)).GetComponent<Text>();
		content.CoinText = Obj("Coins", card, typeof(Text)).GetComponent<Text>();
		content.XpText = Obj("Xp", card, typeof(Text)).GetComponent<Text>();
		content.Claim = Obj("Claim", card, typeof(Image), typeof(Button));
		content.Progressbar = Obj("ProgressBar", card);
		content.sliderValue = Obj("Bar", content.Progressbar, typeof(Slider)).GetComponent<Slider>();
		content.sliderText = Obj("Progress", content.Progressbar, typeof(Text)).GetComponent<Text>();
		return Engine.Prefab(card);
	}
}
