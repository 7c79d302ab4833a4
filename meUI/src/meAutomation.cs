/*
 * Runs a food station's timed production cycle and the slot containers it fills. Start or Init
 * resets the slots and, for AutoStart stations, schedules StartAutomation. StartAutomation closes
 * the station, plays looping animation, audio and effects, and starts the Progress coroutine.
 * Progress counts processTime down each frame and, at zero, calls back into
 * ChangeProductAppearance for ordinary stations or CreateAutomationIngredient for automatic
 * machines, which place pooled objects into the meAutomationContainer slots under referencePos.
 * numberOfSlotsFilled and stationsIsProcessing gate every step; OnTrashAutomation and
 * ResetAutomation lower or clear them so a new cycle can begin, while tutorial (FTUE) checks
 * change timing and per-cuisine particles are spawned and pooled alongside.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// The effects list, effectRef map, playEffect, stopEffect, lastVFX_State and AddedRefs used below
/// are inherited from welmeVanOperations.
/// </summary>
public class meAutomation : welmeVanOperations
{
	/// <summary>
	/// Slot anchors; every element must carry a meAutomationContainer, because Init, both Create
	/// methods, Progress and ResetAutomation fetch it without a null check.
	/// </summary>
	public GameObject[] referencePos;
	/// <summary>
	/// Pool key passed to meObjectPoolController.GetObject; it is also matched against the level's
	/// FTUE sequence names in checkForAutomationFTUE and against "Veggies" when ingredients are
	/// initialized.
	/// </summary>
	public string productName;
	/// <summary>
	/// In Progress, 0 selects teaFills[timerIndex_Ref] and any other value sandwichFills[0]. The
	/// value 8 lets the timer run whatever the slot count, skips the full-slots stop, and makes
	/// OnTrashAutomation zero the count.
	/// </summary>
	public int automationID;
	public AutomationType automationType;
	public MachineStatus machineStatus;
	/// <summary>
	/// Replaced in Start by the meStaionController found on this object or a parent, so an
	/// inspector value does not survive Start.
	/// </summary>
	public meStaionController stationController;

	[Space(10)]
	public SpriteRenderer ImageHolder;
	/// <summary>
	/// StartAutomation swaps in closedState while processing; openState is shown when products are
	/// placed or by setDefaultOpen. Either may be left unset to skip its swap.
	/// </summary>
	public Sprite closedState;
	public Sprite openState;
	public SpriteRenderer SlotsImage;

	/// <summary>
	/// Set by StartAutomation and cleared when the timer finishes, the slots fill, or a reset or
	/// trash clears it; StartAutomation refuses to start while it is set, and Progress loops only
	/// while it is set.
	/// </summary>
	bool stationsIsProcessing;
	/// <summary>
	/// Count of occupied slots, compared with stationController.defaultParam.unlockedSlots (not the
	/// unlockedSlots field) to decide whether the timer runs and whether a new cycle may start.
	/// </summary>
	int numberOfSlotsFilled;

	/// <summary>
	/// Most recently placed pooled object; ChangeIngredientAppearance and the finished-sound check
	/// in ChangeProductAppearance act on it.
	/// </summary>
	public GameObject objectReference;

	/// <summary>
	/// Seconds left in the current cycle, counted down by Progress.
	/// </summary>
	float processTime;

	protected meAudio thisAudio;
	/// <summary>
	/// Upper bound on the slot indices CreateAutomationProduct visits, separate from the count
	/// limit in defaultParam. Example: field 3, two referencePos entries and a defaultParam limit
	/// of 1 visit indices 0 and 1, but an AutoStart station places only one product.
	/// </summary>
	public int unlockedSlots;
	public int timerIndex_Ref;
	/// <summary>
	/// Index of the child under each ImageHolder anchor used for effect positions; setParticle
	/// handles 0 to 3 and spawns nothing for other values.
	/// </summary>
	public int CurrentItemLevel;

	#region new VFX properties

	/// <summary>
	/// Effect instances are kept so cuisineSpecificPoolback, poolbackGreenBlink and
	/// poolbackTraySmoke can return them to welmeVanController.vfxController.
	/// </summary>
	GameObject partiFront;
	GameObject PartiBack;
	GameObject BlinkParticale;

	GameObject partiGreenBlink;
	GameObject partiBubble;
	GameObject partiTraySmoke;
	GameObject partiWhistleSmoke;

	#endregion

	public GameObject lockObject;

	/// <summary>
	/// Handle to the running Progress coroutine so OnTrashAutomation can stop it before restarting.
	/// </summary>
	public Coroutine ProcessRef;

	public Spine.Unity.SkeletonAnimation makingAnimSkeleton;
	Collider2D col2D = new Collider2D();

	/// <summary>
	/// True once at least one slot is counted. For non-automatic AutoStart stations the count only
	/// rises when Progress recounts at the end of a cycle, so products placed but still processing
	/// do not make this true.
	/// </summary>
	public bool CanBeserved
	{
		get
		{
			if (numberOfSlotsFilled > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	/// <summary>
	/// Ends the processing effect whenever the station is disabled, at any stage of the cycle.
	/// </summary>
	void OnDisable()
	{
		stopEffect(effectStates.PROCESSING);
	}

	/// <summary>
	/// Resets the station for a new session. While a tutorial event runs, the reset happens only if
	/// this level's FTUE sequence has no entry named productName or the current step targets this
	/// exact GameObject as an automatic station; otherwise Init changes nothing beyond the effect
	/// setup above. The auto-start delay is 1 second in the tutorial path and 0.1 seconds
	/// otherwise.
	/// </summary>
	public void Init()
	{
		partiFront = null;
		PartiBack = null;

		// Spawns the extra reference effect only once; later Init calls see spawnedObj already set
		// and skip it.
		if (useAddedRefs && AddedRefs.spawnedObj == null)
		{
			AddedRefs.spawnedObj = welmeVanController.PlayEffects(AddedRefs.referenceobjName.name, AddedRefs.referenceObj.transform.position);
		}
		if(meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && stationController!=null && meFTUEController.getInstance.currentEvent!=null)
		{
			// Guards the Steps index below against a finished step list.
			if(meFTUEController.getInstance.currentEvent.currentActionStep < meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count)
			{
				if(checkForAutomationFTUE() || (meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isAutomaticStation && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName == gameObject.name))
				{
					
					// Maps each effect state to its first index in effects; duplicate states keep
					// the earlier index, and repeated Init calls add nothing new.
					for (int i = 0; i < effects.Count; i++)
					{
						if (!effectRef.ContainsKey(effects[i].State))
						{
							effectRef.Add(effects[i].State, i);
						}
					}
					
					if (automationType == AutomationType.AutoStart)
					{
						
						// Invoke finds StartAutomation by name, so this string must match the
						// method name.
						Invoke("StartAutomation", 1.0f);
					}
					stationsIsProcessing = false;
					numberOfSlotsFilled = 0;
					// Clears the containers' references without pooling the objects;
					// ResetAutomation is the path that returns them to the pool.
					for (int i = 0; i < referencePos.Length; i++)
					{
						meAutomationContainer g = referencePos[i].GetComponent<meAutomationContainer>();
						g.ItemHolding = null;
					}
				}

			}
		}
		else
		{
			
			for (int i = 0; i < effects.Count; i++)
			{
				if (!effectRef.ContainsKey(effects[i].State))
				{
					effectRef.Add(effects[i].State, i);
				}
			}
			
			if (automationType == AutomationType.AutoStart)
			{
				
				Invoke("StartAutomation", 0.1f);
			}
			stationsIsProcessing = false;
			numberOfSlotsFilled = 0;
			for (int i = 0; i < referencePos.Length; i++)
			{
				meAutomationContainer g = referencePos[i].GetComponent<meAutomationContainer>();
				g.ItemHolding = null;
			}

		}
	}
	/// <summary>
	/// Audio comes from a child for AutoStart stations and from this object otherwise. Start does
	/// not run Init for stations that are not automatic machines.
	/// </summary>
	void Start()
	{
		if (automationType == AutomationType.AutoStart)
		{
			thisAudio = GetComponentInChildren<meAudio>();
		}
		else
		{
			thisAudio = GetComponent<meAudio>();
		}
		stationController = GetComponentInParent<meStaionController>();
		if (stationController.isAutomaticMachine)
			Init();
	}
	/// <summary>
	/// Starts one production cycle if the station is idle and below its slot limit, and does
	/// nothing otherwise. Non-automatic AutoStart stations place their products first, so the slots
	/// show items while Progress times them; the callback later finishes those items or, on
	/// automatic machines, creates ingredients.
	/// </summary>
	public void StartAutomation()
	{
		if (numberOfSlotsFilled < stationController.defaultParam.unlockedSlots && stationsIsProcessing == false)
		{
			if (automationType == AutomationType.AutoStart && !stationController.isAutomaticMachine)
			{
				// Placed products are counted as filled only once the cycle has finished them.
				int filledBeforePlacing = numberOfSlotsFilled;
				CreateAutomationProduct();
				numberOfSlotsFilled = filledBeforePlacing;
			}
			// CreateAutomationProduct may just have switched to openState; this puts closedState
			// back so the station looks closed while processing.
			if (closedState != null && ImageHolder.sprite != closedState)
			{
				ImageHolder.sprite = closedState;
			}
			stationsIsProcessing = true;

			if (makingAnimSkeleton != null)
			{
				// Loops the making animation during the cycle; the callback sets the same
				// animation to non-looping when the cycle ends.
				makingAnimSkeleton.state.SetAnimation(0, makingAnimSkeleton.AnimationName, true);

				if (meGameController.playerData.audioSettings.Sfx)
				{
					if (thisAudio != null)
						thisAudio.PlayAudio(PlayType.PROCESSING);
				}
			}
			// Recorded so finished products and ingredients can stop the same effect state.
			lastVFX_State = effectStates.PROCESSING;
			playEffect(effectStates.PROCESSING);
			// The callback runs synchronously inside Progress after it has cleared
			// stationsIsProcessing and reloaded processTime; Progress only ever passes 1.
			ProcessRef = StartCoroutine(Progress((response) =>
			{
				if (response == 1)
				{
					stopEffect(effectStates.PROCESSING);
					if (makingAnimSkeleton != null)
					{
						makingAnimSkeleton.state.SetAnimation(0, makingAnimSkeleton.AnimationName, false);
					}

					if (!stationController.isAutomaticMachine)
					{
						ChangeProductAppearance();
					}
					else
					{
						CreateAutomationIngredient();
					}
				}
			}));
		}
	}

	/// <summary>
	/// Fills empty containers with pooled products and links each container back to this station.
	/// Only AutoStart stations raise numberOfSlotsFilled here, and placement stops once that count
	/// reaches defaultParam.unlockedSlots. Example: limit 2, all slots empty and count 0 put
	/// products in slots 0 and 1 with count 2, which StartAutomation then restores to 0.
	/// </summary>
	void CreateAutomationProduct()
	{
		if (thisAudio != null)
		{
			// Cuts the processing loop sound before the ready sound plays.
			thisAudio.thisSouce.source.Stop();
			if (automationType == AutomationType.AutoStart)
			{
				if (meGameController.playerData.audioSettings.Sfx)
				{
					if (stationController.isAutomaticMachine)
						meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.AMItemReady);
					else
						thisAudio.PlayAudio(PlayType.POST_PROCESSING);
				}
			}
		}
		for (int i = 0; i < unlockedSlots; i++)
		{
			if (i <= referencePos.Length - 1)
			{
				meAutomationContainer g = referencePos[i].GetComponent<meAutomationContainer>();
				if (g.ItemHolding == null && numberOfSlotsFilled < stationController.defaultParam.unlockedSlots)
				{
					
					objectReference = meObjectPoolController.GetObject(productName);
					objectReference.GetComponent<meProduct>().Init();
					g.ItemHolding = objectReference;
					// Position and scale are copied from the container's anchor, and the product
					// is parented to the slot object so it moves with it.
					objectReference.transform.position = g.referencePos.position;
					objectReference.transform.localScale = g.referencePos.localScale;
					objectReference.transform.parent = referencePos[i].transform;
					g.SetAutomationReference(this);
					if (automationType == AutomationType.AutoStart)
					{
						numberOfSlotsFilled++;
					}
				}
			}
		}
		// Tray smoke and the green light play only on a change to openState, so a station already
		// open gets no repeat; the smoke is pooled two seconds later.
		if (openState != null && ImageHolder.sprite != openState)
		{
			ImageHolder.sprite = openState;

			playTraySmoke();
			playGreenBlink();
			Invoke("poolbackTraySmoke", 2.0f);
		}
	}
	/// <summary>
	/// Fills every empty container on an automatic machine with a pooled ingredient and marks each
	/// one finished at once through ChangeIngredientAppearance. Unlike CreateAutomationProduct it
	/// does not stop at the unlocked-slot limit, and AutoStart stations count each placed
	/// ingredient.
	/// </summary>
	void CreateAutomationIngredient()
	{
		// The ready sound plays only when sound effects are on and this object has audio.
		if (thisAudio != null && meGameController.playerData.audioSettings.Sfx && stationController.isAutomaticMachine)
		{
			thisAudio.thisSouce.source.Stop();
			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.AMItemReady);
		}
		for (int i = 0; i < referencePos.Length; i++)
		{
			meAutomationContainer g = referencePos[i].GetComponent<meAutomationContainer>();
			if (g.ItemHolding == null && stationController.isAutomaticMachine)
			{
				
				objectReference = meObjectPoolController.GetObject(productName);
				// Stores the pooled object's current rotation and a fixed 0.57 scale as its
				// warming values before InitForAutomation runs.
				objectReference.GetComponent<meIngredient>().initWarmingRot = objectReference.transform.eulerAngles;
				objectReference.GetComponent<meIngredient>().initWarmingScale = new Vector3(0.57f, 0.57f, 1);
				if (productName == "Veggies")
				    objectReference.GetComponent<meIngredient>().InitForAutomation(true);
				else
				    objectReference.GetComponent<meIngredient>().InitForAutomation(false);
				g.ItemHolding = objectReference;
				objectReference.transform.position = g.referencePos.position;
				objectReference.transform.localScale = g.referencePos.localScale;
				objectReference.transform.parent = referencePos[i].transform;
				g.SetAutomationReference(this);
				// objectReference is the ingredient just placed, so each ingredient is prepared
				// right after its own placement.
				ChangeIngredientAppearance();
				if (automationType == AutomationType.AutoStart)
				{
					numberOfSlotsFilled++;
				}
			}
		}
	}
	/// <summary>
	/// Finishes a cycle for non-automatic stations. AutoStart stations turn every held product into
	/// its finished sprite and stop its processing effect; other stations only now place products
	/// through CreateAutomationProduct, which does not count them. In both paths the tutorial
	/// advances when the current step names this GameObject as an automatic or tappable automatic
	/// station and is not a UI event.
	/// </summary>
	void ChangeProductAppearance()
	{
		
		if (automationType == AutomationType.AutoStart)
		{
			if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && stationController != null && meFTUEController.getInstance.currentEvent != null && meFTUEController.getInstance.currentEvent.currentActionStep < meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count)
			{
				if (meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isAutomaticStation || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isTappable_AutomaticStation)
				{
					if (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName == gameObject.name)
					{
						meFTUEController.getInstance.currentEvent.playNextStep();
					}
				}
			}

			// The first time "TeaStation 1" finishes a cycle, one analytics event is sent and a
			// PlayerPrefs flag is set, so later cycles and later sessions on the same device skip
			// it.
			if (this.gameObject.name == "TeaStation 1")
			{
				int teaStation = PlayerPrefs.GetInt("is_Chai_Filled");
				if (teaStation == 0)
				{
					meAnalyticsManager.instance.SetFTUE_Chai_Filled_Event();
					PlayerPrefs.SetInt("is_Chai_Filled", 1);
				}
			}
			// Every product held in a slot is finished here.
			for (int i = 0; i < referencePos.Length; i++)
			{
				GameObject heldProduct = referencePos[i].GetComponent<meAutomationContainer>().ItemHolding;
				if (heldProduct != null)
				{
					heldProduct.GetComponent<meProduct>().SetProductSprite();
					heldProduct.GetComponent<meProduct>().stopEffect(lastVFX_State);
				}
			}
			// objectReference is never cleared in this class, so after the first placement this
			// sound plays at the end of every AutoStart cycle.
			if (objectReference != null)
			{
			thisAudio.PlayAudio(PlayType.POST_PROCESSING);
			}
		}
		else
		{
				// Every branch below places products; only a matching tutorial step also advances
				// the tutorial.
				if(meFTUEController.getInstance != null)
				{
				if (!meFTUEController.getInstance.doneWithFTUE && stationController != null && meFTUEController.getInstance.currentEvent != null)
				{
				if (meFTUEController.getInstance.currentEvent.currentActionStep < meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count)
				{
				if ((meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isAutomaticStation || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isTappable_AutomaticStation)
					&& !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName == gameObject.name)
				{
					CreateAutomationProduct();
					meFTUEController.getInstance.currentEvent.playNextStep();
				}
				else
				{
					CreateAutomationProduct();
				}
				}
				}
				else
				{
				CreateAutomationProduct();
				}
				}
				else
				{
			CreateAutomationProduct();
			}
		}
	}
	/// <summary>
	/// Only AutoStart stations mark the latest ingredient as draggable and ready to assemble,
	/// switch it to cooked and stop its processing effect.
	/// </summary>
	void ChangeIngredientAppearance()
	{
		if (automationType == AutomationType.AutoStart)
		{
			if (objectReference != null)
			{
				objectReference.GetComponent<meIngredient>().canBeAssembled = true;
				objectReference.GetComponent<meIngredient>().canBeDraggable = true;
				objectReference.GetComponent<meIngredient>().ChangeToCooked();
				objectReference.GetComponent<meIngredient>().stopEffect(lastVFX_State);
			}
		}
	}

	/// <summary>
	/// Frame-driven timer for one cycle. It picks the duration (getProcessTime for ordinary
	/// stations, stationController.processTime for automatic machines), starts the fill meter, then
	/// lowers processTime by Time.deltaTime each frame while the station has room. Example: a 5
	/// second cycle at 60 fps ends after about 300 frames, when the AutoStart branch clears
	/// processing, reloads the timer and calls back with 1.
	/// </summary>
	public IEnumerator Progress(Action<int> callbackEvents)
	{
		
		if (thisAudio != null)
		{
			thisAudio.PlayAudio(PlayType.PROCESSING);
		}

		// Because processTime is zeroed first, the == 0 checks below always hold and the choice
		// depends only on isAutomaticMachine.
		processTime = 0;

		if (!stationController.isAutomaticMachine && processTime == 0)
		{
			processTime = getProcessTime();
		}
		else if (stationController.isAutomaticMachine && processTime == 0)
		{
			processTime = stationController.processTime;
		}
		if (meGameController.getInstance.useFillMeter)
		{
			if (automationID == 0)
			{
				meFillController.getInstance.teaFills[timerIndex_Ref].Init(processTime, 0);
			}
			else
			{
				meFillController.getInstance.sandwichFills[0].Init(processTime, 0);
			}
		}
		// Cooking particles are spawned only for ordinary AutoStart stations that still have room.
		if (!stationController.isAutomaticMachine && automationType == AutomationType.AutoStart && stationsIsProcessing && numberOfSlotsFilled < stationController.defaultParam.unlockedSlots)
		{
			setParticle();
		}
		while (stationsIsProcessing)
		{
			if (processTime > 0)
			{
				// The timer pauses while the slot count is at the limit, except for automationID 8
				// and automatic machines.
				if (automationID == 8)
				{
					processTime -= Time.deltaTime;
				}
				else if (numberOfSlotsFilled < stationController.defaultParam.unlockedSlots || stationController.isAutomaticMachine)
				{
					processTime -= Time.deltaTime;
				}
			}
			else
			{
				// Only AutoStart stations finish a cycle here; for other types the loop keeps
				// yielding with the timer at or below zero until stationsIsProcessing is cleared
				// or the slots fill.
				if (automationType == AutomationType.AutoStart)
				{
					stationsIsProcessing = false;
					// Automatic machines count each slot as the callback fills it; other stations
					// count every slot that now holds a finished product.
					if (!stationController.isAutomaticMachine)
					{
						// Example: three slots with products in slots 0 and 2 give a count of 2,
						// which with a limit of 2 also stops the loop at the check below.
						numberOfSlotsFilled = 0;
						for (int i = 0; i < referencePos.Length; i++)
						{
							if (referencePos[i].GetComponent<meAutomationContainer>().ItemHolding != null)
								numberOfSlotsFilled++;
						}
					}
					
					if (!stationController.isAutomaticMachine)
					{
						processTime = getProcessTime();
					}
					else
					{
						processTime = stationController.processTime;
					}
					// The callback runs within this frame, so ingredients it places on automatic
					// machines are counted before the slot-limit check below.
					callbackEvents(1);
				}
			}
			// Ends processing once every unlocked slot is counted; automationID 8 skips this
			// check.
			if (automationID != 8)
			{
				if (numberOfSlotsFilled == stationController.defaultParam.unlockedSlots)
					stationsIsProcessing = false;
			}
			// Yielding null resumes on the next frame, so each pass subtracts one frame's
			// Time.deltaTime.
			yield return null;
		}
	}

	/// <summary>
	/// Empties the station: clears the processing flag and count, returns every held item to the
	/// object pool, then returns the cuisine's particles. Progress is not stopped directly, but its
	/// loop sees stationsIsProcessing false on its next frame and ends without calling back.
	/// </summary>
	public void ResetAutomation()
	{
		
			stationsIsProcessing = false;
			numberOfSlotsFilled = 0;
			for (int i = 0; i < referencePos.Length; i++)
			{
				if (referencePos[i].GetComponent<meAutomationContainer>().ItemHolding != null)
				{
					meObjectPoolController.objectPool.PoolObject(referencePos[i].GetComponent<meAutomationContainer>().ItemHolding);
					referencePos[i].GetComponent<meAutomationContainer>().ItemHolding = null;

				}
			}
			poolBack();
		
	}

	void poolBack()
	{
		cuisineSpecificPoolback();
	}

	/// <summary>
	/// Handles a discarded product. While a cycle runs it only lowers the count, which lets a
	/// paused timer resume. When idle or at count zero it stops any running Progress, lowers a
	/// positive count by one and calls StartAutomation. Example: limit 2, count 2, idle gives count
	/// 1 and a new cycle, because 1 &lt; 2. automationID 8 first drops the count to 0, so it always
	/// takes the restart path.
	/// </summary>
	public void OnTrashAutomation()
	{
		if (automationID == 8)
		{
			numberOfSlotsFilled = 0;
		}
		if (stationsIsProcessing && numberOfSlotsFilled > 0)
		{
			numberOfSlotsFilled--;
		}
		else
		{
			// Fails only when setNumberofSlotsFilled has driven the count below zero; then no
			// restart happens.
			if (numberOfSlotsFilled >= 0)
			{
				stationsIsProcessing = false;
				if (ProcessRef != null)
					StopCoroutine(ProcessRef);
				if(numberOfSlotsFilled > 0)
					numberOfSlotsFilled--;
				StartAutomation();
			}
		}
	}


	/// <summary>
	/// Looks up the first Collider2D on this object or its children on every call and enables or
	/// disables it; nothing happens when none exists.
	/// </summary>
	public void Collider_Operation(bool state)
	{
		col2D = gameObject.transform.GetComponentInChildren<Collider2D>();
		if (col2D != null)
		{
			col2D.enabled = state;
		}
	}

	/// <summary>
	/// Adds a signed delta with no clamping, so the count can leave the range 0 to
	/// defaultParam.unlockedSlots, which changes the limit checks in StartAutomation, Progress and
	/// OnTrashAutomation.
	/// </summary>
	public void setNumberofSlotsFilled(int i)
	{
		numberOfSlotsFilled += i;
	}
	#region check FTUE

	/// <summary>
	/// Returns false when any FTUE_Sequence entry for the current level has a GameObject named
	/// productName, and true otherwise, including for an empty sequence. currentLevelNumber is read
	/// as one-based: level 1 reads levelSequence[0].
	/// </summary>
	public bool checkForAutomationFTUE()
	{
		if (meFTUEController.getInstance.levelSequence[meCustomerController.instance.currentLevelNumber-1].FTUE_Sequence.Count > 0)
		{
			for (int j = 0; j < meFTUEController.getInstance.levelSequence[meCustomerController.instance.currentLevelNumber-1].FTUE_Sequence.Count; j++)
			{
				if (meFTUEController.getInstance.levelSequence[meCustomerController.instance.currentLevelNumber-1].FTUE_Sequence[j].gameObject.name == productName)
				{
					return false;
				}                   
			}
			return true;
		}
		else
		{
			return true;
		}
	}
	#endregion

	/// <summary>
	/// Duration for ordinary stations: defaultParam.cookingTime outside a tutorial event,
	/// tutCookingTime during one, or 4 seconds when tutCookingTime is not positive. Example:
	/// tutCookingTime 0 with an active event returns 4.
	/// </summary>
	float getProcessTime()
	{
		float tempProcessingTime;
		if (meFTUEController.getInstance != null)
		{
			if (meFTUEController.getInstance.currentEvent == null)
			{
				tempProcessingTime = stationController.defaultParam.cookingTime;
			}
			else
			{
				if (stationController.defaultParam.tutCookingTime > 0)
				{
					tempProcessingTime = stationController.defaultParam.tutCookingTime;
				}
				else
				{
					tempProcessingTime = 4;
				}
			}
		}
		else
		{
			tempProcessingTime = stationController.defaultParam.cookingTime;
		}
		return tempProcessingTime;
	}

	#region new VFX method

	/// <summary>
	/// Spawns cooking particles for the selected cuisine at anchors under ImageHolder; children 0,
	/// 1 and 2 each need a child at index CurrentItemLevel. Cuisine 1 keeps front, back and blink
	/// effects; cuisine 2 first returns the green light, then keeps the red light plus whistle
	/// smoke, water bubbles or both, depending on the level. Other cuisine ids spawn nothing.
	/// </summary>
	void setParticle()
	{
		Transform Cparent = ImageHolder.transform;
		switch (meCuisineController.instance.selectedCuisineController.cuisineId)
		{
			case 1:
				switch (CurrentItemLevel)
				{
					case 0:

					// The blink effect uses anchor 2, the front effect anchor 1 and the back layer
					// anchor 0.
					GameObject _BlinkParticle = welmeVanController.PlayEffects("ME_FX_SandwichMachineBlinkingGreen",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					GameObject _partiFront = welmeVanController.PlayEffects("ME_FX_SandwichCooking",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z));

					GameObject _partiBack = welmeVanController.PlayEffects("ME_FX_SandwichCookingLayer1",
					new Vector3(Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.z));

					// Stored so cuisineSpecificPoolback can return these instances at reset.
					partiFront = _partiFront;
					PartiBack = _partiBack;
					BlinkParticale = _BlinkParticle;
						break;
					case 1:
					_BlinkParticle = welmeVanController.PlayEffects("ME_FX_SandwichMachineBlinkingGreen",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					_partiFront = welmeVanController.PlayEffects("ME_FX_SandwichCooking",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z));

					_partiBack = welmeVanController.PlayEffects("ME_FX_SandwichCookingLayer1",
					new Vector3(Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.z));
					partiFront = _partiFront;
					PartiBack = _partiBack;
					BlinkParticale = _BlinkParticle;
						break;
					case 2:
					_BlinkParticle = welmeVanController.PlayEffects("ME_FX_SandwichMachineBlinkingGreen",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					_partiFront = welmeVanController.PlayEffects("ME_FX_SandwichCooking",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z));

					_partiBack = welmeVanController.PlayEffects("ME_FX_SandwichCookingLayer1",
					new Vector3(Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.z));
					partiFront = _partiFront;
					PartiBack = _partiBack;
					BlinkParticale = _BlinkParticle;
						break;
					case 3:
					_BlinkParticle = welmeVanController.PlayEffects("ME_FX_SandwichMachineBlinkingGreen",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					_partiFront = welmeVanController.PlayEffects("ME_FX_SandwichCooking",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z));

					_partiBack = welmeVanController.PlayEffects("ME_FX_SandwichCookingLayer1",
					new Vector3(Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.z));
					partiFront = _partiFront;
					PartiBack = _partiBack;
					BlinkParticale = _BlinkParticle;
						break;
				}
				break;
			case 2:
				// Returns the green light from the last finished cycle before the new cycle's red
				// light plays.
				poolbackGreenBlink();
				switch (CurrentItemLevel)
				{
					case 0:
					GameObject _BlinkParticle = welmeVanController.PlayEffects("MM2_FX_Idli Maker_red light led",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					GameObject _partiWhistleSmoke = welmeVanController.PlayEffects("MM2_FX_VFX_Idli Maker_whistle smoke",
						new Vector3(Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.z));

					partiWhistleSmoke = _partiWhistleSmoke;
					BlinkParticale = _BlinkParticle;

						break;
					// Level 1 spawns all three cuisine 2 effects; levels 2 and 3 leave out the
					// whistle smoke and level 0 the bubbles.
					case 1:
					GameObject _partiBubble = null;_BlinkParticle = null;_partiWhistleSmoke = null;
					_BlinkParticle = welmeVanController.PlayEffects("MM2_FX_Idli Maker_red light led",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					_partiBubble = welmeVanController.PlayEffects("MM2_FX_Idli Maker_Bubble in Water idle",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.localPosition.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.localPosition.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.localPosition.z));

					// The bubble is parented to its anchor, then moved to the anchor's world
					// position with unit local scale so it follows the anchor.
					_partiBubble.transform.SetParent(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform);
					_partiBubble.transform.position = new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z);
					_partiBubble.transform.localScale = Vector3.one;

					_partiWhistleSmoke = welmeVanController.PlayEffects("MM2_FX_VFX_Idli Maker_whistle smoke",
						new Vector3(Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(0).GetChild(CurrentItemLevel).transform.position.z));

					partiWhistleSmoke = _partiWhistleSmoke;
					partiBubble = _partiBubble;
					BlinkParticale = _BlinkParticle;
						break;
					case 2:
					_partiBubble = null; _BlinkParticle = null;
					_BlinkParticle = welmeVanController.PlayEffects("MM2_FX_Idli Maker_red light led",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					_partiBubble = welmeVanController.PlayEffects("MM2_FX_Idli Maker_Bubble in Water idle",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z));

					_partiBubble.transform.SetParent(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform);
					_partiBubble.transform.position = new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z);
					_partiBubble.transform.localScale = Vector3.one;
					partiBubble = _partiBubble;
					BlinkParticale = _BlinkParticle;
						break;
					case 3:
					_partiBubble = null; _BlinkParticle = null;
					_BlinkParticle = welmeVanController.PlayEffects("MM2_FX_Idli Maker_red light led",
						new Vector3(Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(2).GetChild(CurrentItemLevel).transform.position.z));

					_partiBubble = welmeVanController.PlayEffects("MM2_FX_Idli Maker_Bubble in Water idle",
						new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z));

					_partiBubble.transform.SetParent(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform);
					_partiBubble.transform.position = new Vector3(Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.x,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.y,
						Cparent.GetChild(1).GetChild(CurrentItemLevel).transform.position.z);
					_partiBubble.transform.localScale = Vector3.one;
					partiBubble = _partiBubble;
					BlinkParticale = _BlinkParticle;
						break;
				}
				break;
		}
	
	}
	/// <summary>
	/// Spawns the green light at anchor 3 only if none is live, so repeated openings do not stack
	/// it; poolbackGreenBlink clears the reference so the next one can spawn.
	/// </summary>
	void playGreenBlink()
	{
		Transform Cparent = ImageHolder.transform;
		if (partiGreenBlink == null)
		{
			partiGreenBlink = welmeVanController.PlayEffects("MM2_FX_Idli Maker_green light led",
			new Vector3(Cparent.GetChild(3).GetChild(CurrentItemLevel).transform.position.x,
				Cparent.GetChild(3).GetChild(CurrentItemLevel).transform.position.y,
				Cparent.GetChild(3).GetChild(CurrentItemLevel).transform.position.z));
		}
	}
	void poolbackGreenBlink()
	{
		if (partiGreenBlink != null)
		{
			welmeVanController.vfxController.PoolObject(partiGreenBlink);
			partiGreenBlink = null;
		}
	}
	/// <summary>
	/// Spawns tray smoke at anchor 4, replacing the stored reference; CreateAutomationProduct
	/// schedules poolbackTraySmoke by name two seconds later.
	/// </summary>
	void playTraySmoke()
	{
		Transform Cparent = ImageHolder.transform;
		partiTraySmoke = welmeVanController.PlayEffects("MM2_FX_Idli Maker_tray_Open",
			new Vector3(Cparent.GetChild(4).GetChild(CurrentItemLevel).transform.position.x,
				Cparent.GetChild(4).GetChild(CurrentItemLevel).transform.position.y,
				Cparent.GetChild(4).GetChild(CurrentItemLevel).transform.position.z));
	}
	void poolbackTraySmoke()
	{
		if (partiTraySmoke != null)
		{
			welmeVanController.vfxController.PoolObject(partiTraySmoke);
			partiTraySmoke = null;
		}
	}

	/// <summary>
	/// Returns the effects setParticle stored for the current cuisine and clears their references.
	/// Cuisine 1 treats its three effects as a set and checks only partiFront; cuisine 2 checks
	/// each one separately. The green light and tray smoke are not handled here.
	/// </summary>
	void cuisineSpecificPoolback()
	{
		switch (meCuisineController.instance.selectedCuisineController.cuisineId)
		{
			case 1:
				if (partiFront != null)
				{
					welmeVanController.vfxController.PoolObject(partiFront);
					welmeVanController.vfxController.PoolObject(PartiBack);
					welmeVanController.vfxController.PoolObject(BlinkParticale);

					partiFront = null; PartiBack = null; BlinkParticale = null;
				}
				else
				{
					partiFront = null; PartiBack = null; BlinkParticale = null;
				}
				break;
			case 2:
				if (partiBubble != null)
				{
					welmeVanController.vfxController.PoolObject(partiBubble);
					partiBubble = null;
				}
				if (BlinkParticale != null)
				{
					welmeVanController.vfxController.PoolObject(BlinkParticale);
					BlinkParticale = null;
				}
				if (partiWhistleSmoke != null)
				{

					welmeVanController.vfxController.PoolObject(partiWhistleSmoke);
					partiWhistleSmoke = null;
				}
				break;

		}
	}
	#endregion

	/// <summary>
	/// Shows the open sprite and green light without placing products; nothing happens if openState
	/// is unset or already shown.
	/// </summary>
	public void setDefaultOpen()
	{
		if (openState != null && ImageHolder.sprite != openState)
		{
			ImageHolder.sprite = openState;
			playGreenBlink();
		}
	}
}
