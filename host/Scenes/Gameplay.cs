// The host's scene table, the level's screens and controllers (in Main) and the kitchen scene (see Scenes.cs).
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	static void GameplayScreens(UIRoot root)
	{
		Add<meCustomerController>("CustomerController");
		meBoostersController boosters = Boosters();
		Add<meInputController>("InputController");
		GameObject pauseButton = Hud(root, boosters);
		ResultScreen();
		Pause(pauseButton);
	}

	/// <summary>
	/// The boosters' controller: Assist Priya's sweep (a trigger box over the seats that the flight's
	/// second stage switches on; each customer it touches is served), the hypno tip's notes, the extra
	/// tip and the two timed boosters' lengths.
	/// </summary>
	static meBoostersController Boosters()
	{
		meBoostersController boosters = Add<meBoostersController>("BoostersController");
		boosters.boosterUnlockLevel = new[] { 2, 3, 4 };
		boosters.extraTip = 5;
		boosters.HappyCustomers_Time = 20f;
		boosters.ExtraTips_Time = 20f;
		GameObject priya = Obj("FastPriya", boosters.gameObject, typeof(BoxCollider2D), typeof(meFastPriya));
		priya.transform.position = new Vector3(0f, 3.2f, 0f);
		BoxCollider2D sweep = priya.GetComponent<BoxCollider2D>();
		sweep.size = new Vector2(16f, 2f);
		sweep.isTrigger = true;
		sweep.enabled = false;
		priya.SetActive(false);
		boosters.FastPriya_obj = priya;
		boosters.HipnoTipMusicNotes = Obj("HipnoTipNotes", boosters.gameObject);
		boosters.HipnoTipMusicNotes.SetActive(false);
		boosters.ViolinPlayer_Obj = Obj("ViolinPlayer", boosters.gameObject);
		boosters.ViolinPlayer_Obj.SetActive(false);
		return boosters;
	}

	/// <summary>
	/// The level's HUD (hidden until a level starts): time and coin meters with the three gold stars,
	/// level, customers, coins and XP texts, the trash deduction, the pause button, the goal board with
	/// its booster icons, the four booster buttons (UIRoot's, hidden until the pre-level's choice shows
	/// one; each on-click as the inspector sets it) and the premium refill panel of each cuisine.
	/// </summary>
	static GameObject Hud(UIRoot root, meBoostersController boosters)
	{
		UIInGameHUD hud = Add<UIInGameHUD>("HUD");
		hud.root = Obj("HUDRoot", hud.gameObject);
		hud.root.SetActive(false);
		sInGameHud = hud.root;
		GameObject top = Obj("TopBar", hud.root);
		hud.LevelNumber_Text = HudText("LevelNumber", top);
		hud.LevelTimer_Text = HudText("LevelTimer", top);
		hud.XP_Text = HudText("XP", top);
		hud.CoinDeduct_Text = HudText("CoinDeduct", top);
		hud.CoinDeduct_Text.gameObject.SetActive(false);
		Slider coins = Obj("CoinsMeter", top, typeof(Slider)).GetComponent<Slider>();
		coins.handleRect = (RectTransform)Obj("Handle", coins.gameObject).transform;
		hud.HUD_TextRefs = new InGameData
		{
			LevelTimeMeter = Obj("TimeMeter", top, typeof(Slider)).GetComponent<Slider>(),
			CustomersCount_Text = HudText("Customers", top),
			CoinsFillMeter = coins,
			CoinsCount_Text = HudText("Coins", top),
			XPLevel_Text = HudText("XPLevel", top),
			XPValueCount_Text = HudText("XPValue", top)
		};
		hud.GoldStar_Refs = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject star = Obj("GoldStar" + i, Obj("Star" + i, coins.gameObject));
			star.SetActive(false);
			hud.GoldStar_Refs.Add(star);
		}
		hud.commonText_ref = new CommonText
		{
			commonXP_Slider = Obj("CommonXP", top, typeof(Slider)).GetComponent<Slider>(),
			inGameXP_Slider = Obj("InGameXP", top, typeof(Slider)).GetComponent<Slider>(),
			xpLevel_Text = HudText("CommonXPLevel", top),
			xp_Text = HudText("CommonXPValue", top)
		};
		hud.hudRoot_for_Scaling = top;

		// The goal board: its animator's close event (under "GoalBoard") hides it.
		hud.GoalBoard = Obj("GoalBoard", hud.root);
		hud.GoalBoard.SetActive(false);
		hud.GoalboardAnim = Obj("Board", hud.GoalBoard, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
		hud.GoalCoinText = HudText("GoalCoins", hud.GoalBoard);
		hud.goalBoardBoosterImage = Obj("GoalBooster", hud.GoalBoard, typeof(Image)).GetComponent<Image>();
		hud.goalBoardBoosterIcon_HT = GoalBoardIcon("HypnoTipIcon", hud.GoalBoard);
		hud.goalBoardBoosterIcon_TA = GoalBoardIcon("TakeAwayIcon", hud.GoalBoard);
		hud.goalBoardBoosterIcon_IS = GoalBoardIcon("AssistPriyaIcon", hud.GoalBoard);

		// The booster buttons, each under the object that flies when it is used (its animationCurve);
		// Take Away's parent also holds, as child 1, the mark shown while a courier is served.
		GameObject bar = Obj("Boosters", hud.root);
		GameObject hypno = Obj("HypnoTipBooster", bar);
		hud.HypTip = Obj("HypTip", hypno, typeof(Button), typeof(Image)).GetComponent<Button>();
		hud.HypTip.onClick.AddListener(boosters.Start_HappyCustomers);
		GameObject insta = BoosterFlight("AssistPriyaBooster", bar);
		hud.InstaServe = Obj("InstaServe", insta, typeof(Button), typeof(Image)).GetComponent<Button>();
		hud.InstaServe.onClick.AddListener(() => boosters.Start_AssistPriya_Movement(insta));
		hud.Hat = Obj("Hat", insta, typeof(Image)).GetComponent<Image>();
		hud.ShineImage = Obj("Shine", insta, typeof(Image)).GetComponent<Image>();
		hud.highlight = Obj("Highlight", insta, typeof(Image)).GetComponent<Image>();
		hud.roundbg = Obj("RoundBG", insta, typeof(Image)).GetComponent<Image>();
		GameObject takeAway = BoosterFlight("TakeAwayBooster", bar);
		hud.TakeAway = Obj("TakeAway", takeAway, typeof(Button), typeof(Image)).GetComponent<Button>();
		hud.TakeAway.onClick.AddListener(() => boosters.ServeADeliveryGuy(takeAway));
		Obj("ServingMark", takeAway).SetActive(false);
		GameObject extraTips = Obj("ExtraTipsBooster", bar);
		Obj("ExtraTips", extraTips, typeof(Button), typeof(Image)).GetComponent<Button>().onClick.AddListener(boosters.Start_ExtraTips);
		root.HappyCustomers_Button = hypno;
		root.AssistPriya_Button = insta;
		root.DeliveryGuy_Button = takeAway;
		root.ExtraTips_Button = extraTips;
		foreach (GameObject booster in new[] { hypno, insta, takeAway, extraTips })
			booster.SetActive(false);

		// The pause button, under the parent its tap animation's event reads (the event opens the popup).
		GameObject pauseButton = Obj("Pause", Obj("PauseButton", hud.root), typeof(Animator), typeof(Button), typeof(AnimationButtons));

		// The premium refill panel of each cuisine: the cost, the gems held and the pay button.
		hud.cuisine_PremiumGems_Panel = new List<GameObject>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject panel = Obj("PremiumGems" + i, hud.root);
			panel.SetActive(false);
			Text cost = HudText("GemsCost", panel);
			Text held = HudText("GemsAvailable", panel);
			Obj("PayButton", panel, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => hud.refillPremiumOnGems(2));
			hud.cuisine_PremiumGems_Panel.Add(panel);
			if (i == 1)
			{
				hud.GemsCostPremium = cost;
				hud.GemsAvailable = held;
			}
		}
		hud.premiumGemsPanel = hud.cuisine_PremiumGems_Panel[0];
		hud.buttonRefillPremiumByGems = hud.premiumGemsPanel.GetComponentInChildren<Button>(true);
		return pauseButton;
	}

	/// <summary>The HUD's root, for the pre-level screen's reference to it (built after this, in the same scene).</summary>
	static GameObject sInGameHud;

	static Text HudText(string name, GameObject parent)
	{
		return Obj(name, parent, typeof(Text)).GetComponent<Text>();
	}

	/// <summary>A goal-board booster icon, which grows out of the board when its booster is equipped.</summary>
	static GameObject GoalBoardIcon(string name, GameObject board)
	{
		GameObject icon = Obj(name, board, typeof(Image), typeof(animationCurve));
		animationCurve curve = icon.GetComponent<animationCurve>();
		curve.animTime = 0.5f;
		curve.endpos = new Vector3(0f, -120f, 0f);
		curve.EndScale = Vector3.one;
		curve.startScale = new Vector3(0.5f, 0.5f, 0.5f);
		icon.SetActive(false);
		return icon;
	}

	/// <summary>The object a booster button flies with when used: the stages' lengths and end points.</summary>
	static GameObject BoosterFlight(string name, GameObject bar)
	{
		GameObject flight = Obj(name, bar, typeof(animationCurve));
		animationCurve curve = flight.GetComponent<animationCurve>();
		curve.animTimeBoster = 0.5f;
		curve.scaletimer = 6f;
		curve.InstaHatScale = new Vector3(1.2f, 1.2f, 1.2f);
		curve.outofshell = new Vector3(0f, 200f, 0f);
		curve.servingend = new Vector3(600f, 200f, 0f);
		curve.endposB = new Vector3(0f, 0f, 0f);
		curve.TakeAwayBoosterTime = 0.5f;
		curve.scaletimer1 = 6f;
		curve.TakeAwayCurves = new List<AnimationCurve> { new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)) };
		curve.TakeAwayBoosterScale = new Vector3(1.2f, 1.2f, 1.2f);
		curve.TakeAwayScaleReset = Vector3.one;
		curve.endposTB = Vector3.zero;
		return flight;
	}

	/// <summary>
	/// The result screen (hidden until a level ends): the win and fail panels with their texts, the three
	/// stars, the count-up lines (earnings, tips, time bonus and their total, on the text sequencer), the
	/// extra-coins button and the menu, next and replay buttons.
	/// </summary>
	static void ResultScreen()
	{
		UIResultScreen result = Add<UIResultScreen>("ResultScreen");
		result.Root = Obj("ResultRoot", result.gameObject, typeof(Animator), typeof(AnimationButtons));
		result.Root.SetActive(false);
		// Below the coin counter, so the payout's coins have a way to fly.
		result.Root.transform.localPosition = new Vector3(0f, -250f, 0f);
		result.ResultAnim = result.Root.GetComponent<Animator>();
		result.winPanel = Obj("WinPanel", result.Root);
		result.FailPanel = Obj("FailPanel", result.Root);
		result.winPanel.SetActive(false);
		result.FailPanel.SetActive(false);
		result.TextRefs = new TextReferences
		{
			LevelResult_Text = HudText("LevelResult", result.winPanel),
			TotalEarnings_Text = HudText("TotalEarnings", result.Root),
			Earnings_Text = HudText("Earnings", result.winPanel),
			Tips_Text = HudText("Tips", result.winPanel),
			TimeLeft_Text = HudText("TimeBonus", result.winPanel),
			CustServed_Text = HudText("CustomersServed", result.winPanel),
			TotalCustServed_Text = HudText("TotalCustomers", result.winPanel),
			CustPatience_Text = HudText("Patience", result.winPanel),
			LevelResult_Text_Fail = HudText("LevelResult", result.FailPanel),
			Earnings_Text_fail = HudText("Earnings", result.FailPanel),
			Tips_Text_fail = HudText("Tips", result.FailPanel),
			TimeLeft_Text_fail = HudText("TimeBonus", result.FailPanel),
			CustServed_Text_Fail = HudText("CustomersServed", result.FailPanel),
			TotalCustServed_Text_Fail = HudText("TotalCustomers", result.FailPanel)
		};
		result.StarsImages = new GameObject[3];
		result.StarsAnim = new Animator[3];
		for (int i = 0; i < 3; i++)
		{
			result.StarsImages[i] = Obj("Star" + (i + 1), result.winPanel, typeof(Animator));
			result.StarsAnim[i] = result.StarsImages[i].GetComponent<Animator>();
		}
		result.earningsCoinImgAnimation = Obj("EarningsCoin", result.winPanel, typeof(Animator)).GetComponent<Animator>();
		result.tipsCoinImgAnimation = Obj("TipsCoin", result.winPanel, typeof(Animator)).GetComponent<Animator>();
		result.timeBonusCoinImgAnimation = Obj("TimeBonusCoin", result.winPanel, typeof(Animator)).GetComponent<Animator>();
		result.ExtraCoinsButton = Obj("ExtraCoinsButton", result.Root, typeof(Animator), typeof(Button));
		result.ExtraCoinsButton.SetActive(false);
		result.MenuButtonAnim = Obj("MenuButton", Obj("MenuButtonResult", result.Root), typeof(Animator), typeof(Button), typeof(AnimationButtons)).GetComponent<Animator>();
		result.NextButtonAnim = Obj("NextButton", Obj("NextButtonResult", result.Root), typeof(Animator), typeof(Button), typeof(AnimationButtons)).GetComponent<Animator>();
		result.ReplyButtonAnim = Obj("ReplayButton", Obj("RetryButtonResult", result.Root), typeof(Animator), typeof(Button), typeof(AnimationButtons)).GetComponent<Animator>();

		UITextSequencer sequencer = Add<UITextSequencer>("TextSequencer");
		sequencer.winTextSequences = new List<UITextCountup> { CountUp(result.TextRefs.Earnings_Text, coin: true), CountUp(result.TextRefs.Tips_Text, tip: true), CountUp(result.TextRefs.TimeLeft_Text, bonus: true) };
		sequencer.failTextSequences = new List<UITextCountup> { CountUp(result.TextRefs.Earnings_Text_fail, coin: true), CountUp(result.TextRefs.Tips_Text_fail, tip: true), CountUp(result.TextRefs.TimeLeft_Text_fail, bonus: true) };
		sequencer.winAggregatedText = CountUp(result.TextRefs.TotalEarnings_Text, aggregator: true);
		sequencer.failAggregatedText = sequencer.winAggregatedText;
	}

	/// <summary>A result line that counts up to its target on its own text.</summary>
	static UITextCountup CountUp(Text text, bool coin = false, bool tip = false, bool bonus = false, bool aggregator = false)
	{
		UITextCountup line = text.gameObject.AddComponent<UITextCountup>();
		line.countUpText = text;
		line.timeTobeTaken = 1f;
		line.isCoin = coin;
		line.isTip = tip;
		line.isBonus = bonus;
		line.isAggregator = aggregator;
		return line;
	}

	/// <summary>
	/// The pause popup (hidden until opened): its animator, under "PausePopup", whose open and close
	/// events end the opening and hide it, and the resume, world map, options and restart buttons; the
	/// pause button is on the HUD.
	/// </summary>
	static void Pause(GameObject pauseButton)
	{
		UIPause pause = Add<UIPause>("Pause");
		pause.root = Obj("PausePopup", pause.gameObject);
		pause.root.SetActive(false);
		pause.PauseAnim = Obj("PausePanel", pause.root, typeof(Animator), typeof(AnimationButtons)).GetComponent<Animator>();
		pause.PauseButtonAnim = pauseButton.GetComponent<Animator>();
		pauseButton.GetComponent<Button>().onClick.AddListener(pause.PauseButton);
		pause.Resumebtn = PauseButton("Resume", pause.root, pause.OnResumeGame, out pause.ResumeButtonAnim);
		pause.levelbtn = PauseButton("WorldMap", pause.root, pause.OnWorldMap, out pause.HomeButtonAnim);
		pause.optionsbtn = PauseButton("Options", pause.root, pause.OnOptions, out pause.OptionButtonAnim);
		pause.restartbtn = PauseButton("Restart", pause.root, pause.OnRestart, out pause.ReplayButtonAnim);
	}

	static Button PauseButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick, out Animator anim)
	{
		GameObject go = Obj(name, parent, typeof(Button), typeof(Animator));
		anim = go.GetComponent<Animator>();
		Button button = go.GetComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// The effects the kitchen's items show (pooled by the VFX controller): cooking, cooked and burnt;
	/// and the XP star that flies from a collected payout to the XP meter.
	/// </summary>
	static readonly Dictionary<string, GameObject> sKitchenEffects = new Dictionary<string, GameObject>();

	static GameObject KitchenEffectPrefab(string name)
	{
		if (!sKitchenEffects.TryGetValue(name, out GameObject prefab))
		{
			prefab = Obj(name, null);
			if (name == "ME_VFX_XPCollection")
				prefab.AddComponent<meStarCollection>().isXPEffect = true;
			sKitchenEffects[name] = Engine.Prefab(prefab);
		}
		return prefab;
	}

	static welmeVanController.VFXObject KitchenEffect(string name)
	{
		return new welmeVanController.VFXObject { vfxPrefab = KitchenEffectPrefab(name), amountToPool = 3 };
	}

	// The kitchen of cuisine 1 (a scene of the cuisine1/geometry bundle): the level design's Burger
	// kitchen, hidden until a level starts. World and screen coordinates are the same: three seats along
	// y = 3 (x = -4, 0, 4) with each seat's payout below it (y = 1.4); the Serving Tabletop's three slots
	// at y = -2 (x = -2, 0, 2) with the Bun plate left of them (-6) and the Cheese right (6); the Grill's
	// three slots at y = -4.5 (x = -2, 0, 2) with the Patty plate left (-6) and the dustbin right (6);
	// the GulabJamun tray at (6.5, 0.5).
	static void Geometry1()
	{
		meGeometrySetup setup = Add<meGeometrySetup>("Geometry");
		meIngameCuisineController cuisine = Add<meIngameCuisineController>("CuisineSetup");
		cuisine.cuisineId = 1;
		cuisine.cuisineIngData = Asset<IngData>("IngData1");
		meObjectPoolController pool = Add<meObjectPoolController>("KitchenPool");
		setup.inGameController = cuisine;
		setup.inGamePoolController = pool;
		Add<meTrashController>("TrashController");
		GameObject kitchen = Obj("Kitchen", null);
		kitchen.SetActive(false);
		setup.wireFrame = kitchen;

		GameObject burger = Product("Burger", 4, new List<int> { 1, 2 });
		GameObject cheeseburger = Product("Cheeseburger", 5, new List<int> { 1, 2, 3 });
		GameObject gulabJamun = Premium("GulabJamun", 9);
		GameObject patty = Ingredient("Patty", 2, false);
		GameObject cheese = Ingredient("Cheese", 3, true);
		GameObject takeAwayIcon = Engine.Prefab(Obj("TakeAway_OrderIcon", null, typeof(SpriteRenderer)));
		pool.objectToPoolPrefab = new[]
		{
			Pooled(Customer("Raju"), 3), Pooled(Customer("Anita"), 3), Pooled(Customer("Kat"), 3),
			Pooled(burger, 6), Pooled(cheeseburger, 3), Pooled(gulabJamun, 3), Pooled(patty, 4), Pooled(cheese, 3), Pooled(takeAwayIcon, 3)
		};
		cuisine.cuisineProducts = new List<meProduct> { burger.GetComponent<meProduct>(), cheeseburger.GetComponent<meProduct>() };

		cuisine.customersSeatReference = Seats(kitchen);

		// The Serving Tabletop (station 1): containers; the Bun plate puts a Burger on the first free one.
		meStaionController table = Obj("ServingTabletop", kitchen, typeof(meStaionController)).GetComponent<meStaionController>();
		table.stationID = 1;
		table.stationName = "Serving Tabletop";
		table.slots = new GameObject[3];
		for (int i = 0; i < 3; i++)
			table.slots[i] = TableSlot("Tabletop" + i, table.gameObject, -2f + 2f * i);
		// The Grill (station 3): cooking slots; the Patty plate puts a patty on the first free one.
		meStaionController grill = Obj("Grill", kitchen, typeof(meStaionController)).GetComponent<meStaionController>();
		grill.stationID = 3;
		grill.stationName = "Grill";
		grill.slots = new GameObject[3];
		for (int i = 0; i < 3; i++)
			grill.slots[i] = GrillSlot("Grill" + i, grill.gameObject, -2f + 2f * i, i);
		cuisine.cuisineStations = new List<meStaionController> { table, grill };

		GameObject plates = Obj("RawItems", kitchen);
		meRawStation bun = RawPlate("Bun", plates, 1, "Burger", ProcessingType.standardForTap, -2f, table.slots);
		meRawStation pattyPlate = RawPlate("Patty", plates, 2, "Patty", ProcessingType.CookingAndBurning, -4.5f, grill.slots);
		cuisine.cuisineRawStations = new List<meRawStation> { bun, pattyPlate };

		meToppings topping = KitchenPiece("Cheese", kitchen, new Vector2(6f, -2f), typeof(meToppings), typeof(SpriteRenderer)).GetComponent<meToppings>();
		topping.toppingName = "Cheese";
		topping.toppingId = 3;
		topping.ImageHolder = topping.GetComponent<SpriteRenderer>();
		topping.upgradeAssets = Sprites("Cheese", 4);
		cuisine.cuisineToppings = new List<meToppings> { topping };

		meDustbin bin = KitchenPiece("Dustbin", kitchen, new Vector2(6f, -4.5f), typeof(meDustbin), typeof(SpriteRenderer)).GetComponent<meDustbin>();
		bin.DustBin = bin.GetComponent<SpriteRenderer>();
		bin.BinOpen = new Sprite { name = "BinOpen" };
		bin.BinCloses = new Sprite { name = "BinClosed" };
		bin.DustBin.sprite = bin.BinCloses;

		PremiumTray(kitchen);
	}

	static meObjectPoolController.ObjectToPool Pooled(GameObject prefab, int amount)
	{
		return new meObjectPoolController.ObjectToPool { objectPrefab = prefab, amountToPool = amount };
	}

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = new Sprite { name = name + (i + 1) };
		return sprites;
	}

	/// <summary>A square polygon of the given half size (centred), as the stations', slots' and customers' colliders are.</summary>
	static Vector2[] Square(float half)
	{
		return new[] { new Vector2(-half, -half), new Vector2(half, -half), new Vector2(half, half), new Vector2(-half, half) };
	}

	/// <summary>A touchable kitchen object at a world point: its box collider (1.6 across) tagged for input.</summary>
	static GameObject KitchenPiece(string name, GameObject parent, Vector2 at, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.transform.position = new Vector3(at.x, at.y, 0f);
		go.tag = "targetCol";
		go.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 1.6f);
		return go;
	}

	/// <summary>A slot object with its polygon collider (the code locks slots through it) and its "ref" point.</summary>
	static GameObject Slot(string name, GameObject parent, Vector2 at, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.transform.position = new Vector3(at.x, at.y, 0f);
		go.tag = "targetCol";
		go.AddComponent<PolygonCollider2D>().points = Square(0.8f);
		Obj("ref", go);
		return go;
	}

	static GameObject TableSlot(string name, GameObject table, float x)
	{
		GameObject slot = Slot(name, table, new Vector2(x, -2f), typeof(meContainer), typeof(SpriteRenderer));
		meContainer container = slot.GetComponent<meContainer>();
		container.referencePos = slot.transform.Find("ref");
		container.lockObject = Obj("Lock", slot);
		container.StationRenderer = slot.GetComponent<SpriteRenderer>();
		container.Active = new Sprite { name = "TabletopOpen" };
		container.deactive = new Sprite { name = "TabletopLocked" };
		GameObject unlock = Obj("UnlockEffect", slot, typeof(SkeletonAnimation), typeof(meAnimationEvents));
		unlock.GetComponent<SkeletonAnimation>().animationNames = new[] { "unlock" };
		unlock.SetActive(false);
		container.AE = unlock.GetComponent<meAnimationEvents>();
		return slot;
	}

	static GameObject GrillSlot(string name, GameObject grill, float x, int index)
	{
		GameObject slot = Slot(name, grill, new Vector2(x, -4.5f), typeof(meStation), typeof(meAudio), typeof(AudioSource));
		meStation station = slot.GetComponent<meStation>();
		station.processingType = ProcessingType.CookingAndBurning;
		station.stationIndex = index;
		station.lockObject = Obj("Lock", slot);
		return slot;
	}

	static meRawStation RawPlate(string name, GameObject parent, int id, string item, ProcessingType processing, float y, GameObject[] spots)
	{
		meRawStation plate = KitchenPiece(name, parent, new Vector2(-6f, y), typeof(meRawStation), typeof(SpriteRenderer), typeof(AudioSource)).GetComponent<meRawStation>();
		plate.ID = id;
		plate.Name = item;
		plate.processingType = processing;
		plate.referencePoints = spots;
		plate.ImageHolder = plate.GetComponent<SpriteRenderer>();
		plate.upgradeAssets = Sprites(name + "Plate", 4);
		return plate;
	}

	/// <summary>
	/// The seats: each seat's point (where its customer stands) holds its payout (coins and tips, to tap
	/// below the customer) and the courier's delivery box; the exit is off the right edge.
	/// </summary>
	static meCustomerSeatReference Seats(GameObject kitchen)
	{
		meCustomerSeatReference seats = Obj("Seats", kitchen, typeof(meCustomerSeatReference)).GetComponent<meCustomerSeatReference>();
		seats.exitRef = Obj("Exit", seats.gameObject).transform;
		seats.exitRef.position = new Vector3(10f, 3f, 0f);
		seats.references = new Seat[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject point = Obj("Seat" + i, seats.gameObject, typeof(mepayoutCollector));
			point.transform.position = new Vector3(-4f + 4f * i, 3f, 0f);
			point.tag = "targetCol";
			BoxCollider2D payoutBox = point.AddComponent<BoxCollider2D>();
			payoutBox.offset = new Vector2(0f, -1.6f);
			payoutBox.size = new Vector2(2f, 0.8f);
			point.GetComponent<mepayoutCollector>().index = i;
			GameObject coins = Obj("coins", point);
			coins.transform.localPosition = new Vector3(-0.4f, -1.6f, 0f);
			coins.SetActive(false);
			GameObject tips = Obj("tips", point, typeof(SkeletonAnimation));
			tips.transform.localPosition = new Vector3(0.4f, -1.6f, 0f);
			tips.GetComponent<SkeletonAnimation>().animationNames = new[] { "LowTipAnim", "MediumTipAnim", "HighTipAnim" };
			tips.SetActive(false);
			GameObject blast = Obj("Blast", point);
			blast.SetActive(false);
			GameObject box = Obj("DeliveryBox", point, typeof(SkeletonAnimation), typeof(meAnimationEvents));
			box.GetComponent<SkeletonAnimation>().animationNames = new[] { "deliver" };
			Obj("Bag", box).SetActive(false);
			box.SetActive(false);
			seats.references[i] = new Seat
			{
				tRef = point.transform,
				exitRef = seats.exitRef,
				payOut = new CusPayout { coin = coins, tip = tips, tipAnimation = tips.GetComponent<SkeletonAnimation>() },
				BlastParticle = blast,
				DeliveryGuyBox = box.GetComponent<meAnimationEvents>()
			};
		}
		return seats;
	}

	/// <summary>
	/// The GulabJamun tray (premium item 9): eight images on a tray (their grandparent is what a locked
	/// tray hides), its lock and the refill button that opens the gems panel when the tray is empty.
	/// </summary>
	static void PremiumTray(GameObject kitchen)
	{
		mePremiumContainer tray = KitchenPiece("GulabJamunTray", kitchen, new Vector2(6.5f, 0.5f), typeof(mePremiumContainer)).GetComponent<mePremiumContainer>();
		tray.premiumID = 9;
		tray.Name = "GulabJamun";
		GameObject images = Obj("Images", Obj("Tray", tray.gameObject));
		tray.ItemsImages = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			tray.ItemsImages[i] = Obj("Item" + i, images, typeof(SpriteRenderer));
			tray.ItemsImages[i].transform.localPosition = new Vector3(-0.7f + 0.2f * i, 0f, 0f);
		}
		tray.lockObj = Obj("Lock", tray.gameObject);
		tray.refillButton = Obj("RefillButton", tray.gameObject, typeof(Button), typeof(Image)).GetComponent<Button>();
		tray.refillButton.onClick.AddListener(tray.Refill_Premium);
		tray.refillButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// A customer (pooled by name): its collider to serve onto, the order bubble with three dish slots,
	/// the premium order bubble, both patience bars, the heart and the skeleton with its moods.
	/// </summary>
	static GameObject Customer(string name)
	{
		GameObject go = Obj(name, null, typeof(meCustomer), typeof(PolygonCollider2D), typeof(AudioSource));
		go.tag = "targetCol";
		go.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-1f, -0.8f), new Vector2(1f, -0.8f), new Vector2(1f, 1.2f), new Vector2(-1f, 1.2f) };
		meCustomer customer = go.GetComponent<meCustomer>();
		customer.customerSkeleton = Obj("Skeleton", go, typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
		customer.enterAnimation = "walk";
		customer.initialHappyAnimation = "happy_start";
		customer.loopableHappyAnimationAlt = "happy_loop";
		customer.initialUniqueHappyAnimation = "happy_unique";
		customer.initialUniqueHappyAnimationAlt = "happy_unique_alt";
		customer.normalIdleAnimation = "idle";
		customer.loopableNormalIdleAnimation = "idle_loop";
		customer.uniqueNormalAnimationAlt = "idle_unique";
		customer.initialSadAnimation = "sad_start";
		customer.uniqueSadAnimationAlt = "sad_unique";
		customer.loopableSadAnimationAlt = "sad_loop";
		customer.initalAngryAnimation = "angry_start";
		customer.loopableAngryAnimationAlt = "angry_loop";
		customer.uniqueAngryLeaveAnimation = "angry_leave";
		customer.happyAnimation = "happy_leave";
		customer.uniqueHappyAnimation = "happy_leave_unique";
		customer.hipnoTipAnimation = "hypnotip";
		customer.customerSkeleton.animationNames = new[] { "walk", "happy_start", "happy_loop", "happy_unique", "happy_unique_alt", "idle", "idle_loop", "idle_unique", "sad_start", "sad_unique", "sad_loop", "angry_start", "angry_loop", "angry_leave", "happy_leave", "happy_leave_unique", "hypnotip" };
		customer.progressBar = Obj("Patience", go, typeof(Slider)).GetComponent<Slider>();
		customer.Premium_progressBar = Obj("PremiumPatience", go, typeof(Slider)).GetComponent<Slider>();
		customer.productHolder = Obj("Order", go, typeof(Animator), typeof(SpriteRenderer));
		customer.productHolder.transform.localPosition = new Vector3(0f, 2f, 0f);
		customer.productDisplay = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			customer.productDisplay[i] = Obj("Dish" + i, customer.productHolder, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>();
			customer.productDisplay[i].transform.localPosition = new Vector3(0f, 0.5f - 0.5f * i, 0f);
		}
		customer.premiumProductHolder = Obj("PremiumOrder", go, typeof(Animator));
		customer.premiumProductHolder.transform.localPosition = new Vector3(1.2f, 2f, 0f);
		customer.PremDisplay = Obj("PremiumDish", customer.premiumProductHolder, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		customer.HeartAnim = Obj("Heart", go, typeof(Animator)).GetComponent<Animator>();
		customer.HappyCustomer_Particle = Obj("HappyParticle", go);
		customer.moveSpeed = 6f;
		return Engine.Prefab(go);
	}

	/// <summary>
	/// A layered dish (pooled by name, also its order icon): the bun, patty and cheese layers (assembly
	/// IDs 1, 2, 3), its recipe, served once the patty (2) is on, and one image per upgrade level.
	/// </summary>
	static GameObject Product(string name, int id, List<int> recipe)
	{
		GameObject go = Obj(name, null, typeof(meProduct), typeof(SpriteRenderer), typeof(meAudio));
		meProduct product = go.GetComponent<meProduct>();
		product.product = new MProduct { ID = id, productName = name, ingredientIds = recipe };
		product.productImageReference = go.GetComponent<SpriteRenderer>();
		string[] layers = { "Bun", "Patty", "Cheese" };
		product.assemblyLayers = new meProduct.AssemblyLayer[layers.Length];
		product.layerUpgrades = new List<LayerUpgrades>();
		List<SpriteRenderer> toppings = new List<SpriteRenderer>();
		for (int i = 0; i < layers.Length; i++)
		{
			SpriteRenderer layer = Obj(layers[i], go, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			product.assemblyLayers[i] = new meProduct.AssemblyLayer { assemblyObject = layer, assemblyId = i + 1 };
			product.layerUpgrades.Add(new LayerUpgrades { Layername = layers[i], UpgradeImages = new List<Sprite>(Sprites(layers[i], 4)), uncookedUpgrades = new List<Sprite>(), cookedUpgrades = new List<Sprite>() });
			if (i > 0)
			{
				layer.enabled = false;
				toppings.Add(layer);
			}
		}
		product.resetReferences = toppings.ToArray();
		product.validProductIdForSearving = 2;
		product.NonLayerUpgrades = new List<Sprite>(Sprites(name, 4));
		product.DefaultSprite_NonLayer = new List<Sprite>(Sprites(name, 4));
		product.draggedImage_NonLayer = new List<Sprite>(Sprites(name + "Dragged", 4));
		return Engine.Prefab(go);
	}

	/// <summary>The premium item (pooled by name, also its order icon): served as it is, one image per upgrade level.</summary>
	static GameObject Premium(string name, int id)
	{
		GameObject go = Obj(name, null, typeof(meProduct), typeof(SpriteRenderer), typeof(meAudio));
		meProduct product = go.GetComponent<meProduct>();
		product.product = new MProduct { ID = id, productName = name, ingredientIds = new List<int>() };
		product.productType = ProductType.Premium;
		product.canBeServed = true;
		product.productImageReference = go.GetComponent<SpriteRenderer>();
		product.NonLayerUpgrades = new List<Sprite>(Sprites(name, 5));
		product.DefaultSprite_NonLayer = new List<Sprite>(Sprites(name, 5));
		product.draggedImage_NonLayer = new List<Sprite>(Sprites(name + "Dragged", 5));
		return Engine.Prefab(go);
	}

	/// <summary>
	/// An ingredient (pooled by name): the patty cooks on the grill (its raw, cooked, burnt and dragged
	/// images, and its cooking, cooked and burnt effects); the cheese is a topping, dragged from its tray.
	/// </summary>
	static GameObject Ingredient(string name, int id, bool topping)
	{
		GameObject go = Obj(name, null, typeof(meIngredient), typeof(SpriteRenderer), typeof(meAudio));
		meIngredient ingredient = go.GetComponent<meIngredient>();
		ingredient.ingredient = new Ingredient { Id = id, Name = name };
		ingredient.imageRef = go.GetComponent<SpriteRenderer>();
		ingredient.image = new Sprite { name = name + "Raw" };
		ingredient.dragImage = new Sprite { name = name + "Dragged" };
		ingredient.isTopping = topping;
		if (topping)
		{
			ingredient.canBeAssembled = true;
			ingredient.canBeDraggable = true;
		}
		else
		{
			ingredient.cookedImage = new Sprite { name = name + "Cooked" };
			ingredient.burntImage = new Sprite { name = name + "Burnt" };
			ingredient.dragBurnt_Image = new Sprite { name = name + "BurntDragged" };
			ingredient.cookingImage_Upgrades = Sprites(name + "Raw", 4);
			ingredient.cookedImage_Upgrades = Sprites(name + "Cooked", 4);
			ingredient.burntImage_Upgrades = Sprites(name + "Burnt", 4);
			ingredient.dragImage_Upgrades = Sprites(name + "Dragged", 4);
			ingredient.effects = new List<Effects>
			{
				new Effects { State = effectStates.COOKING, effect = KitchenEffectPrefab("VFX_Cooking") },
				new Effects { State = effectStates.COOKED, effect = KitchenEffectPrefab("VFX_Cooked") },
				new Effects { State = effectStates.BURNT, effect = KitchenEffectPrefab("VFX_Burnt") }
			};
		}
		return Engine.Prefab(go);
	}
}
