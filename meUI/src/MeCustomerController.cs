/*
 * Runs a level's customer flow. InitNDStart or InitNDStartBooster resets state, trims the customer
 * list and adds any delivery customers, groups customers by arrival time, then starts two
 * coroutines: one spawns pooled customers as their arrival times pass, the other counts down the
 * level clock. A customer who arrives when no seat is free goes to customerQueue, which
 * CheckIfCustomerInQueue seats one at a time. The level ends when checkGameEnd sees doneCustomers
 * reach TotalCustomers or when the clock runs out; both set the game idle and start
 * StartLevelEndProcess. The results chain runs CollectRemainingCoins, PlayLevelEndMusic, SwapHud,
 * CheckforResultDisplay and ShowResultScreen, each started by the one before, with state shared
 * through the static instance set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meCustomerController : MonoBehaviour
{
	/// <summary>
	/// Customers not yet spawned; StartEnetry reads only entry 0, and each customer is removed from
	/// here once spawned or queued.
	/// </summary>
	public List<LevelCustomer> levelCustomer = new List<LevelCustomer>();

	/// <summary>
	/// Customers whose arrival time passed while no seat was free; CheckIfCustomerInQueue seats
	/// them front first.
	/// </summary>
	public List<LevelCustomer> customerQueue = new List<LevelCustomer>();

	/// <summary>
	/// Spawned customer components; showResult, startLevelTimerEnd_Process and
	/// ResetCustomers_InScene walk this list, and only ResetCustomers_InScene clears it.
	/// </summary>
	public List<meCustomer> customerInScene = new List<meCustomer>();

	private LevelConfigure levelConfig;

	public static meCustomerController instance;

	/// <summary>
	/// One flag per level customer; 1 marks a slot where Init_DeliveryGuys inserts a delivery
	/// customer, 0 leaves the slot alone.
	/// </summary>
	private List<int> deliveryGuys_positions = new List<int>();

	private GameObject FastPriya_obj;

	private bool isCustomerEnteryStarted;

	/// <summary>
	/// Seconds since entry started, compared with arrivalTime; only StartCustomerEntery resets it,
	/// so ResumeCustomerEntry continues from the elapsed time.
	/// </summary>
	private float startTimer;

	private LevelCustomer Delivery_Guy;

	public List<GameObject> coinvfxRef = new List<GameObject>();

	/// <summary>
	/// Maps each arrival time to every customer sharing it, so one spawn brings in the whole group;
	/// keys match only on exact float equality.
	/// </summary>
	private Dictionary<float, List<LevelCustomer>> customerOnTime;

	/// <summary>
	/// Indices into levelCustomer chosen for premium orders by SetPremiumIndexes.
	/// </summary>
	public List<int> premiumIndex;

	public int TotalCustomers;

	/// <summary>
	/// Counts spawn events, shown on the HUD as this value out of TotalCustomers.
	/// </summary>
	private int CurrentCustCount;

	/// <summary>
	/// Remaining seconds, counted down by LevelTimer and mirrored into LevelTimeMeter.
	/// </summary>
	private float levelTime;

	/// <summary>
	/// Elapsed seconds, counted up alongside levelTime and shown as whole seconds in
	/// LevelTimer_Text.
	/// </summary>
	public float rev_levelTime;

	public bool isLastCustomer;

	public int custServed;

	public int custLost;

	/// <summary>
	/// Compared with TotalCustomers in checkGameEnd; StartLevelEndProcess also uses it to work out
	/// lost customers as doneCustomers minus custServed.
	/// </summary>
	public int doneCustomers;

	public int AssistPriyaCount;

	private int tempAssistPriya;

	/// <summary>
	/// Coroutine handles let the stop methods stop the exact running instance; each handle is set
	/// to null once it is stopped.
	/// </summary>
	private Coroutine startEnetry_ref;

	private Coroutine levelTimer_ref;

	private Coroutine result_ref;

	private Coroutine result_refdelay;

	private Coroutine levelEnd_ref;

	/// <summary>
	/// Also used minus one to index the FTUE levelSequence.
	/// </summary>
	public int currentLevelNumber;

	/// <summary>
	/// While this is true, LevelTimer keeps yielding without counting down.
	/// </summary>
	public bool pauseTimer;

	private int customersIntroduced;

	[HideInInspector]
	public int index;

	public List<int> servedProductsID;

	public List<QuickServeProductsData> Quickserveproductsdata;

	private void Awake()
	{
		// Init reaches Quickserveproductsdata through this static instance, so Awake must run
		// before any level starts.
		meCustomerController.instance = this;
		this.servedProductsID = new List<int>();
		this.Quickserveproductsdata = new List<QuickServeProductsData>();
	}

	public void InitNDStart(List<LevelCustomer> lvlCustomer, int levelNo)
	{
		// Init clears the lists and the score but leaves the counters and customerInScene, which
		// ResetCustomers_InScene handles.
		this.Init();
		this.currentLevelNumber = levelNo;
		if (meFTUEController.getInstance != null)
		{
			meFTUEController.getInstance.InitLevelFTUE();
			if (!meFTUEController.getInstance.isthereLevelFTUE())
			{
				meFTUEController.getInstance.checkForPremiumFTUE();
			}
		}
		// Drops any old level-end handle so checkGameEnd and LevelTimer start from a clean state.
		this.levelEnd_ref = null;
		this.SetLevelCustomers(lvlCustomer);
		// Delivery customers are inserted after SetLevelCustomers fills the list and before
		// SetCustomerOnTime groups it, so they get arrival groups too.
		if (UIRoot.root.preLevelSelect.selectedBooster == 2)
		{
			this.Init_DeliveryGuys();
		}
		this.SetCustomerOnTime();
		this.StartCustomerEntery();
		if (meFTUEController.getInstance != null)
		{
			meFTUEController.getInstance.checkForFTUEType();
		}
		// With the DeliveryGuy booster equipped, the level gets 36 extra seconds (0x24); for
		// example, a 120 second level runs for 156.
		if (meBoostersController.instance.Booster.EquippedBooster == BoosterData.BoosterSelected.DeliveryGuy)
		{
			this.levelTime = (float)(this.levelConfig.currentLevel.timeForLevel + 0x24);
		}
		else
		{
			this.levelTime = (float)this.levelConfig.currentLevel.timeForLevel;
		}
		UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.maxValue = this.levelTime;
		UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.value = this.levelTime;
		this.rev_levelTime = 0f;
		this.startLevelTimer();
		// When useGameOverHack is set, the result screen is shown at once with fixed figures.
		if (meCuisineController.instance.useGameOverHack)
		{
			UIRoot.root.result.DisplayResult(this.currentLevelNumber, 0x14, 0, 0xA, 400, 100, 10f);
		}
		// Analytics receives the XP index shifted to a one-based count.
		int num = meGameController.getInstance.currentXpIndex + 1;
		meAnalyticsManager.instance.Set_Level_Started_Event(num, levelNo, meGameController.getInstance.CurrentCusineStack.cuisineID);
	}

	/// <summary>
	/// Same start-up as InitNDStart, except that it does not reset levelEnd_ref, skips the premium
	/// FTUE check, and grants the extra time when selectedBooster is 2 rather than checking the
	/// equipped booster.
	/// </summary>
	public void InitNDStartBooster(List<LevelCustomer> lvlCustomer, int levelNo)
	{
		this.Init();
		this.currentLevelNumber = levelNo;
		if (meFTUEController.getInstance != null)
		{
			meFTUEController.getInstance.InitLevelFTUE();
		}
		this.SetLevelCustomers(lvlCustomer);
		if (UIRoot.root.preLevelSelect.selectedBooster == 2)
		{
			this.Init_DeliveryGuys();
		}
		this.SetCustomerOnTime();
		this.StartCustomerEntery();
		if (meFTUEController.getInstance != null)
		{
			meFTUEController.getInstance.checkForFTUEType();
		}
		if (UIRoot.root.preLevelSelect.selectedBooster == 2)
		{
			this.levelTime = (float)(this.levelConfig.currentLevel.timeForLevel + 0x24);
		}
		else
		{
			this.levelTime = (float)this.levelConfig.currentLevel.timeForLevel;
		}
		UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.maxValue = this.levelTime;
		UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.value = this.levelTime;
		this.rev_levelTime = 0f;
		this.startLevelTimer();
		if (meCuisineController.instance.useGameOverHack)
		{
			UIRoot.root.result.DisplayResult(this.currentLevelNumber, 0x14, 0, 0xA, 400, 100, 10f);
		}
		int num = meGameController.getInstance.currentXpIndex + 1;
		meAnalyticsManager.instance.Set_Level_Started_Event(num, levelNo, meGameController.getInstance.CurrentCusineStack.cuisineID);
	}

	/// <summary>
	/// Prepares a fresh level: empties the pending, queued, delivery-slot, coin VFX and quick-serve
	/// lists, caches LevelConfigure and zeroes the score.
	/// </summary>
	public void Init()
	{
		this.customersIntroduced = 0;
		this.levelCustomer.Clear();
		this.customerQueue.Clear();
		this.deliveryGuys_positions.Clear();
		this.coinvfxRef.Clear();
		this.result_ref = null;
		meCustomerController.instance.Quickserveproductsdata.Clear();
		this.levelConfig = LevelConfigure.getInstance;
		meGameController.getInstance.score = 0;
		if (meFTUEController.getInstance != null)
		{
			meFTUEController.getInstance.doneWithLevelFTUE = false;
		}
	}

	/// <summary>
	/// Builds one slot flag per customer with the first three set and shuffles them, except in the
	/// first take-away tutorial, where the unshuffled flags put delivery customers in slots 0, 1
	/// and 2. A delivery customer is then inserted at each marked slot.
	/// </summary>
	private void Init_DeliveryGuys()
	{
		int index = 0;
		for (int i = 0; i < this.levelCustomer.Count; i++)
		{
			if (i < 3)
			{
				this.deliveryGuys_positions.Add(1);
			}
			else
			{
				this.deliveryGuys_positions.Add(0);
			}
		}
		if (meFTUEController.getInstance != null)
		{
			// A Booster2 preference of 1 means the take-away tutorial is not started, so the slots
			// are shuffled.
			if (PlayerPrefs.GetInt("Booster2") == 1)
			{
				ListOperation.Shuffle<int>(this.deliveryGuys_positions);
			}
			else if (PlayerPrefs.GetInt("Booster2") == 0 && UIRoot.root.preLevelSelect.selectedBooster == 2 && meCuisineController.instance.selectedCuisineController.cuisineId == 1)
			{
				base.StartCoroutine(this.startTakeAwayFTUE());
			}
			else
			{
				ListOperation.Shuffle<int>(this.deliveryGuys_positions);
			}
		}
		else
		{
			ListOperation.Shuffle<int>(this.deliveryGuys_positions);
		}
		// Each pass places at least the first remaining marked slot, because RemoveAt shifts later
		// flags down one place; three passes are therefore enough to place all three delivery
		// customers.
		for (int j = 0; j < 3; j++)
		{
			for (int k = 0; k < this.deliveryGuys_positions.Count; k++)
			{
				if (this.deliveryGuys_positions[k] == 1)
				{
					index = k;
					// A new LevelCustomer is created on each insert, so this field ends up holding
					// the last one inserted.
					this.Delivery_Guy = new LevelCustomer();
					this.Delivery_Guy.name = "Kat";
					this.Delivery_Guy.CustomerID = 3;
					this.levelCustomer.Insert(index, this.Delivery_Guy);
					// After the insert, index-1 holds the previous customer and index+1 the
					// customer who was in this slot. For example, neighbours arriving at 10 s and
					// 20 s give a random arrival between 10.1 and 20. At index 0 the lower bound
					// comes from the inserted customer's own arrivalTime, which is not yet set
					// here.
					float arrivalTime;
					if (index <= 0)
					{
						arrivalTime = this.levelCustomer[index].arrivalTime + 0.1f;
					}
					else
					{
						arrivalTime = this.levelCustomer[index - 1].arrivalTime + 0.1f;
					}
					float arrivalTime2;
					if (index >= this.levelCustomer.Count)
					{
						arrivalTime2 = this.levelCustomer[index].arrivalTime;
					}
					else
					{
						arrivalTime2 = this.levelCustomer[index + 1].arrivalTime;
					}
					this.Delivery_Guy.arrivalTime = UnityEngine.Random.Range(arrivalTime, arrivalTime2);
					MonoBehaviour.print(this.Delivery_Guy.arrivalTime);
					// Delivery customers carry product id 100 in the first hold slot and 0 in the
					// other two.
					this.Delivery_Guy.productHoldingIds = new int[]
					{
						100,
						0,
						0
					};
					this.Delivery_Guy.isDeliveryGuy = true;
					this.deliveryGuys_positions.RemoveAt(k);
				}
			}
			// The total is refreshed after each pass so the HUD count includes the inserted
			// delivery customers.
			this.TotalCustomers = this.levelCustomer.Count;
			UIRoot.root.hud.UpdateCustomers(this.CurrentCustCount, this.TotalCustomers);
		}
	}

	private IEnumerator startTakeAwayFTUE()
	{
		// Waits three seconds of scaled time, then plays the second booster in-game tutorial
		// event.
		yield return new WaitForSeconds(3f);
		meFTUEController.getInstance.currentEvent = meFTUEController.getInstance.BoosterInGame_Events[1];
		meFTUEController.getInstance.currentEvent.playThisEvent();
		yield break;
	}

	public void SetLevelCustomers(List<LevelCustomer> lvlCustomer)
	{
		// Drops (3 - ExtraCust) customers from the end of the list, so each decor ExtraCust point
		// keeps one more. For example, 12 customers with ExtraCust 1 give lastKeptIndex 9, so
		// indices 11 and 10 are removed and 10 customers remain; an ExtraCust of 3 or more removes
		// none. The caller's list is changed in place.
		int num = 0x3;
		// cuisineId is one-based, hence the minus one when indexing cuisineStack.
		int extraCust = meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.ExtraCust;
		int lastKeptIndex = lvlCustomer.Count - 1 - (num - extraCust);
		for (int i = lvlCustomer.Count - 1; i > lastKeptIndex; i--)
		{
			lvlCustomer.RemoveAt(i);
		}
		this.levelCustomer.AddRange(lvlCustomer);
		this.TotalCustomers = this.levelCustomer.Count;
		UIRoot.root.hud.UpdateCustomers(this.CurrentCustCount, this.TotalCustomers);
		// premiumOrderCount is forced to 4, so the count test always passes and premium orders
		// depend only on FoodUpgrade 9 being unlocked.
		this.levelConfig.currentLevel.premiumOrderCount = 0x4;
		if (this.levelConfig.currentLevel.premiumOrderCount > 0 && meGameController.getInstance.getUnlockstate(UpgradeCardType.FoodUpgrade, 9))
		{
			this.SetPremiumIndexes();
		}
	}

	/// <summary>
	/// Shuffles all customer indices and keeps four of them. RemoveRange starts at position 3 and
	/// removes Count-4 entries, so with 10 customers positions 3 to 8 go, leaving the shuffled
	/// entries at positions 0, 1, 2 and 9. With fewer than four customers the count is negative and
	/// RemoveRange throws.
	/// </summary>
	private void SetPremiumIndexes()
	{
		this.premiumIndex = new List<int>();
		for (int i = 0; i < this.levelCustomer.Count; i++)
		{
			this.premiumIndex.Add(i);
		}
		ListOperation.Shuffle<int>(this.premiumIndex);
		this.levelConfig.currentLevel.premiumOrderCount = 0x4;
		this.premiumIndex.RemoveRange(this.levelConfig.currentLevel.premiumOrderCount - 1, this.levelCustomer.Count - this.levelConfig.currentLevel.premiumOrderCount);
		this.AssignPremium();
	}

	private void AssignPremium()
	{
		for (int i = 0; i < this.premiumIndex.Count; i++)
		{
			// Premium id 9 marks the order; AppearCustomer still checks unlock state before the
			// customer actually holds a premium item.
			this.levelCustomer[this.premiumIndex[i]].premiumID = 9;
		}
	}

	private void SetCustomerOnTime()
	{
		// Rebuilt on every level; a later customer with the same arrival time is put ahead of the
		// earlier ones in the group list.
		this.customerOnTime = new Dictionary<float, List<LevelCustomer>>();
		for (int i = 0; i < this.levelCustomer.Count; i++)
		{
			List<LevelCustomer> list = new List<LevelCustomer>();
			list.Add(this.levelCustomer[i]);
			if (this.customerOnTime.ContainsKey(this.levelCustomer[i].arrivalTime))
			{
				list.AddRange(this.customerOnTime[this.levelCustomer[i].arrivalTime]);
				this.customerOnTime[this.levelCustomer[i].arrivalTime] = list;
			}
			else
			{
				this.customerOnTime.Add(this.levelCustomer[i].arrivalTime, list);
			}
		}
	}

	/// <summary>
	/// Resets elapsed time and starts the spawning coroutine, overwriting any previous handle.
	/// </summary>
	public void StartCustomerEntery()
	{
		this.startTimer = 0f;
		this.isCustomerEnteryStarted = true;
		this.startEnetry_ref = base.StartCoroutine(this.StartEnetry());
	}

	/// <summary>
	/// Stops spawning only if a handle exists.
	/// </summary>
	public void StopCustomerEntry()
	{
		if (this.startEnetry_ref != null)
		{
			base.StopCoroutine(this.startEnetry_ref);
			this.startEnetry_ref = null;
			this.isCustomerEnteryStarted = true;
		}
	}

	/// <summary>
	/// Restarts spawning without resetting startTimer, so arrivals continue from the time already
	/// elapsed.
	/// </summary>
	public void ResumeCustomerEntry()
	{
		this.isCustomerEnteryStarted = true;
		this.startEnetry_ref = base.StartCoroutine(this.StartEnetry());
	}

	/// <summary>
	/// Spawns the front customer's arrival group at once, ignoring the timer and the seat check;
	/// with an empty levelCustomer the index 0 access throws.
	/// </summary>
	public void callNextCustomer()
	{
		this.AppearCustomer(this.customerOnTime[this.levelCustomer[0].arrivalTime]);
	}

	public void CheckIfCustomerInQueue()
	{
		if (this.customerQueue.Count > 0)
		{
			// isAvailable(1) returns a free Seat or null; each call seats at most the front queued
			// customer.
			Seat seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.isAvailable(1);
			if (seat != null)
			{
				this.AppearCustomer(this.customerQueue[0], seat);
				this.customerQueue.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Each frame adds deltaTime to startTimer. Once it reaches the front customer's arrival time,
	/// a free seat spawns that customer's whole arrival group, while no free seat moves just that
	/// customer to the queue. Both happen only in Playing state; otherwise the front customer
	/// waits. The loop ends when the list is empty.
	/// </summary>
	private IEnumerator StartEnetry()
	{
		while (this.isCustomerEnteryStarted && this.levelCustomer.Count > 0)
		{
			this.startTimer += Time.deltaTime;
			if (this.startTimer >= this.levelCustomer[0].arrivalTime)
			{
				if (meCuisineController.instance.selectedCuisineController.customersSeatReference.isAvailable())
				{
					if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
					{
						this.AppearCustomer(this.customerOnTime[this.levelCustomer[0].arrivalTime]);
					}
				}
				else if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
				{
					this.customerQueue.Add(this.levelCustomer[0]);
					this.levelCustomer.RemoveAt(0);
				}
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Spawns each customer of one arrival group from the object pool by name, picks a seat and
	/// starts the customer walking in.
	/// </summary>
	private void AppearCustomer(List<LevelCustomer> data)
	{
		for (int i = 0; i < data.Count; i++)
		{
			GameObject @object = meObjectPoolController.GetObject(data[i].name);
			if (@object != null)
			{
				meCustomer component = @object.GetComponent<meCustomer>();
				Seat seat = new Seat();
				// On a tutorial level with FTUE steps, the first step uses seat 0 and later steps
				// use seat 3; other levels use a random seat. levelSequence is indexed by level
				// number minus one.
				if (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent == null)
				{
					if (meFTUEController.getInstance.levelSequence[this.currentLevelNumber - 1].LevelNumber != string.Empty)
					{
						if (meFTUEController.getInstance.levelSequence[this.currentLevelNumber - 1].FTUE_Sequence.Count > 0)
						{
							if (meFTUEController.getInstance.levelFTUESequence_No == 0)
							{
								seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.references[0];
							}
							else if (meFTUEController.getInstance.levelFTUESequence_No >= 1)
							{
								seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.references[3];
							}
						}
						else
						{
							seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.getRandomSeatLocation();
						}
					}
					else
					{
						seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.getRandomSeatLocation();
					}
				}
				else if (meFTUEController.getInstance != null)
				{
					if (meFTUEController.getInstance.levelSequence[this.currentLevelNumber - 1].FTUE_Sequence.Count > 0 && meFTUEController.getInstance.levelFTUESequence_No == 0)
					{
						seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.references[0];
					}
					else if (meFTUEController.getInstance.levelSequence[this.currentLevelNumber - 1].FTUE_Sequence.Count > 0)
					{
						seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.references[3];
					}
					else
					{
						seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.getRandomSeatLocation();
					}
				}
				else
				{
					seat = meCuisineController.instance.selectedCuisineController.customersSeatReference.getRandomSeatLocation();
				}
				// Customer data and the delivery flag are set before Init, then the seat, then
				// MoveIn.
				if (component != null && seat != null)
				{
					component.customer = data[i];
					component.isDeliveryGuy = data[i].isDeliveryGuy;
					component.Init();
					component.SetSeat(seat);
					component.MoveIn();
					// The premium item is given only when the id is not -1 and the item is
					// unlocked, either because total unlocked levels have reached its unlock level
					// or through its unlock state.
					if (data[i].premiumID != -1 && (meGameController.getInstance.getTotalUnlockedLevels() >= meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, data[i].premiumID) || meGameController.getInstance.getUnlockstate(UpgradeCardType.FoodUpgrade, data[i].premiumID)))
					{
						component.isHoldingPremiumItem = true;
						component.premiumItemID = data[i].premiumID;
					}
				}
				// Removed from the pending list by reference, so iterating over data is
				// unaffected.
				this.customerInScene.Add(component);
				this.levelCustomer.Remove(data[i]);
			}
			else
			{
				// The pool returned no object, so a pending customer goes to the queue instead.
				this.customerQueue.Add(this.levelCustomer[i]);
				this.levelCustomer.RemoveAt(i);
			}
		}
		// The counter moves once per call, which is once per arrival group.
		this.CurrentCustCount++;
		UIRoot.root.hud.UpdateCustomers(this.CurrentCustCount, this.TotalCustomers);
	}

	/// <summary>
	/// Seats one queued customer at the given seat. Unlike the group version, SetSeat runs before
	/// Init, and the premium check needs an upgrade level above zero instead of the unlock state.
	/// Nothing happens if the pool has no object.
	/// </summary>
	private void AppearCustomer(LevelCustomer data, Seat seatRef)
	{
		GameObject @object = meObjectPoolController.GetObject(data.name);
		if (@object != null)
		{
			meCustomer component = @object.GetComponent<meCustomer>();
			if (component != null && seatRef != null)
			{
				component.customer = data;
				component.isDeliveryGuy = data.isDeliveryGuy;
				component.SetSeat(seatRef);
				component.Init();
				component.MoveIn();
				if (data.premiumID != -1 && (meGameController.getInstance.getTotalUnlockedLevels() >= meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, data.premiumID) || meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, data.premiumID) > 0))
				{
					component.isHoldingPremiumItem = true;
					component.premiumItemID = data.premiumID;
				}
			}
			this.customerInScene.Add(component);
			this.CurrentCustCount++;
			this.levelCustomer.Remove(data);
			UIRoot.root.hud.UpdateCustomers(this.CurrentCustCount, this.TotalCustomers);
		}
	}

	/// <summary>
	/// Once every customer is done, sets the idle state, stops the clock and restarts the level-end
	/// coroutine with no delay.
	/// </summary>
	public void checkGameEnd()
	{
		if (this.doneCustomers >= this.TotalCustomers)
		{
			meGameController.getInstance.gameState = meGameController.GameState.idle;
			meGameController.getInstance.screenstate = meGameController.ScreenState.none;
			meGameController.getInstance.tempScreenState = meGameController.ScreenState.none;
			this.StopLevelTimer();
			if (this.levelEnd_ref != null)
			{
				base.StopCoroutine(this.levelEnd_ref);
				this.levelEnd_ref = null;
			}
			this.levelEnd_ref = base.StartCoroutine(this.StartLevelEndProcess(0f));
		}
	}

	/// <summary>
	/// A pending XP level-up is shown first; showResultAfterXPLevelUp later clears it and shows the
	/// result. result_ref keeps a second result coroutine from starting.
	/// </summary>
	public void ShowResultScreen()
	{
		if (!meGameController.getInstance.isGamePlayXPlevelUp)
		{
			if (this.result_ref == null)
			{
				this.result_ref = base.StartCoroutine(this.showResult());
			}
		}
		else
		{
			meGameController.getInstance.ShowXP_LevelUp(meGameController.getInstance.gamePlayXPIndex);
		}
	}

	/// <summary>
	/// Waits 1.5 seconds of scaled time, then starts showResult unless one is already tracked.
	/// </summary>
	private IEnumerator ShowResultDelay()
	{
		yield return new WaitForSeconds(1.5f);
		if (this.result_ref == null)
		{
			this.result_ref = base.StartCoroutine(this.showResult());
		}
		yield break;
	}

	/// <summary>
	/// Stops entry and the clock, stops each spawned customer's move coroutines and sends it out,
	/// collects coins, then shows the level number, served, lost, 0 and the HUD's coin, tip and
	/// bonus totals.
	/// </summary>
	public IEnumerator showResult()
	{
		this.stopEntry();
		this.StopLevelTimer();
		for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
		{
			if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef != null)
			{
				meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef);
			}
			else
			{
				meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().MovesIn());
			}
			if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveoutRef != null)
			{
				meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveoutRef);
			}
			else
			{
				this.customerInScene[i].StopCoroutine(this.customerInScene[i].MovesOut());
			}
			this.customerInScene[i].MoveOut();
		}
		meCuisineController.instance.selectedCuisineController.customersSeatReference.checkNonCollected_coins();
		UIRoot.root.result.Root.SetActive(true);
		// GameEnd_Source is silenced here; PlayLevelEndMusic raises it to 1.
		meAudioController.instance.aData.GameEnd_Source.volume = 0f;
		UIRoot.root.result.DisplayResult(this.levelConfig.currentLevel.levelNumber, this.custServed, this.custLost, 0, UIRoot.root.hud.collectedCoins, UIRoot.root.hud.collectedTips, UIRoot.root.hud.collectedBonus);
		if (this.result_ref != null)
		{
			base.StopCoroutine(this.result_ref);
		}
		else
		{
			base.StopCoroutine(this.showResult());
		}
		yield return null;
	}

	/// <summary>
	/// Shows the result after one second; here the result appears before entry and the clock are
	/// stopped.
	/// </summary>
	public IEnumerator showResultAfterServed()
	{
		yield return new WaitForSeconds(1f);
		meCuisineController.instance.selectedCuisineController.customersSeatReference.checkNonCollected_coins();
		UIRoot.root.result.Root.SetActive(true);
		UIRoot.root.result.DisplayResult(this.levelConfig.currentLevel.levelNumber, this.custServed, this.custLost, 0, UIRoot.root.hud.collectedCoins, UIRoot.root.hud.collectedTips, UIRoot.root.hud.collectedBonus);
		this.stopEntry();
		this.StopLevelTimer();
		yield break;
	}

	/// <summary>
	/// Clears the level-up flag and restarts the delayed result coroutine, stopping any earlier
	/// one.
	/// </summary>
	public void showResultAfterXPLevelUp()
	{
		if (meGameController.getInstance.isGamePlayXPlevelUp)
		{
			meGameController.getInstance.isGamePlayXPlevelUp = false;
			if (this.result_refdelay != null)
			{
				base.StopCoroutine(this.result_refdelay);
				this.result_refdelay = null;
			}
			this.result_refdelay = base.StartCoroutine(this.ShowResultDelay());
		}
	}

	/// <summary>
	/// Full reset between levels: zeroes the counters, stops spawning, disables each customer's
	/// skeleton and returns its object to the pool, then empties all three customer lists.
	/// </summary>
	public void ResetCustomers_InScene()
	{
		this.CurrentCustCount = 0;
		this.doneCustomers = 0;
		this.custServed = 0;
		this.custLost = 0;
		this.TotalCustomers = 0;
		this.stopEntry();
		for (int i = 0; i < this.customerInScene.Count; i++)
		{
			this.customerInScene[i].customerSkeleton.enabled = false;
			meObjectPoolController.objectPool.PoolObject(this.customerInScene[i].gameObject);
		}
		this.customerInScene.Clear();
		this.customerQueue.Clear();
		this.levelCustomer.Clear();
	}

	private void startLevelTimer()
	{
		this.levelTimer_ref = base.StartCoroutine(this.LevelTimer());
	}

	public void StopLevelTimer()
	{
		if (this.levelTimer_ref != null)
		{
			base.StopCoroutine(this.levelTimer_ref);
			this.levelTimer_ref = null;
		}
		else
		{
			base.StopCoroutine(this.LevelTimer());
		}
	}

	public void PauseLevelTimer()
	{
		this.pauseTimer = true;
	}

	public void ResumeLevelTimer()
	{
		this.pauseTimer = false;
	}

	/// <summary>
	/// Counts levelTime down and rev_levelTime up on each unpaused frame. As the whole-second part
	/// of levelTime reaches 15, 14 and 13, the warning clip plays once at each value if SFX is on;
	/// for example, 15.9 truncates to 15. The loop exits when time runs out or gamePlayStarted
	/// becomes false, and either way the level ends.
	/// </summary>
	private IEnumerator LevelTimer()
	{
		bool playonce = false;
		bool playtwice = false;
		bool playthrice = false;
		while (this.levelTime > 0f)
		{
			if (!this.pauseTimer)
			{
				if (!meGameController.getInstance.gamePlayStarted)
				{
					break;
				}
				this.levelTime -= Time.deltaTime;
				UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.value = this.levelTime;
				this.rev_levelTime += Time.deltaTime;
				UIRoot.root.hud.LevelTimer_Text.text = "LevelTime::" + (int)this.rev_levelTime;
				if ((int)this.levelTime == 0xF && !playonce)
				{
					if (meGameController.playerData.audioSettings.Sfx)
					{
						meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.Last15sec);
					}
					playonce = true;
				}
				if ((int)this.levelTime == 0xE && !playtwice)
				{
					if (meGameController.playerData.audioSettings.Sfx)
					{
						meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.Last15sec);
					}
					playtwice = true;
				}
				if ((int)this.levelTime == 0xD && !playthrice)
				{
					if (meGameController.playerData.audioSettings.Sfx)
					{
						meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.Last15sec);
					}
					playthrice = true;
				}
			}
			yield return null;
		}
		// Same end steps as checkGameEnd, plus startLevelTimerEnd_Process sends the remaining
		// customers out.
		meGameController.getInstance.gameState = meGameController.GameState.idle;
		meGameController.getInstance.screenstate = meGameController.ScreenState.none;
		meGameController.getInstance.tempScreenState = meGameController.ScreenState.none;
		this.stopEntry();
		if (this.levelEnd_ref != null)
		{
			base.StopCoroutine(this.levelEnd_ref);
			this.levelEnd_ref = null;
		}
		this.levelEnd_ref = base.StartCoroutine(this.StartLevelEndProcess(0f));
		base.StartCoroutine(this.startLevelTimerEnd_Process());
		this.StopLevelTimer();
		yield break;
	}

	/// <summary>
	/// Stops spawning without touching isCustomerEnteryStarted.
	/// </summary>
	public void stopEntry()
	{
		if (this.startEnetry_ref != null)
		{
			base.StopCoroutine(this.startEnetry_ref);
			this.startEnetry_ref = null;
		}
		else
		{
			base.StopCoroutine(this.StartEnetry());
		}
	}

	/// <summary>
	/// Stops the result coroutine and clears its handle so ShowResultScreen can start it again.
	/// </summary>
	public void StopResultDisp()
	{
		if (this.result_ref != null)
		{
			base.StopCoroutine(this.result_ref);
			this.result_ref = null;
		}
		else
		{
			base.StopCoroutine(this.showResult());
		}
	}

	/// <summary>
	/// Sets the idle state and shows a result with fixed figures, keeping useGameOverHack true only
	/// for that call.
	/// </summary>
	public void EndLevel_Hack()
	{
		meGameController.getInstance.gameState = meGameController.GameState.idle;
		meCuisineController.instance.useGameOverHack = true;
		UIRoot.root.result.DisplayResult(this.currentLevelNumber, 200, 0, 10, 4000, 1000, 100f);
		meCuisineController.instance.useGameOverHack = false;
	}

	/// <summary>
	/// Stops each spawned customer's move-in and move-out coroutines and sends it out, the same
	/// loop showResult uses.
	/// </summary>
	private IEnumerator startLevelTimerEnd_Process()
	{
		for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
		{
			if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef != null)
			{
				meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef);
			}
			else
			{
				meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().MovesIn());
			}
			if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveoutRef != null)
			{
				meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveoutRef);
			}
			else
			{
				this.customerInScene[i].StopCoroutine(this.customerInScene[i].MovesOut());
			}
			this.customerInScene[i].MoveOut();
		}
		yield return null;
	}

	/// <summary>
	/// After t seconds, starts trashing items and reports lost customers as doneCustomers minus
	/// custServed; for example, 12 done with 9 served reports 3.
	/// </summary>
	private IEnumerator StartLevelEndProcess(float t)
	{
		yield return new WaitForSeconds(t);
		base.StartCoroutine(meTrashController.trashController.trashItemsOnLevelEnd());
		TaskConfiguration.getInstance.CheckLostCustomers(this.doneCustomers - this.custServed);
		yield break;
	}

	/// <summary>
	/// Win or lose depends on whether the first HUD gold star is active, which picks both the clip
	/// and VFX state 1 or 0. Background music drops to 0.2 here and returns to 0.3 in SwapHud.
	/// </summary>
	public IEnumerator PlayLevelEndMusic(float t)
	{
		yield return new WaitForSeconds(t);
		UnityEngine.Debug.Log("Inside PlayLevelEndMusic()");
		meGameController.getInstance.StopAllInGameSfx();
		meAudioController.instance.aData.GameEnd_Source.volume = 1f;
		meAudioController.instance.setBG_Music(BGStates.SET_VOLUME, 0.2f);
		if (UIRoot.root.hud.GoldStar_Refs[0].activeInHierarchy)
		{
			if (meGameController.playerData.audioSettings.Sfx)
			{
				meAudioController.instance.aData.GameEnd_Source.PlayOneShot(meAudioController.instance.aData.GameWin_Clip);
			}
			welmeVanController.vfxController.LevelEndVFXState(1);
		}
		else
		{
			if (meGameController.playerData.audioSettings.Sfx)
			{
				meAudioController.instance.aData.GameEnd_Source.PlayOneShot(meAudioController.instance.aData.GameLose_Clip);
			}
			welmeVanController.vfxController.LevelEndVFXState(0);
		}
		base.StartCoroutine(this.SwapHud(1.2f));
		yield break;
	}

	/// <summary>
	/// After t seconds, hides the game HUD, shows the common HUD and moves on to the result check.
	/// </summary>
	private IEnumerator SwapHud(float t)
	{
		yield return new WaitForSeconds(t);
		UIRoot.root.hud.Hide();
		meAudioController.instance.setBG_Music(BGStates.SET_VOLUME, 0.3f);
		UIRoot.root.commonhudRoot.SetActive(true);
		base.StartCoroutine(this.CheckforResultDisplay(0f));
		yield break;
	}

	/// <summary>
	/// First link of the results chain: collects leftover coins, then starts the end music, which
	/// leads on to SwapHud and ShowResultScreen.
	/// </summary>
	public IEnumerator CollectRemainingCoins(float t)
	{
		yield return new WaitForSeconds(t);
		base.StartCoroutine(meCuisineController.instance.selectedCuisineController.customersSeatReference.checkNonCollected_coins());
		base.StartCoroutine(this.PlayLevelEndMusic(0f));
		yield break;
	}

	private IEnumerator CheckforResultDisplay(float t)
	{
		yield return new WaitForSeconds(t);
		this.ShowResultScreen();
		yield break;
	}

	/// <summary>
	/// Toggles between normal and double speed; any scale other than 1 goes back to 1.
	/// </summary>
	public void FF_Hack()
	{
		if (Time.timeScale == 1f)
		{
			Time.timeScale = 2f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
}
