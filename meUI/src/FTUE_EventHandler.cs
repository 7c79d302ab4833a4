/*
 * Drives one tutorial event: either a UI event that points at a single object and ends on a click,
 * or a gameplay event that walks through an ordered list of steps. On enable it plays at once or
 * waits, depending on the trigger point and the game state. playThisEvent starts the event,
 * playNextStep and playPreviousStep move the shared currentActionStep index, and EventEnd_Trigger
 * hides the overlay and hands control back to the tutorial controller. Every step is shown through
 * UIAnchoring's shared panel, arrow and full-screen background button, and the button's click
 * listener is rewired for each step. setFTUE_sequence and saveStateData both use the saved list of
 * finished event names, so a finished event is not registered again.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// One step of a gameplay event: the scene object named by ActionObjName, the arrow target,
/// dialogue and overlay flags, and the in-game actions that run when the step is shown.
/// </summary>
[Serializable]
public class Actions
{
	public string ActionObjName;

    [Tooltip("To be entered only if there is a drag event")]
	public string dragObjName;

	public stepObjPrivate stepType;

	public ActionStates actionName;

    /// <summary>
    /// Target for the arrow and dialogue. When useUIRectTransform is set, it is replaced by the
    /// RectTransform of the object named ActionObjName, and that object's position and rotation
    /// then get offsetValues added.
    /// </summary>
    public RectTransform referenceArrowPosition;

    [TextArea]
    public string Dialogue;
    [Space(5)]
    public bool useUIRectTransform;
    public offsetParameters offsetValues;

    [Space(10)]
    public bool showArrow;

    /// <summary>
    /// Only read together with TapAnyWhere: set makes the tap-catching background 60% black, clear
    /// makes it fully transparent.
    /// </summary>
    public bool showBG;

    /// <summary>
    /// When set, any tap on the full-screen background button advances to the next step. When
    /// clear, the background is hidden.
    /// </summary>
    public bool TapAnyWhere;

	public int sortingOrder;

	/// <summary>
	/// Flags read by checkForInGameEvents when this step becomes current.
	/// </summary>
	public inGameEvents gamePlayEvents;
}

public class FTUE_EventHandler : MonoBehaviour
{
	/// <summary>
	/// GAMEPLAY events play directly on enable. Any other trigger point first registers this object
	/// as the controller's queuedEvent.
	/// </summary>
	public EventTrigger_Point screenTrigger;
    [Space(10)]
    [TextArea]
	public string Dialogue;
	/// <summary>
	/// Chooses between the single-target UI flow driven by referenceEventObjs and the step-list
	/// flow driven by actionSteps.
	/// </summary>
	public bool isUIEvent;

	/// <summary>
	/// For UI events, makes the full-screen background the button that ends the event, instead of
	/// the referenced object's own Button.
	/// </summary>
	public bool buttonEvent;

	public bool beforeCustomersEnter;

	public referenceEventElements referenceEventObjs;

	public InGameSteps actionSteps;

	/// <summary>
	/// Index into actionSteps.Steps. It is reset to 0 on enable when out of range, and it is moved
	/// by playNextStep and playPreviousStep.
	/// </summary>
	public int currentActionStep;

	/// <summary>
	/// Button currently wired to this event. Its listeners are removed in OnDisable and in
	/// EventEnd_Trigger.
	/// </summary>
	Button but;
	/// <summary>
	/// Set to this object's own RectTransform the first time a UI event anchors to it, then reused.
	/// </summary>
	RectTransform rectArrowObj;

	Transform nonrectArrowObj;

	/// <summary>
	/// Keeps playThisEvent from adding a step's offset twice while enabled. playNextStep does not
	/// read it.
	/// </summary>
	bool rectTransformSet;

	bool alreadyEnded;

    [HideInInspector]
    public string MethodToCall;

    [Space(10)]
    public int AddAt;

    void OnEnable()
	{
		// Cleared before OnEnableInit, so a step whose offset was applied during this enable is
		// not offset again by a later playThisEvent call.
		rectTransformSet = false;
		// Keeps a stale saved index from being used to index the step list. With an empty list
		// this still sets 0, and playThisEvent checks Count before indexing.
		if (currentActionStep < 0 || currentActionStep >= actionSteps.Steps.Count)
		{
			currentActionStep = 0;
		}

		OnEnableInit();
	}

	void OnDisable()
	{
		// Drops this event's listeners from whichever button it last wired, so a later click
		// cannot call into a disabled event.
		if (but != null)
		{
            but.onClick.RemoveAllListeners();
		}

		alreadyEnded = false;
	}

    IEnumerator waitForInit()
    {
        yield return new WaitWhile(() => (meGameController.getInstance == null));
        OnEnableInit();
    }

	/// <summary>
	/// Refreshes the unlock level, then decides whether to play now. UI events play directly; for
	/// non-GAMEPLAY triggers this only happens when the tutorial controller exists. Step events
	/// play only if a game controller exists and its state is not Playing.
	/// </summary>
	void OnEnableInit()
	{
        getUnlockData();
		if (screenTrigger == EventTrigger_Point.GAMEPLAY)
		{
			if (isUIEvent)
			{
				playThisEvent();
			}
			else
			{
				if (!isUIEvent)
				{
					if (meGameController.getInstance != null && meGameController.getInstance.gameState != meGameController.GameState.Playing)
					{
						playThisEvent();
					}
				}
			}
		}
		else
		{
			if (screenTrigger != EventTrigger_Point.GAMEPLAY && (meFTUEController.getInstance != null))
			{
				// Registered before playing. startWithWait_UIEvent clears it after its wait, and
				// EventEnd_Trigger clears it as well.
				meFTUEController.getInstance.queuedEvent = this;
				if (!isUIEvent)
				{
					if (meGameController.getInstance != null && meGameController.getInstance.gameState != meGameController.GameState.Playing)
					{
						playThisEvent();
					}
				}
				else
				{
					playThisEvent();
				}
			}
		}
	}

	// This initiates the whole event. or in a case of a gameplay event it just runs the first step
	public void playThisEvent()
	{
		// UI events hand all setup to startWithWait_UIEvent, which runs after
		// referenceEventObjs.waitTime seconds. Step events show the current step immediately.
		if (isUIEvent)
		{
			// start the event start wait thing
			StartCoroutine(startWithWait_UIEvent(referenceEventObjs.waitTime));
		}
		else
		{
			// in case of actionsSteps events run the first step here 
			if (actionSteps.Steps.Count > 0 && actionSteps.Steps[currentActionStep].ActionObjName != string.Empty)
			{
				// Automatic-station steps first initialise the named station's meAutomation. A
				// missing object simply skips this.
				if (actionSteps.Steps[currentActionStep].stepType.isAutomaticStation)
				{
					GameObject Obj = GameObject.Find(actionSteps.Steps[currentActionStep].ActionObjName);
					if (Obj != null)
					{
						meAutomation autoStation = Obj.GetComponent<meAutomation>();
						autoStation.Init();
					}
				}
				// first find the object and pass it to the function
				// refrence object to make it work  else directly use this object itself
				if (actionSteps.Steps[currentActionStep].useUIRectTransform && !rectTransformSet)
				{
                    // The named object itself is moved and rotated by the step offset, so each
                    // application adds to the last. rectTransformSet limits this to once per
                    // enable.
                    GameObject g = GameObject.Find(actionSteps.Steps[currentActionStep].ActionObjName);
                    actionSteps.Steps[currentActionStep].referenceArrowPosition = g.GetComponent<RectTransform>();

                    // Differs only when PositionOffset is non-zero. For example, a position of
                    // (100,50,0) with an offset of (0,20,0) becomes (100,70,0).
                    if(actionSteps.Steps[currentActionStep].referenceArrowPosition.position != 
                       actionSteps.Steps[currentActionStep].referenceArrowPosition.position + actionSteps.Steps[currentActionStep].offsetValues.PositionOffset)
                    {
                        actionSteps.Steps[currentActionStep].referenceArrowPosition.position = actionSteps.Steps[currentActionStep].referenceArrowPosition.position + actionSteps.Steps[currentActionStep].offsetValues.PositionOffset;
                    }

                    // The rotation offset is added in Euler degrees: a current Z of 10 plus a
                    // RotationOffset Z of 5 gives Z 15. The assignment is skipped when the result
                    // equals the current rotation.
                    var quat = Quaternion.identity;
                    quat.eulerAngles = actionSteps.Steps[currentActionStep].referenceArrowPosition.rotation.eulerAngles + actionSteps.Steps[currentActionStep].offsetValues.RotationOffset;

                    if (actionSteps.Steps[currentActionStep].referenceArrowPosition.rotation != quat)
                    {
                        actionSteps.Steps[currentActionStep].referenceArrowPosition.rotation = quat;
                    }

					rectTransformSet = true;
				}

				if ((UIAnchoring.getInstance != null))
					UIAnchoring.getInstance.Panel.SetActive(true);

				if (meAudioController.instance != null)
					meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.PriyaPopUp);
				
				if (actionSteps.Steps[currentActionStep].showArrow)
				{
					if (UIAnchoring.getInstance != null) UIAnchoring.getInstance.arrowObj.gameObject.SetActive(true);
				}
				else
				{
					if (UIAnchoring.getInstance != null) UIAnchoring.getInstance.arrowObj.gameObject.SetActive(false);
				}

				// The shared background button is rewired so any tap calls playNextStep. Clearing
				// it first stops an earlier event's handlers from also firing.
				if (actionSteps.Steps[currentActionStep].TapAnyWhere)
				{
					if (UIAnchoring.getInstance != null)
					{
						but = UIAnchoring.getInstance.blackBG;
						but.onClick.RemoveAllListeners();
						but.onClick.AddListener(playNextStep);

						if (UIAnchoring.getInstance != null) UIAnchoring.getInstance.blackBG.gameObject.SetActive(true);
						// Alpha 0.6 dims the screen. Alpha 0 keeps the background catching taps
						// while it stays invisible.
						if (actionSteps.Steps[currentActionStep].showBG)
						{
							if (UIAnchoring.getInstance != null) UIAnchoring.getInstance.blackBG.GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
						}
						else
						{
							if (UIAnchoring.getInstance != null) UIAnchoring.getInstance.blackBG.GetComponent<Image>().color = new Color(0, 0, 0, 0f);
						}
					}
				}
				else
				{
					if (UIAnchoring.getInstance != null) UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
				}
				if (UIAnchoring.getInstance != null)
				{
					UIAnchoring.getInstance.SetAnchorData(actionSteps.Steps[currentActionStep].referenceArrowPosition,
						actionSteps.Steps[currentActionStep].Dialogue,
						actionSteps.Steps[currentActionStep].sortingOrder,
						false);
				}
			}

			// Runs even when the step has no object name, so a step can carry only gameplay flags.
			checkForInGameEvents();
		}

		// event start up things here if its a UI event 
		if (isUIEvent)
		{
			// This runs at once, while the coroutine above is still waiting, so the dialogue is
			// placed immediately. It only happens when referenceEventObj is already assigned, and
			// the coroutine anchors the same way again after the wait.
			if (referenceEventObjs.referenceEventObj != null)
			{
				if (rectArrowObj != null)
				{
                    UIAnchoring.getInstance.SetAnchorData(rectArrowObj, Dialogue, referenceEventObjs.sortingOrder, isUIEvent); 
				}
				else
				{
					rectArrowObj = GetComponent<RectTransform>();
                    UIAnchoring.getInstance.SetAnchorData(rectArrowObj, Dialogue, referenceEventObjs.sortingOrder, isUIEvent); 
				}
			}
		}
	}
	
	/// <summary>
	/// Runs the UI event's setup after t seconds. It anchors the dialogue, wires the button that
	/// ends the event, toggles the arrow, background and level-select scrolling, and clears the
	/// queued event.
	/// </summary>
	IEnumerator startWithWait_UIEvent(float t)
	{
		// wait for n number of seconds before starting a new event
		yield return new WaitForSeconds(t);
		if (isUIEvent)
		{
			if (referenceEventObjs.referenceEventObj != null)
			{
				if (rectArrowObj != null)
				{
                    UIAnchoring.getInstance.SetAnchorData(rectArrowObj, Dialogue, referenceEventObjs.sortingOrder, isUIEvent); 
				}
				else
				{
					rectArrowObj = GetComponent<RectTransform>();
                    UIAnchoring.getInstance.SetAnchorData(rectArrowObj, Dialogue, referenceEventObjs.sortingOrder, isUIEvent); 
				}
			}
		}

		// With buttonEvent, a click anywhere on the full-screen background ends the event.
		if (buttonEvent)
		{
			but = UIAnchoring.getInstance.blackBG;
			UIAnchoring.getInstance.blackBG.gameObject.SetActive(true);
			but.onClick.RemoveAllListeners();
			but.onClick.AddListener(EventEnd_Trigger);

			UIAnchoring.getInstance.Panel.SetActive(true);


			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.PriyaPopUp);

		}
		else
		{
			// Otherwise the referenced object's own Button ends the event, and the background is
			// hidden so taps reach that Button. An object without a Button gets no listener.
			if (referenceEventObjs.referenceEventObj != null)
			{
				UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
				but = referenceEventObjs.referenceEventObj.GetComponent<Button>();
				if (but != null)
				{
					but.onClick.RemoveAllListeners();
					but.onClick.AddListener(EventEnd_Trigger);
				}

				UIAnchoring.getInstance.Panel.SetActive(true);


				meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.PriyaPopUp);
				// From sequence 1 onward, the game controller's canAccess is set once this event
				// is shown.
				if (meFTUEController.getInstance.sequenceNo >= 1)
				{
					meGameController.getInstance.canAccess = true;
				}
			}
			else if (referenceEventObjs.eventObjName != string.Empty)
			{
                // When only a name is given, findObj polls each frame until the object exists and
                // finishes the wiring then.
                StartCoroutine(findObj());
			}
			// for appearing of the ftue_light

			if (referenceEventObjs.ftueHighlighter != null)
			{
				referenceEventObjs.ftueHighlighter.SetActive(true);
			}
		}

		// Clears the entry set in OnEnableInit now that setup has run.
		if (screenTrigger != EventTrigger_Point.GAMEPLAY)
		{
			meFTUEController.getInstance.queuedEvent = null;
		}
		if (referenceEventObjs.showArrow)
		{
			UIAnchoring.getInstance.arrowObj.gameObject.SetActive(true);
		}
		else
		{
			UIAnchoring.getInstance.arrowObj.gameObject.SetActive(false);
		}

		// This runs after the button wiring above. When set, it replaces any background listener
		// with playNextStep.
		if (referenceEventObjs.TapAnyWhere)
		{
			but = UIAnchoring.getInstance.blackBG;
			but.onClick.RemoveAllListeners();
			but.onClick.AddListener(playNextStep);
			UIAnchoring.getInstance.blackBG.gameObject.SetActive(true);
			if (referenceEventObjs.showBG)
			{
				UIAnchoring.getInstance.blackBG.GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
			}
			else
			{
				UIAnchoring.getInstance.blackBG.GetComponent<Image>().color = new Color(0, 0, 0, 0f);
			}
		}
		else
		{
			UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
		}

		if (referenceEventObjs.stopLevelselectScroll)
		{
			// Re-enabled in EventEnd_Trigger for UI events.
			UIRoot.root.levelSelection.LevelSCroll.enabled = false;
		}

		// Only the object named Task_FTUE_Claim asks the anchoring to refresh its offsets.
		if (gameObject.name == "Task_FTUE_Claim")
		{
			UIAnchoring.getInstance.UpdateOffsetValues();
		}
		UIRoot.root.levelSelection.disableImage2.SetActive(false);
	}

	// ends the current event . . and starts a new event if there is any
	public void EventEnd_Trigger()
	{
		// Deactivating this object calls OnDisable straight away, which clears the wired button's
		// listeners before the rest of the teardown.
		this.gameObject.SetActive(false);
		UIAnchoring.getInstance.Panel.SetActive(false);
		UIAnchoring.getInstance.arrowObj.gameObject.SetActive(false);
		UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);

		// Both controller slots are cleared before any next event is started below, so that event
		// can take them.
		meFTUEController.getInstance.queuedEvent = null;
		meFTUEController.getInstance.currentEvent = null;

		// Only step events ask the controller to check for the last tutorial.
		if (!isUIEvent)
		{
			meFTUEController.getInstance.checkLastFTUE();
		}
		if (but != null)
		{
			but.onClick.RemoveAllListeners();
			but = null;
		}

		// Outside active play, with no special tutorial mode running, the main sequence advances.
		// Otherwise the matching mode plays its next step. The indie flag only blocks the main
		// sequence and has no next-step call here.
		if (meGameController.getInstance.gameState != meGameController.GameState.Playing &&
			!meFTUEController.getInstance.isBoosterEquipFTUE && !meFTUEController.getInstance.isDecoreFTUE
			&& !meFTUEController.getInstance.isMarketFTUE && ! meFTUEController.getInstance.isIndieFTUE)
		{
			meFTUEController.getInstance.playNextFTUE_Sequence();
		}
		else
		{
			if (meFTUEController.getInstance.isDecoreFTUE)
			{
				meFTUEController.getInstance.PlayDecoreEvent_NextStep();
			}
            else if (meFTUEController.getInstance.isMarketFTUE)
            {
                meFTUEController.getInstance.PlayMarketEvent_NextStep();
            }
            else if(meFTUEController.getInstance.isBoosterEquipFTUE)
            {
                meFTUEController.getInstance.PlayBooster_NextStep();
            }

		}
		// Task tutorials advance separately from the branch above, so both can run when one event
		// ends.
		if (meFTUEController.getInstance.isTaskFTUE)
		{
			meFTUEController.getInstance.PlayTaskEvent_NextStep();
		}

        if (isUIEvent)
        {
            if (referenceEventObjs.ftueHighlighter != null)
            {
                referenceEventObjs.ftueHighlighter.SetActive(false);
            }

            if (referenceEventObjs.stopLevelselectScroll)
            {
                UIRoot.root.levelSelection.LevelSCroll.enabled = true;
            }
        }

        // When no level tutorial remains, the controller checks for the premium tutorial.
        if (!meFTUEController.getInstance.isthereLevelFTUE())
        {
            meFTUEController.getInstance.checkForPremiumFTUE();
        }
	}

	/// <summary>
	/// For step events not yet recorded, appends this object's name to the saved finished-event
	/// list and saves. checkForState and setFTUE_sequence read the same list.
	/// </summary>
	public void saveStateData()
	{
		if (checkForState())
		{
			if (!isUIEvent)
			{
				DecoreStateData decoreData = new DecoreStateData();
				decoreData.eventName = this.gameObject.name;
				decoreData.isDone = true;
				meGameController.playerData.decoreEventStates.Add(decoreData);
				meGameController.getInstance.Save();
			}
		}
	}

	// add the methods to execute here
	public void playNextStep()
	{
		// The index is advanced before it is read, so it points at the step to show. Once it
		// passes the end, the event ends.
		currentActionStep++;
        if (currentActionStep < actionSteps.Steps.Count)
        {
            if (actionSteps.Steps[currentActionStep].ActionObjName != string.Empty)
            {
                if (actionSteps.Steps[currentActionStep].stepType.isAutomaticStation)
                {
                    meAutomation autoStation = GameObject.Find(actionSteps.Steps[currentActionStep].ActionObjName).GetComponent<meAutomation>();
                    autoStation.Init();
                }
                // first find the object and pass it to the function
                // refrence object to make it work else directly use this object itself
                if (actionSteps.Steps[currentActionStep].useUIRectTransform)
                {
                    // Unlike playThisEvent, the offset is applied every time this step is reached,
                    // with no rectTransformSet guard.
                    GameObject g = GameObject.Find(actionSteps.Steps[currentActionStep].ActionObjName);
                    actionSteps.Steps[currentActionStep].referenceArrowPosition = g.GetComponent<RectTransform>();
                    actionSteps.Steps[currentActionStep].referenceArrowPosition.position = actionSteps.Steps[currentActionStep].referenceArrowPosition.position + actionSteps.Steps[currentActionStep].offsetValues.PositionOffset;
                    var quat = Quaternion.identity;
                    quat.eulerAngles = actionSteps.Steps[currentActionStep].referenceArrowPosition.rotation.eulerAngles + actionSteps.Steps[currentActionStep].offsetValues.RotationOffset;
                    actionSteps.Steps[currentActionStep].referenceArrowPosition.rotation = quat;
                }
                if (actionSteps.Steps[currentActionStep].showArrow)
                {
                    UIAnchoring.getInstance.arrowObj.gameObject.SetActive(true);
                }
                else
                {
                    UIAnchoring.getInstance.arrowObj.gameObject.SetActive(false);
                }
                   
                // Same background wiring as playThisEvent: playNextStep becomes the listener
                // again, so every tap advances one more step.
                if (actionSteps.Steps[currentActionStep].TapAnyWhere)
                {
                    but = UIAnchoring.getInstance.blackBG;
					Debug.LogError("Color=" + UIAnchoring.getInstance.blackBG.GetComponent<Image>().color);
                    but.onClick.RemoveAllListeners();
                    but.onClick.AddListener(playNextStep);
                    UIAnchoring.getInstance.blackBG.gameObject.SetActive(true);
                    if (actionSteps.Steps[currentActionStep].showBG)
                    {
                        UIAnchoring.getInstance.blackBG.GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
                    }
                    else
                    {
                        UIAnchoring.getInstance.blackBG.GetComponent<Image>().color = new Color(0, 0, 0, 0f);
                    }
                }
                else
                {
                    UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
                }
                UIAnchoring.getInstance.SetAnchorData(actionSteps.Steps[currentActionStep].referenceArrowPosition,
                    actionSteps.Steps[currentActionStep].Dialogue,
                    actionSteps.Steps[currentActionStep].sortingOrder,
                    false);

                // Applies the new step's gameplay flags.
                checkForInGameEvents();

            }
            else
            {
                // A step with an empty object name ends the event. checkForInGameEvents then still
                // runs that step's flags, because the index stays in range.
                UIAnchoring.getInstance.Panel.SetActive(false);
                UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
                EventEnd_Trigger();
                checkForInGameEvents();
            }
        }
        else
        {
            // Past the last step the event ends, without running checkForInGameEvents.
            EventEnd_Trigger();
        }
    }

    /// <summary>
    /// Applies the current step's gameplay flags, but only when both the tutorial and customer
    /// controllers exist. Stopping, resuming and calling customers exclude each other in that order
    /// of priority. The timer, next-sequence and raw-food flags each apply on their own.
    /// </summary>
    public void checkForInGameEvents()
    {
        if (meFTUEController.getInstance != null && meCustomerController.instance != null)
        {
            // An index past the end means the steps are done, so the main tutorial sequence
            // advances instead.
            if (currentActionStep < actionSteps.Steps.Count)
            {
                waitForSomeTime(actionSteps.Steps[currentActionStep].gamePlayEvents.eventTime);
                if (actionSteps.Steps[currentActionStep].gamePlayEvents.stopCustomers)
                {
                    if (meFTUEController.getInstance != null)
                    {
                        meFTUEController.getInstance.ftueCustomer = true;
                    }
                    if (meFTUEController.getInstance != null)
                    {
                        meCustomerController.instance.StopCustomerEntry();
                    }
                }
                else if (actionSteps.Steps[currentActionStep].gamePlayEvents.resumeCustomers)
                {
                    meCustomerController.instance.ResumeCustomerEntry();
                    if (meFTUEController.getInstance != null)
                    {
                        meFTUEController.getInstance.ftueCustomer = false;
                    }
                }
                else if (actionSteps.Steps[currentActionStep].gamePlayEvents.callNextCustomer)
                {
                    meCustomerController.instance.callNextCustomer();
                }

                // A step with both timer flags set calls pause, then resume, in that order.
                if (actionSteps.Steps[currentActionStep].gamePlayEvents.pauseGame)
                {
                    meCustomerController.instance.PauseLevelTimer();
                }
                if (actionSteps.Steps[currentActionStep].gamePlayEvents.unPauseGame)
                {
                    meCustomerController.instance.ResumeLevelTimer();
                }

                if (actionSteps.Steps[currentActionStep].gamePlayEvents.playNextEvent)
                {
                    if (meFTUEController.getInstance != null)
                        meFTUEController.getInstance.playNextFTUE_Sequence();
                }
				// stopRawBurning set here is cleared only by a later step's resumeRawBurning.
				// stopRawProcessing is not reset in this class.
				if (actionSteps.Steps[currentActionStep].gamePlayEvents.stopRawBurning)
				{
					meGameController.getInstance.stopRawBurning = true;
				}
				if (actionSteps.Steps[currentActionStep].gamePlayEvents.stopProcessing)
				{
					meGameController.getInstance.stopRawProcessing = true;
				}
				if (actionSteps.Steps[currentActionStep].gamePlayEvents.resumeRawBurning)
				{
					meGameController.getInstance.stopRawBurning = false ;
				}
            }
            else
            {
                if (meFTUEController.getInstance != null)
                    meFTUEController.getInstance.playNextFTUE_Sequence();
            }
        }
    }
    /// <summary>
    /// Makes the controller's before-customer product event the current event and plays it. Nothing
    /// happens when none is set.
    /// </summary>
    public void checkForNextProduct()
    {
        if (meFTUEController.getInstance.nextProduct_beforeCust != null)
        {
            meFTUEController.getInstance.currentEvent = meFTUEController.getInstance.nextProduct_beforeCust;
            meFTUEController.getInstance.currentEvent.playThisEvent();
        }
    }

	IEnumerator waitForSomeTime(float sec)
	{
		yield return new WaitForSeconds(sec);
	}

	/// <summary>
	/// Steps back and re-anchors the previous step's arrow and dialogue only. Overlay, arrow
	/// visibility and gameplay flags keep their current state. Going below 0 ends the event.
	/// </summary>
	public void playPreviousStep()
	{
		currentActionStep--;
		Debug.LogError("currentActionStep-:=" + currentActionStep);
		if (currentActionStep >= 0)
		{
			UIAnchoring.getInstance.SetAnchorData(actionSteps.Steps[currentActionStep].referenceArrowPosition,
				actionSteps.Steps[currentActionStep].Dialogue,
				actionSteps.Steps[currentActionStep].sortingOrder,
				false);
		}
		else
		{
			EventEnd_Trigger();
		}
	}

	IEnumerator findObj()
	{
        // The upgrade menu button is taken from the decor UI and activated directly, because
        // GameObject.Find only returns active objects.
        if (referenceEventObjs.eventObjName == "Upgrade_Menu")
        {
            referenceEventObjs.referenceEventObj = UIRoot.root.uiDecore.menuUpgradeButton;
            referenceEventObjs.referenceEventObj.SetActive(true);
        }
        // Polls once per frame until an object with this name exists. The loop has no exit of its
        // own and ends only when the coroutine stops, for example when this object is deactivated.
        while (referenceEventObjs.referenceEventObj == null)
        {
            referenceEventObjs.referenceEventObj = GameObject.Find(referenceEventObjs.eventObjName);
            yield return null;
        }
        
        UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
        // Unlike startWithWait_UIEvent, existing listeners are kept and EventEnd_Trigger is added
        // on top of them.
        but = referenceEventObjs.referenceEventObj.GetComponent<Button>();
        if (but != null)
        {
            but.onClick.AddListener(EventEnd_Trigger);
        }
        UIAnchoring.getInstance.SetAnchorData(referenceEventObjs.referenceEventObj.transform,
            Dialogue,
            referenceEventObjs.sortingOrder, false,false,false);
    }

    /// <summary>
    /// Waits each frame for the named object, then hides the background. It anchors the current
    /// step's dialogue to that object, or, for coin-collection steps, to the step's reference
    /// RectTransform.
    /// </summary>
    IEnumerator findInGameObj(string objName)
    {
        GameObject objToFind = null;
        while (objToFind == null)
        {
            objToFind = GameObject.Find(objName);
            yield return null;
        }
        //this is special case if the specific steptype is coin collection then we wait for the in game rect to be available else 
        //else directly we show the element  .. this is because the coin collection is from a refrence RectTransform.
        UIAnchoring.getInstance.blackBG.gameObject.SetActive(false);
        if (!(actionSteps.Steps[currentActionStep].stepType.isCoinCollection || actionSteps.Steps[currentActionStep].stepType.isCoinCollection))
        {
            UIAnchoring.getInstance.SetAnchorData(objToFind.transform,
                   actionSteps.Steps[currentActionStep].Dialogue,
                   actionSteps.Steps[currentActionStep].sortingOrder);
        }
        else
        {
            UIAnchoring.getInstance.SetAnchorData(actionSteps.Steps[currentActionStep].referenceArrowPosition,
                actionSteps.Steps[currentActionStep].Dialogue,
                actionSteps.Steps[currentActionStep].sortingOrder);
        }
    }

    /// <summary>
    /// True only for a UI event whose wired button object has the given name. Step events always
    /// return false.
    /// </summary>
    public bool validateButtonClick(string butName)
    {
        if (isUIEvent)
        {
            if (but != null && but.gameObject.name == butName)
                return true;
            else
                return false;
        }

        return false;
    }
	//add elements
	public void AddAnElementAt(){
		// Inserts an empty step at AddAt. AddAt must be between 0 and Count inclusive, or Insert
		// throws.
		actionSteps.Steps.Insert(AddAt, new Actions ());
	}
	public void RemoveAnElementAt(){
		// AddAt must be from 0 to Count minus 1, or RemoveAt throws.
		actionSteps.Steps.RemoveAt (AddAt);
	}

	// for FTUE level
	private void getUnlockData()
	{
		// Asks the selected cuisine for the food-upgrade unlock level of actionSteps.ID. Without a
		// selected cuisine, the previous unlocksAt is kept.
		if (meCuisineController.instance != null && meCuisineController.instance.selectedCuisineController != null)
		{
			actionSteps.unlocksAt = meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, actionSteps.ID);
		}
	}

	/// <summary>
	/// Registers an unfinished event in the controller's lists. Step events go into the level slot
	/// at unlocksAt minus 1. UI events with the RESULT_SCREEN trigger go into every non-gameplay
	/// list labelled RESULT_SCREEN.
	/// </summary>
	public void setFTUE_sequence()
	{
		if (checkForState())
		{
			if (!isUIEvent)
			{
				getUnlockData();
				// Level numbers start at 1: unlocksAt 3 goes into levelSequence[2] and sets that
				// entry's label to "3". The Contains check keeps the event from being added twice.
				if (actionSteps.unlocksAt > 0)
				{
					if (!meFTUEController.getInstance.levelSequence[actionSteps.unlocksAt - 1].FTUE_Sequence.Contains(this))
					{
						meFTUEController.getInstance.levelSequence[actionSteps.unlocksAt - 1].LevelNumber = "" + actionSteps.unlocksAt;
						meFTUEController.getInstance.levelSequence[actionSteps.unlocksAt - 1].FTUE_Sequence.Add(this);
					}
				}
				else
				{
					// An unlock level of 0 or less falls back to level 1, but only for cuisines
					// with an id above 1. Otherwise the event is not registered.
					if (meCuisineController.instance != null && meCuisineController.instance.selectedCuisineController != null
						&& meCuisineController.instance.selectedCuisineController.cuisineId > 1)
					{
						actionSteps.unlocksAt = 1;
						if (!meFTUEController.getInstance.levelSequence[actionSteps.unlocksAt - 1].FTUE_Sequence.Contains(this))
						{
							meFTUEController.getInstance.levelSequence[actionSteps.unlocksAt - 1].LevelNumber = "" + actionSteps.unlocksAt;
							meFTUEController.getInstance.levelSequence[actionSteps.unlocksAt - 1].FTUE_Sequence.Add(this);
						}
					}
				}
			}
			else
			{
				// Only RESULT_SCREEN is handled here. Other trigger points register nothing.
				switch (screenTrigger)
				{
					case EventTrigger_Point.RESULT_SCREEN:
						for (int i = 0; i < meFTUEController.getInstance.NonGameplay_Events.Count; i++)
						{
							if (meFTUEController.getInstance.NonGameplay_Events[i].LevelNumber == "RESULT_SCREEN")
							{
								if (!meFTUEController.getInstance.NonGameplay_Events[i].FTUE_Sequence.Contains(this))
								{
									meFTUEController.getInstance.NonGameplay_Events[i].FTUE_Sequence.Add(this);
								}
							}
						}
						break;
				}
			}
		}
	}

	/// <summary>
	/// Searches the saved finished-event names for this object's name; true means the event has not
	/// happened yet. Objects with the same name share one saved state.
	/// </summary>
	private  bool checkForState()
	{
		for (int i = 0; i < meGameController.playerData.decoreEventStates.Count; i++)
		{
			if (meGameController.playerData.decoreEventStates[i].eventName == this.gameObject.name)
			{
				// it already happened
				return false;
			}
		}
		// is not happend till now
		return true;
	}
}
