/*
 * Turns single-finger touches into taps, pick-ups, drags and drops on kitchen objects during play.
 * When a tutorial controller exists, each step is gated by the current tutorial step. When a touch
 * begins, Update calls RaycastPlayerInput, which works out what was tapped and may set
 * draggedObject, and then DragOrPickUp, which enlarges the object and, on later calls, moves it
 * under the finger while highlighting valid targets. When the touch ends, DropIfAvailable looks at
 * what lies under the object and hands it to a customer, warmer, container, station or bin, or
 * sends it back to its source through ResetToOriginalPosition. Animated placements run through the
 * PositionTransform coroutine, which holds inputBeingUsed true until the object arrives and then
 * finishes the bookkeeping and clears draggedObject. Shared fields such as draggedObject,
 * lastTouchHit, ing, tempScaleCheck and the send flags carry state between these calls, so the
 * calls must happen in this order within one touch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class meInputController : MonoBehaviour
{
	/// <summary>
	/// Set in Start to the running component so other code can reach this controller.
	/// </summary>
	public static meInputController instance;
	/// <summary>
	/// True once the chosen object has been enlarged and is following the finger. DragOrPickUp
	/// moves the object only while this is set, and DropIfAvailable treats a false value as a tap
	/// that never became a drag.
	/// </summary>
	private bool draggingItem;
	/// <summary>
	/// The object the current touch works with. The tap handlers choose it, and it is cleared when
	/// the object is served, assembled, trashed, pooled or has finished animating.
	/// PositionTransform reads it every frame until arrival, so it must stay set while that
	/// coroutine runs.
	/// </summary>
	public GameObject draggedObject;
	private RaycastHit2D dragHit;
	/// <summary>
	/// Hit from the tap that started the interaction. Drops send ResetObjectReference to its
	/// object, and ResetToOriginalPosition and PositionTransform read its components to find where
	/// the object came from.
	/// </summary>
	public RaycastHit2D lastTouchHit;
	private Vector2 touchPosition;

	public float dragSpeed = 30;
	public float smoothTime = 0.3f;
	public float dropTime = 0.1f;
	public float dropSpeed = 30;

	/// <summary>
	/// Amount added to x and y scale on pick-up and on hover highlight, and subtracted again when
	/// the object lands or the highlight ends. Products with usePickOffset use their own
	/// pickScaleOffset in every one of those places, so growth and shrink always use the same
	/// amount.
	/// </summary>
	public float scaleOffset = 0.9f;
	/// <summary>
	/// Subtracted from a container item's scale on drop, but only when lastObject is set.
	/// </summary>
	public float focusOffset = 0.2f;
	/// <summary>
	/// Vertical world offset between the finger and the dragged object, so the finger does not
	/// cover it.
	/// </summary>
	public float pickOffset;
	private Vector3 velocity = Vector3.zero;
	/// <summary>
	/// SmoothDamp velocity that PositionTransform carries from frame to frame while an object flies
	/// to its target.
	/// </summary>
	private Vector3 dropvelocity = Vector3.zero;
	private Vector3 targetPos;
	private meIngredient ing;
	private meToppings topping;
	private meProduct draggedProd;
	private meDustbin bin;
	private meContainer contain;
	private mePremiumContainer Prem_contain;
	private meStation station;
	private meAutomationContainer automationContain;
	private meAudio draggedAudio_Tap;
	/// <summary>
	/// Containers under the dragged object on the previous and the current frame. A hover highlight
	/// is applied only while both are the same container, so moving into another container first
	/// resets the highlight.
	/// </summary>
	private meContainer oldContain;
	private meContainer newContain;
	private meDustbin newBinDrag, newBinRef;
	/// <summary>
	/// Target x scale for the hover highlight. It is computed once per hover, while tempScaleCheck
	/// is false, so the product grows by one step only.
	/// </summary>
	private float tempScale;
	/// <summary>
	/// True while PositionTransform animates an object. New taps, drag movement and drop handling
	/// are all skipped until it goes false again.
	/// </summary>
	public bool inputBeingUsed;
	/// <summary>
	/// Set when a touch begins and cleared when it ends, so the Began handling in Update runs once
	/// per touch.
	/// </summary>
	public bool Touching;
	private meProduct lastHighlightedProduct;
	private Vector2 movedPos;
	/// <summary>
	/// tempScaleCheck marks that the hovered product is highlighted, and DropIfAvailable also
	/// requires it before assembling. sendToWarming, sendToStation and resetToStation tell
	/// PositionTransform what to finish after the object arrives.
	/// </summary>
	private bool tempScaleCheck, sendToWarming, sendToStation, resetToStation;
	public GameObject testRayHit_Obj;
	RaycastHit2D touches;
	RaycastHit2D touches_Input;
	RaycastHit2D touchHit;
	/// <summary>
	/// Set once a drag starts for the chosen object, and reset at the end of every DropIfAvailable.
	/// While it is false, DragOrPickUp clears draggedObject.
	/// </summary>
	bool ShouldDrag;
	meIngredient ingredient;
	meProduct droppableProd;

	/// <summary>
	/// UI controls for tuning movement; their handlers at the end of the class keep the two toggles
	/// mutually exclusive.
	/// </summary>
	public Toggle smoothToggle, moveTowardsToggle;
	public Text moveSpeedText;
	public Slider moveSpeedSlider;
	/// <summary>
	/// Dust bin whose visual state is switched while an object hovers it. If it is not assigned in
	/// the scene, it is looked up on the first drag.
	/// </summary>
	public meDustbin trashObject;
	GameObject lastObject;
	meProduct SelectedProd;

	void Start()
	{
		Application.targetFrameRate = 60;
		instance = this;
		Touching = false;
		// With vSyncCount at 0, the targetFrameRate of 60 set above governs the frame rate instead
		// of the display refresh.
		QualitySettings.vSyncCount = 0;
	}

	void Update()
	{
		// Lifetime play time accumulates every frame, whatever the game or screen state.
		meGameController.playerData.UserLifeTimeSpent += Time.deltaTime;

		// The back key runs the game's escape handling only when no tutorial event, booster
		// tutorial or intermediate load screen is active. Without a tutorial controller, only the
		// last two are checked.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance.currentEvent==null && !meGameController.getInstance.BoosterFtue && IntermediateLoad.instance==null){
					meGameController.getInstance.Escapefunctions();
				}
			}else  if(!meGameController.getInstance.BoosterFtue && IntermediateLoad.instance==null){
				meGameController.getInstance.Escapefunctions();
			}
		}

		// Touch handling runs only while playing and not paused.
		if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
		{
			if(meGameController.getInstance.screenstate!=meGameController.ScreenState.Pause){
				if(Input.touches.Length>0)
				{
					touchPosition  = Input.mousePosition;
				}else
				{
					touchPosition  = Input.mousePosition;
				}

				// A new touch first resolves what was tapped, then starts the pick-up. Touching
				// keeps this block from running again until the touch ends, and inputBeingUsed
				// keeps it out while an object is still flying.
				if (Input.touches.Length>0 && Input.touches[0].phase == TouchPhase.Began && !inputBeingUsed && !Touching)
				{
					RaycastPlayerInput(touchPosition);
					DragOrPickUp(touchPosition);
					Touching=true;
				}

				if(Input.touches.Length>0)
				{
					// This also runs on the Began frame. So right after the pick-up above has set
					// draggingItem, the second DragOrPickUp call in the same frame already moves
					// the object to the finger.
					if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Began)
					{
						if(!inputBeingUsed)
						{
							DragOrPickUp(Input.touches[0].position);
						}
					}
				}

				if(Input.touches.Length>0)
				{
					// When the finger lifts, the drop is resolved unless an animation is running.
					// The cached hits and ingredient are cleared in either case, so the next touch
					// casts afresh.
					if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
					{
						if(!inputBeingUsed)
						{
							DropIfAvailable();
						}
						touches = new RaycastHit2D();
						touches_Input = new RaycastHit2D();
						touchHit = new RaycastHit2D();
						ingredient=null;
						Touching=false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the cached object and component references used across a drag. It leaves
	/// draggingItem, ShouldDrag, tempScaleCheck and inputBeingUsed unchanged.
	/// </summary>
	public void ResetAllRef()
	{
		draggedObject=null;
		ing = null;
		draggedProd=null;
		contain=null;
		Prem_contain=null;
		station=null;
		automationContain=null;
		lastHighlightedProduct=null;
		oldContain=null;
		newContain=null;

	}

	/// <summary>
	/// Only colliders tagged targetCol start an interaction. Any hit except the premium gems
	/// collider also hides the premium gems panel.
	/// </summary>
	void RaycastPlayerInput(Vector3 touchPos)
	{
		// A short 0.5-unit cast from the touched world point, which finds the collider under the
		// finger.
		touches_Input = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchPos), touchPos, 0.5f);
		if(touches_Input.collider != null)
		{
			touchHit = touches_Input;
			testRayHit_Obj = touchHit.collider.gameObject;
			if (touchHit.collider != null)
			{
				if (touchHit.collider.tag == "targetCol")
				{
					UIRoot.root.hud.premiumGemsPanel.SetActive(false);

					// Taps are ignored before gameplay has started and while an earlier object is
					// still animating.
					if (meGameController.getInstance.gamePlayStarted && !inputBeingUsed)
					{
						// Clearing the drag state first lets each handler below decide afresh.
						// ValidateContainer runs only when the premium tap supplied no item, so a
						// premium container on the tapped object takes precedence over other kinds
						// of holder.
						draggingItem = false;
						draggedObject = null;
						lastTouchHit = touchHit;

						PremiumItemTap(touchHit.collider.gameObject);
						RawItemTap(touchHit.collider.gameObject);

						if (draggedObject == null)
						{
							ValidateContainer(touchHit.collider.gameObject);
						}

						// Payout collection is checked on every valid tap, independent of whether
						// a drag starts.
						PayoutCollect(touchHit.collider.gameObject);
					}
				}
				else
				if (touchHit.collider.tag != "premiumGemsCol")
				{
					UIRoot.root.hud.premiumGemsPanel.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Disables a tapped payout collector. During the tutorial it advances the step when the
	/// current non-UI step is a coin collection step whose ActionObjName is this collector's name.
	/// </summary>
	void PayoutCollect(GameObject gObj)
	{
		mepayoutCollector payout = gObj.GetComponent<mepayoutCollector>();
		if (payout != null)
		{
			payout.DisableIt();

			if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null){
				if(meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isCoinCollection && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==payout.gameObject.name){
					meFTUEController.getInstance.currentEvent.playNextStep();
				}
			}
		}
	}

	/// <summary>
	/// Spawns the premium container's item and makes it the dragged object when one is held. Every
	/// branch below does the same thing, so tutorial state does not change the result here.
	/// </summary>
	void PremiumItemTap(GameObject gObj)
	{
		Prem_contain = gObj.GetComponent<mePremiumContainer>();
		if (Prem_contain != null)
		{
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance==null || (meFTUEController.getInstance!=null && meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isRawItem && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==Prem_contain.gameObject.name))) ){
					Prem_contain.InstantiateOnSpots();
					if (Prem_contain.ItemHolding != null)
					{
						draggedObject = Prem_contain.ItemHolding;
					}
				}else{
					Prem_contain.InstantiateOnSpots();
					if (Prem_contain.ItemHolding != null)
					{
						draggedObject = Prem_contain.ItemHolding;
					}
				}
			}else{
				Prem_contain.InstantiateOnSpots();
				if (Prem_contain.ItemHolding != null)
				{
					draggedObject = Prem_contain.ItemHolding;
				}
			}
		}
	}

	/// <summary>
	/// Handles taps that create raw items or start tap-to-drop automation, then advances the
	/// tutorial and records one-time analytics for the tapped object.
	/// </summary>
	void RawItemTap(GameObject gObj)
	{
		meRawStation RawCont = gObj.GetComponent<meRawStation>();
		// A tap-type raw station creates an item only when no tutorial applies, or when the
		// current step is a TAP raw-item step naming this station and its event object is active.
		// Otherwise RawCont is set to null, so the blocks below treat the tap as not having hit a
		// raw station.
		if (RawCont != null && RawCont.processingType==ProcessingType.standardForTap)
		{
			if(meFTUEController.getInstance==null || (meFTUEController.getInstance!=null && meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null && meFTUEController.getInstance.nextProductEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isRawItem && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].actionName==ActionStates.TAP && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==RawCont.gameObject.name && meFTUEController.getInstance.currentEvent.gameObject.activeInHierarchy))) ){
				RawCont.CreateRawItem(false);
			}
			else{
				RawCont=null;
			}
		}
		// A cooking station passes true to CreateRawItem and uses the same gate, minus the
		// active-in-hierarchy check. A tap-type station never reaches this block, because its
		// processingType differs.
		if(RawCont!=null && RawCont.processingType==ProcessingType.CookingAndBurning)
		{
			if(meFTUEController.getInstance==null || (meFTUEController.getInstance!=null && meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null && meFTUEController.getInstance.nextProductEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isRawItem && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].actionName==ActionStates.TAP && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==RawCont.gameObject.name))) ){
				RawCont.CreateRawItem(true);
			}
			else{
				RawCont=null;
			}
		}
		// A tap on an automation container itself is left to ValidateContainer. Otherwise a
		// tap-to-drop automation found on this object or its parents is started.
		if(gObj.GetComponent<meAutomationContainer>()==null){
			meAutomation autoStat = gObj.GetComponentInParent<meAutomation>();
			if (autoStat != null && autoStat.automationType == AutomationType.tapToDrop)
			{
				// While a tutorial event runs, the automation starts only when the current step
				// names this object, and then the step advances. With no controller, a finished
				// tutorial or no current event, it starts unconditionally.
				if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null ){
					if(meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isTappable_AutomaticStation && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==gObj.name){
						autoStat.StartAutomation ();
						meFTUEController.getInstance.currentEvent.playNextStep();
					}
				}else{
					autoStat.StartAutomation ();
				}

				if(autoStat.productName == "Sandwich"){
					// Each analytics event here fires once. The PlayerPrefs key reads 0 by
					// default, and it is set to 1 right after the event is sent, so later taps
					// skip it.
					int value = PlayerPrefs.GetInt ("is_Tap_On_Sandwich_machine");
					if(value == 0) {
						meAnalyticsManager.instance.SetFTUE_Tap_On_Sandwich_machine_Event();
						PlayerPrefs.SetInt ("is_Tap_On_Sandwich_machine", 1);
					}
				}else if(autoStat.productName == "Idli") {
					int value = PlayerPrefs.GetInt ("Tap_on_IdliMachine");
					if(value == 0) {
						meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Tap_on_IdliMachine);
						PlayerPrefs.SetInt ("Tap_on_IdliMachine", 1);
					}
				}

			}
		}
		// Runs only when RawCont survived the gates above and the current tutorial step is the
		// raw-item step naming this station. The step advances before any analytics are sent.
		if(RawCont!=null && meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isRawItem && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==RawCont.gameObject.name && meFTUEController.getInstance.currentEvent.gameObject.activeInHierarchy){
			meFTUEController.getInstance.currentEvent.playNextStep();
			if(RawCont.gameObject.name.Equals("RPC_1")) {
				Debug.Log(" tap on pav triggered");
				int value = PlayerPrefs.GetInt ("is_Tap_On_Pav");
				if(value == 0) {
					meAnalyticsManager.instance.SetFTUE_Tap_On_Pav_Event();
					PlayerPrefs.SetInt ("is_Tap_On_Pav", 1);
				}
			}else if(RawCont.gameObject.name.Equals("Vada")) {
				Debug.Log(" tap on vada triggered");
				int value = PlayerPrefs.GetInt ("Tap_On_Raw_Vada");
				if(value == 0) {
					meAnalyticsManager.instance.SetFTUE_Tap_On_Raw_Vada_Event();
					PlayerPrefs.SetInt ("Tap_On_Raw_Vada", 1);
				}
			}else if(RawCont.gameObject.name.Equals("RMPC_2")) {
				Debug.Log(" tap on mp triggered");
				int value = PlayerPrefs.GetInt ("Tap_On_MP");
				if(value == 0) {
					meAnalyticsManager.instance.SetFTUE_Tap_On_MP_Event();
					PlayerPrefs.SetInt ("Tap_On_MP", 1);
				}
			}else if(meFTUEController.getInstance.currentEvent.gameObject.name=="Pav_Bhaji" &&  RawCont.gameObject.name.Equals("Veggies")) {
				Debug.Log(" tap on bhaji triggered");
				int value = PlayerPrefs.GetInt ("Tap_On_Raw_Bhaji_PB");
				if(value == 0) {
					meAnalyticsManager.instance.SetFTUE_Tap_On_Raw_Bhaji_PB_Event();
					PlayerPrefs.SetInt ("Tap_On_Raw_Bhaji_PB", 1);
				}
			}else if(meFTUEController.getInstance.currentEvent.gameObject.name=="HotPlate" &&  RawCont.gameObject.name.Equals("Veggies")) {
				Debug.Log(" tap on bhaji_HP triggered");
				int value = PlayerPrefs.GetInt ("Tap_On_Raw_Bhaji_HP");
				if(value == 0) {
					meAnalyticsManager.instance.SetFTUE_Tap_On_Raw_Bhaji_HP_Event();
					PlayerPrefs.SetInt ("Tap_On_Raw_Bhaji_HP", 1);
				}
			}

			// Three keys fire in sequence across taps when cuisineId is 2. Starting from (0,0,0),
			// the first tap sets Tap_on_Batter to give (1,0,0). The next tap fails the first test
			// and fires Tap_on_Batter_TT, giving (1,1,0). The third tap reaches the last branch
			// and sets Tap_on_Batter_Tom, after which nothing fires.
			if(RawCont.gameObject.name.Equals("RPC_1") && meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Tap_on_Batter") == 0){
				int value = PlayerPrefs.GetInt ("Tap_on_Batter");
				if(value == 0) {
					Debug.Log(" Tap_on_Batter triggered");
					meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Tap_on_Batter);
					PlayerPrefs.SetInt ("Tap_on_Batter", 1);
				}				
			}else if(RawCont.gameObject.name.Equals("RPC_1") && meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Tap_on_Batter") == 1 && PlayerPrefs.GetInt ("Tap_on_Batter_TT") == 0){
				int value = PlayerPrefs.GetInt ("Tap_on_Batter_TT");
				if(value == 0) {
					Debug.Log(" Tap_on_Batter_TT triggered");
					meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Tap_on_Batter_TT);
					PlayerPrefs.SetInt ("Tap_on_Batter_TT", 1);
				}				
			}else if(RawCont.gameObject.name.Equals("RPC_1") && meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Tap_on_Batter_TT") == 1){
				int value = PlayerPrefs.GetInt ("Tap_on_Batter_Tom");
				if(value == 0) {
					Debug.Log(" Tap_on_Batter_Tom triggered");
					meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Tap_on_Batter_Tom);
					PlayerPrefs.SetInt ("Tap_on_Batter_Tom", 1);
				}				
			}
		}
	}

	/// <summary>
	/// Picks the draggable item held by the tapped object. It tries a container, a station's
	/// draggable ingredient, a station product that is servable or burnt, an automation container,
	/// a warmer, and unlocked toppings, in that order. Only the first matching kind is considered.
	/// </summary>
	void ValidateContainer(GameObject gObj)
	{
		contain = gObj.GetComponent<meContainer>();
		station = gObj.GetComponent<meStation>();
		automationContain = gObj.GetComponent<meAutomationContainer> ();
		meWarming warmCon = gObj.GetComponent<meWarming>();
		meToppings toppings = gObj.GetComponent<meToppings>();

		if (contain != null && contain.ItemHolding != null)
		{
			if(meFTUEController.getInstance!=null){
				// With a tutorial controller, the pick is allowed when the tutorial is done, when
				// there is no current event, or when the current non-UI step is a product or
				// ingredient step whose dragObjName equals the held item's name. The stations,
				// automation container and warmer below use the same test.
				if(meFTUEController.getInstance!=null && ((meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
					meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].dragObjName==contain.ItemHolding.gameObject.name)))) )
					draggedObject = contain.ItemHolding;
			}else{
				draggedObject = contain.ItemHolding;
			}
		}
		else if (station != null && station.ObjectHolder != null && station.IngredientOnStation != null && station.IngredientOnStation.canBeDraggable)
		{
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance!=null && ((meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
					meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].dragObjName==station.ObjectHolder.gameObject.name)))) )
					draggedObject = station.ObjectHolder;
			}else{
				draggedObject = station.ObjectHolder;
			}
		}
		else if (station != null && station.ObjectHolder != null && station.cookingType == CookingType.Product && (station.ProductOnStation.canBeServed || station.ProductOnStation.multiFoodParams.burnt))
		{
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance!=null && ((meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
					meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].dragObjName==station.ObjectHolder.gameObject.name)))) )
					draggedObject = station.ObjectHolder;
			}else{
				draggedObject = station.ObjectHolder;
			}
		}
		else if (automationContain != null && automationContain.ItemHolding != null && automationContain.CanBeDragged) 
		{
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance!=null && ((meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
					meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].dragObjName==automationContain.ItemHolding.gameObject.name)))) )
				{
					draggedObject = automationContain.ItemHolding;
					// Taking an item from an automation container releases one of its slots.
					// ResetToOriginalPosition calls Inc_Slot when the item goes back.
					automationContain.Dec_Slot ();
				}
			}else{
				draggedObject = automationContain.ItemHolding;
				automationContain.Dec_Slot ();
			}

		}
		else if (warmCon != null && warmCon.ObjectHolder != null)
		{
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance!=null && ((meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
					meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].dragObjName==warmCon.ObjectHolder.gameObject.name)))) )
				{
					draggedObject = warmCon.ObjectHolder;
				}
			}else{
				draggedObject = warmCon.ObjectHolder;
			}
		}
		else if (toppings!=null && toppings.isUnlocked)
		{
			if(meFTUEController.getInstance!=null ){
				// During a tutorial event, toppings are matched by ActionObjName and also accept
				// topping steps, and picking one advances the step. Without a current event, the
				// item is taken directly.
				if(meFTUEController.getInstance.currentEvent!=null){
					if(meFTUEController.getInstance!=null && ((meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
						meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isTopping)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==toppings.gameObject.name)))) )
					{
						draggedObject = toppings.ItemHolding;
						meFTUEController.getInstance.currentEvent.playNextStep();
					}
				}else{
					draggedObject = toppings.ItemHolding;
				}
			}else{
				draggedObject = toppings.ItemHolding;
			}
		}
	}

	/// <summary>
	/// On the first call of a touch, this starts a drag for the chosen object and enlarges it.
	/// Later calls move the object and update the hover highlight and bin state. With no chosen
	/// object, it only clears draggedObject.
	/// </summary>
	void DragOrPickUp(Vector2 touchPos)
	{
		
		if(trashObject==null){
			trashObject = FindObjectOfType<meDustbin> ().GetComponent<meDustbin> ();
		}
		if(!ShouldDrag){
			// The test comes down to draggedObject being set, so any object chosen by the tap
			// handlers starts a drag. DragStateOfObject then marks an ingredient as dragged.
			if (draggedObject != null || (draggedObject!=null && meFTUEController.getInstance!=null && (meFTUEController.getInstance.doneWithFTUE || (meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count>0 && (
					meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct || meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient)) && (!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].dragObjName==draggedObject.gameObject.name))) )) 
			{
				ShouldDrag = true;
				DragStateOfObject (true);
			}
		}

		if (ShouldDrag) 
		{
			// Follow phase: the object tracks the finger, raised by pickOffset and placed at z -2.
			if (draggingItem && draggedObject != null)
			{
				targetPos = Camera.main.ScreenToWorldPoint(touchPos);
				targetPos = new Vector3(targetPos.x, targetPos.y + pickOffset, -2.0f);

				draggedObject.transform.position = targetPos;
				// Casts from the object itself to find what lies under it. DropIfAvailable uses
				// the same cast, so the drop target matches the last hover.
				touches = Physics2D.Raycast(draggedObject.transform.position, draggedObject.transform.forward, 0.5f);
				if(touches.collider != null)
				{
					dragHit = touches;

					// The container lookup is redone only when the hit collider's name differs
					// from the stored container's name.
					if (newContain == null || dragHit.collider.name != newContain.name)
					{
						newContain = dragHit.collider.gameObject.GetComponent<meContainer>();
					}

					// The first container seen becomes the reference for the same-container check
					// below.
					if (oldContain == null)
					{
						oldContain = newContain;
					}

					if (ingredient == null)
					{
						ingredient = draggedObject.GetComponent<meIngredient>();
					}

					if (oldContain != null)
					{
						// The highlight applies only while the object hovers the same container as
						// on the previous frame.
						if (oldContain == newContain)
						{

							if (draggedObject != null)
							{
								droppableProd = null;

								// droppableProd is reset each frame, so an empty container or one
								// holding a non-product gives no highlight.
								if (newContain != null && newContain.ItemHolding != null && droppableProd == null)
									droppableProd = newContain.ItemHolding.GetComponent<meProduct>();

								if (ingredient != null && droppableProd != null)
								{
									// A highlight needs an ingredient the product accepts and does
									// not already contain, an ingredient marked canBeAssembled,
									// and a product that is single-type or still uncooked.
									if (droppableProd.hasValidAssembly(ingredient.ingredient.Id) && !droppableProd.isIngredientAlreadyExist(ingredient.ingredient.Id) && ingredient.canBeAssembled)
									{
										if (droppableProd.supportMultiProd == false || (droppableProd.supportMultiProd == true && droppableProd.multiFoodParams.cooked == false))
										{
											Vector3 tScale = droppableProd.transform.localScale;

											// The target scale is fixed on the first highlighted
											// frame. With x scale 1.0 and scaleOffset 0.9,
											// tempScale is 1.9; that frame grows the product to
											// 1.9, and later frames fail the less-than test, so it
											// grows only once per hover.
											if (tempScaleCheck == false)
											{
												if (!droppableProd.usePickOffset)
													tempScale = tScale.x + scaleOffset;
												else
													tempScale = tScale.x + droppableProd.pickScaleOffset;

												tempScaleCheck = true;
											}

											if (droppableProd.transform.localScale.x < tempScale)
											{
												if (!droppableProd.usePickOffset)
													tScale = new Vector3(tScale.x + scaleOffset, tScale.y + scaleOffset, 1);
												else
													tScale = new Vector3(tScale.x + droppableProd.pickScaleOffset, tScale.y + droppableProd.pickScaleOffset, 1);

												droppableProd.transform.localScale = tScale;

												// Remembered so that ResetLastScale can undo exactly
												// this product's growth.
												lastHighlightedProduct = droppableProd;
											}
										}
										else
										{
											// Any frame that leaves the valid-hover case drops the
											// highlight and re-arms tempScaleCheck. That also
											// means a drop made now will not assemble.
											tempScaleCheck = false;
											ResetLastScale(lastHighlightedProduct);
										}
									}
									else
									{
										tempScaleCheck = false;
										ResetLastScale(lastHighlightedProduct);
									}
								}
							}
						}
						else
						{
							// Moving into a different container resets the highlight and makes the
							// new container the reference.
							tempScaleCheck = false;
							oldContain = newContain;
							ResetLastScale(lastHighlightedProduct);
						}
					}
					else
					{
						tempScaleCheck = false;
						ResetLastScale(lastHighlightedProduct);
					}

					// Bin state is 1 while the object is over the trash collider and 0 otherwise.
					if (trashObject.gameObject.GetInstanceID() == dragHit.collider.gameObject.GetInstanceID())
					{
						trashObject.setBinState(1);
					}
					else
					{
						trashObject.setBinState(0);
					}
				}
				else
				{
					// With nothing under the object, the highlight and bin state are cleared, and
					// newContain is stored so the next hit compares against the last container
					// seen.
					tempScaleCheck = false;
					oldContain = newContain;
					ResetLastScale(lastHighlightedProduct);

					trashObject.setBinState(0);
				}
			}
			else if (!inputBeingUsed)
			{
				{
					// Pick-up phase: reuses a hit already found during this touch, otherwise casts
					// at the finger.
					if(touches.collider==null){
						touches = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchPos), touchPos, 0.5f);
					}
					if (touches.collider != null)
					{
						dragHit = touches;
						if (dragHit.transform != null && draggedObject != null)
						{
							// From here on, later calls take the follow branch above and move the
							// object.
							draggingItem = true;
							Vector3 tempScale = draggedObject.transform.localScale;

							// Zero-sized objects start from 0.2 before enlargement. For example, a
							// scale of 0 becomes 0.2 + 0.9 = 1.1 with the default scaleOffset.
							if (tempScale.x == 0 || tempScale.y == 0)
							{
								tempScale.x = 0.2f;
								tempScale.y = 0.2f;
							}

							SelectedProd = draggedObject.GetComponent<meProduct>();

							if (SelectedProd != null)
							{
								// Products may carry their own pickScaleOffset. PositionTransform
								// subtracts the same amount when the object lands, so the net
								// scale change is zero.
								if (!SelectedProd.usePickOffset)
									tempScale = new Vector3(tempScale.x + scaleOffset, tempScale.y + scaleOffset, 1);
								else
									tempScale = new Vector3(tempScale.x + SelectedProd.pickScaleOffset, tempScale.y + SelectedProd.pickScaleOffset, 1);
							}
							else 
							{
								tempScale = new Vector3(tempScale.x + scaleOffset, tempScale.y + scaleOffset, 1);
							}

							draggedObject.transform.localScale = tempScale;

							//for product pick up logic and sound
							if (SelectedProd != null)
							{
								// Marks the product as dragged, stops its lerp and resets its pick
								// rotation before the pickup sound and sprite update.
								SelectedProd.isGettingDragged = true;
								SelectedProd.stopLerp ();
								SelectedProd.resetPickRotation();
								meAudioController.instance.PlayAudio (SelectedProd.thisAudio.thisSouce.sourcePickUp);
								SelectedProd.SetProductSprite();
							}

							draggedAudio_Tap = draggedObject.GetComponent<meAudio>();

							// The ingredient pickup sound uses ing, which DragStateOfObject cached
							// when the drag started.
							if (meAudioController.instance != null)
							{
								if (SelectedProd != null)
								{
									meAudioController.instance.PlayAudio(SelectedProd.thisAudio.thisSouce.sourcePickUp);
								}
								else if (ing != null)
								{
									meAudioController.instance.PlayAudio(ing.thisAudio.thisSouce.sourcePickUp);
								}
							}

							// Tutorial product steps advance on pick-up, not on drop.
							// PositionTransform steps them back if the product is returned.
							if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null && SelectedProd!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==SelectedProd.gameObject.name){
								meFTUEController.getInstance.currentEvent.playNextStep();
							}
						}
					}
				}
			}
		}
		else
		{
			// No drag in progress: the chosen object is forgotten so it is not moved.
			draggedObject = null;
		}
	}

	/// <summary>
	/// Keeps an ingredient's dragging flag in step with the drag. The tutorial moves forward on
	/// pick-up and back when the previous ingredient or topping step named the released object.
	/// </summary>
	void DragStateOfObject(bool isDragging)
	{
		if (draggedObject != null)
		{
			// Caches the ingredient and toppings components of the chosen object for the sound,
			// drop and release logic.
			ing = draggedObject.GetComponent<meIngredient>();
			topping =draggedObject.GetComponent<meToppings>();
			if (meFTUEController.getInstance != null && ing != null && meFTUEController.getInstance.currentEvent != null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient  && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==ing.gameObject.name) {
				meFTUEController.getInstance.currentEvent.playNextStep();
			}
			if (ing != null)
			{
				// SetDragging(true) is applied only once per drag, guarded by the ingredient's own
				// isGettingDragged flag.
				if (isDragging && !ing.isGettingDragged)
				{
					if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isIngredient && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==ing.gameObject.name){
						meFTUEController.getInstance.currentEvent.playNextStep();
					}
					ing.SetDragging(isDragging);
				}
			}
		}
		else if(ing!=null)
		{
			// With no dragged object left, as after PositionTransform clears it, a still-dragged
			// ingredient is released. The tutorial steps back if the previous step named it.
			if(ing.isGettingDragged){
				if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].stepType.isIngredient && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].ActionObjName==ing.gameObject.name){
					Debug.LogError("playPreviousStep1:=");
					meFTUEController.getInstance.currentEvent.playPreviousStep();
				}
				ing.SetDragging(false);
				// ing is kept while an animation still needs it and cleared otherwise.
				if (!inputBeingUsed)
				{
					ing = null;
				}

				draggingItem = false;
			}
		}

		// Called with false while the object is still set: the same release and step-back happen,
		// but topping steps are compared by dragObjName.
		if (draggedObject != null && !isDragging && ing != null)
		{
			if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count){
				if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].stepType.isIngredient){
					if(!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].ActionObjName==ing.gameObject.name){
						Debug.LogError("playPreviousStep2:=");
						meFTUEController.getInstance.currentEvent.playPreviousStep();
					}
				}else if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].stepType.isTopping){
					if(!meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].dragObjName==ing.gameObject.name){
						Debug.LogError("playPreviousStep3:=");
						meFTUEController.getInstance.currentEvent.playPreviousStep();
					}
				}
			}
			ing.SetDragging(false);
			if (!inputBeingUsed)
			{
				ing = null;
			}

			draggingItem = false;
		}
	}

	/// <summary>
	/// Resolves the end of a touch. The first matching target under the dragged object handles it;
	/// otherwise the object returns to its source. A tap that never became a drag pools its chosen
	/// object instead.
	/// </summary>
	void DropIfAvailable()
	{
		if (draggingItem && draggedObject != null)
		{
			// Clears the product's dragged flag and refreshes its sprite before any target is
			// chosen.
			if (SelectedProd != null)
			{
				SelectedProd.isGettingDragged = false;
				SelectedProd.SetProductSprite();
				SelectedProd = null;
			}
			if (lastObject != null) {
				if (lastObject.transform.gameObject.GetComponent<meContainer> () && lastObject.transform.gameObject.GetComponent<meContainer> ().ItemHolding != null) {
					Vector3 tempScale = lastObject.transform.gameObject.GetComponent<meContainer> ().ItemHolding.transform.localScale;
					lastObject.transform.gameObject.GetComponent<meContainer> ().ItemHolding.transform.localScale = new Vector3 (tempScale.x - focusOffset, tempScale.y - focusOffset, 1);
					lastObject = null;
				}
			}
			// The same short cast from the object used during the drag, so the target matches the
			// last hover.
			RaycastHit2D hit = Physics2D.Raycast(draggedObject.transform.position, draggedObject.transform.forward, 0.5f);
			dragHit = hit;

			mePremiumContainer premCon = null;
			meContainer cont = null;
			meStation stat = null;

			if (dragHit.collider != null)
			{
				premCon = dragHit.collider.gameObject.GetComponent<mePremiumContainer>();
				cont =  dragHit.collider.gameObject.GetComponent<meContainer> ();
				stat = dragHit.collider.gameObject.GetComponent<meStation>();
			}


			// While a tutorial event is running, a bin is taken as the target only when the
			// current non-UI step is a bin step.
			if(meFTUEController.getInstance!=null){
				if(meFTUEController.getInstance.currentEvent!=null){
					if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isBin && !meFTUEController.getInstance.currentEvent.isUIEvent && dragHit.collider!=null){
						bin = dragHit.collider.gameObject.GetComponent<meDustbin> ();
					}
				}else if(dragHit.collider!=null){
					bin = dragHit.collider.gameObject.GetComponent<meDustbin> ();
				}
			}else if(dragHit.collider!=null){
				bin = dragHit.collider.gameObject.GetComponent<meDustbin> ();
			}

			ing = draggedObject.GetComponent<meIngredient>();
			meProduct prod = draggedObject.GetComponent<meProduct>();
			meWarming presentWarming = null;
			meCustomer cust = null;
			if (dragHit.collider != null)
			{
				presentWarming = dragHit.collider.gameObject.GetComponent<meWarming>();
			}
			if (dragHit.collider != null)
			{
				cust = dragHit.collider.gameObject.GetComponent<meCustomer>();
			}

			// Serving needs a product marked canBeServed dropped onto a customer.
			if (cust != null && prod != null && prod.canBeServed)
			{
				// Serving goes ahead only when the tutorial controller exists and either has no
				// current event or has an event whose name does not contain Burnt. In every other
				// case, including no controller, the product returns to its source.
				if(meFTUEController.getInstance!=null && meFTUEController.getInstance.currentEvent==null || (meFTUEController.getInstance!=null && !meFTUEController.getInstance.currentEvent.gameObject.name.Contains("Burnt"))){
					if (cust.hasRightItemToServe(prod.product.ID))
					{
						// A customer step naming this customer records the customer's seat for the
						// tutorial and advances the step.
						if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isCustomer && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==cust.gameObject.name){
							meFTUEController.getInstance.productServeSeatRef=cust.getSeatRef();
							meFTUEController.getInstance.currentEvent.playNextStep();

							if(cust.gameObject.name.Equals("Kenny")) {
								int value = PlayerPrefs.GetInt ("is_Serve_VadaPav_To_Customer");
								if(value == 0) {                                
									meAnalyticsManager.instance.SetFTUE_Serve_VadaPav_To_Customer_Event();
									PlayerPrefs.SetInt ("is_Serve_VadaPav_To_Customer", 1);
								}
							}else if(cust.gameObject.name.Equals("Kat")) {
								int value = PlayerPrefs.GetInt ("is_Serve_Chai_To_Customer");
								if(value == 0) {                                
									meAnalyticsManager.instance.SetFTUE_Serve_Chai_To_Customer_Event();
									PlayerPrefs.SetInt ("is_Serve_Chai_To_Customer", 1);
								}
							}
						}

						// One-time analytics keyed by product ID. The last two branches fire only
						// for cuisineId 2 when no listed ID matched, and the second of them only
						// on level 5 after the first has fired.
						if(prod.product.ID == 2) {
							int value = PlayerPrefs.GetInt ("is_Serve_VadaPav_With_Chatni_To_Customer");
							if(value == 0) {                                
								meAnalyticsManager.instance.SetFTUE_Serve_VadaPav_With_Chutney_Event();
								PlayerPrefs.SetInt ("is_Serve_VadaPav_With_Chatni_To_Customer", 1);
							}
						}else if(prod.product.ID == 3) {
							int value = PlayerPrefs.GetInt ("is_Serve_VadaPav_With_Mirchi_To_Customer");
							if(value == 0) {                                
								meAnalyticsManager.instance.SetFTUE_Serve_VadaPav_With_Mirchi_Event();
								PlayerPrefs.SetInt ("is_Serve_VadaPav_With_Mirchi_To_Customer", 1);
							}
						}else if(prod.product.ID == 6) {
							int value = PlayerPrefs.GetInt ("is_Serve_PavBhaji_With_Onion_To_Customer");
							if(value == 0) {                                
								meAnalyticsManager.instance.SetFTUE_Serve_PavBhaji_With_Onion_Event();
								PlayerPrefs.SetInt ("is_Serve_PavBhaji_With_Onion_To_Customer", 1);
							}
						}else if(prod.product.ID == 107) {
							int value = PlayerPrefs.GetInt ("is_Serve_Sandwich_To_Customer");
							if(value == 0) {                                
								meAnalyticsManager.instance.SetFTUE_Serve_Sandwich_To_Customer_Event();
								PlayerPrefs.SetInt ("is_Serve_Sandwich_To_Customer", 1);
							}
						}else if (meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Serve_Uttapam_To_Customer") == 0) {
							Debug.Log (" Serve_Uttapam_To_Customer triggered");
							int value = PlayerPrefs.GetInt ("Serve_Uttapam_To_Customer");
							if (value == 0) {
								meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Serve_Uttapam_To_Customer);
								PlayerPrefs.SetInt ("Serve_Uttapam_To_Customer", 1);
							}
						} else if (meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Serve_Uttapam_To_Customer") == 1 && meCustomerController.instance.currentLevelNumber == 5) {
							Debug.Log (" Serve_Uttapam_To_Customer_Tom triggered");
							int value = PlayerPrefs.GetInt ("Serve_Uttapam_To_Customer_Tom");
							if (value == 0) {
								meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Serve_Uttapam_To_Customer_Tom);
								PlayerPrefs.SetInt ("Serve_Uttapam_To_Customer_Tom", 1);
							}
						}

						// The customer takes the product and computes its payout before the
						// product is reset.
						cust.AddProductRefToCustomer(prod);
						cust.CalculatePayout();
						prod.Reset();

						// When no premium stock is left, the product's container is asked to check
						// whether it is empty, and the link to it is cut.
						if ((meGameController.getInstance.CurrentCusineStack.TotalPremiumCount <= 0) && prod.ContainerRef!=null)
						{
							prod.ContainerRef.checkForEmpty();
							prod.ContainerRef = null;
						}

						// Products named Chai or Coffee are not pooled here; every other served
						// product goes back to the pool.
						if (prod.product.productName!= "Chai" && prod.product.productName != "Coffee")
						{
							meObjectPoolController.objectPool.PoolObject(prod.gameObject);
						}

						// The tapped source drops its reference to the item. Clearing
						// draggedObject ends the interaction without animation.
						lastTouchHit.collider.gameObject.SendMessage("ResetObjectReference");

						draggedObject = null;
						draggingItem = false;
					}
					else if (prod.productType == ProductType.Premium || !cust.hasRightItemToServe(prod.product.ID))
					{
						// A wrong item goes back to its source. Because this branch follows a
						// failed hasRightItemToServe, it always returns here.
						ResetToOriginalPosition();
					}
				}else{
					ResetToOriginalPosition();
				}
			}
			else if (presentWarming != null && presentWarming.ObjectHolder == null && ing != null && presentWarming.acceptIngredient.Contains(ing.ingredient.Id) && ing.canBeAssembled)
			{
				// During the tutorial, a warmer step naming this warmer accepts the drop and
				// advances the step, while a different current step sends the ingredient back.
				// Without tutorial gating, the ingredient goes straight into the warmer.
				if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent!=null){
					if(meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count){
						if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isWarmer && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==presentWarming.gameObject.name){
							DropToWarming(presentWarming);
							meFTUEController.getInstance.currentEvent.playNextStep();
						}else{
							ResetToOriginalPosition();
						}
					}
				}else{
					DropToWarming(presentWarming);
				}
			}
			else if (cont != null && cont.ItemHolding != null && ing != null && ing.canBeAssembled && tempScaleCheck)
			{
				//peform assembly
				meProduct prodOnCont = cont.ItemHolding.GetComponent<meProduct>();

				// Reached only when tempScaleCheck shows the product was highlighted during the
				// drag. The same assembly rules are checked again; on success the ingredient
				// becomes part of the product's sprite and is pooled.
				if (prodOnCont.hasValidAssembly(ing.ingredient.Id) && !prodOnCont.isIngredientAlreadyExist(ing.ingredient.Id))
				{
					// Single-type products take the plain sprite. Multi-type products change only
					// while uncooked, using the ingredient's topping and spread flags.
					if(prodOnCont.supportMultiProd == false)
						prodOnCont.SetProductSprite(ing.ingredient.Id);
					else if (prodOnCont.supportMultiProd == true && prodOnCont.multiFoodParams.cooked == false)
					{
						prodOnCont.SetProductSprite_Uncooked(ing.ingredient.Id, ing.isTopping, ing.isSpread);
					}

					meAudioController.instance.PlayAudio(ing.thisAudio.thisSouce.DestinationDrop);
					meObjectPoolController.objectPool.PoolObject(ing.gameObject);
					ing.resetVFX_Ref ();
					tempScaleCheck = false;
					// The highlight is undone, because the assembled ingredient will not trigger
					// the usual shrink in PositionTransform.
					ResetLastScale(lastHighlightedProduct);

					int value =0;
					// One-time analytics keyed on the ingredient name. Onion2 follows the same
					// three-key sequence as the batter taps, limited to cuisineId 2.
					switch(ing.ingredient.Name) {
					case "Onion":
						value = PlayerPrefs.GetInt ("is_Assemble_Onion_To_PavBhaji");
						if(value == 0) {
							meAnalyticsManager.instance.SetFTUE_Assemble_Onion_To_PavBhaji_Event();
							PlayerPrefs.SetInt ("is_Assemble_Onion_To_PavBhaji", 1);
						}
						break;
					case "Mirchi":
						value = PlayerPrefs.GetInt ("is_Assemble_Mirchi_To_VadaPav");
						if(value == 0) {
							meAnalyticsManager.instance.SetFTUE_Assemble_Mirchi_To_VadaPav_Event();
							PlayerPrefs.SetInt ("is_Assemble_Mirchi_To_VadaPav", 1);
						}
						break;
					case "Chatni":
						value = PlayerPrefs.GetInt ("is_Assemble_Chatni_To_VadaPav");
						if(value == 0) {
							meAnalyticsManager.instance.SetFTUE_Assemble_Chutney_To_VadaPav_Event();
							PlayerPrefs.SetInt ("is_Assemble_Chatni_To_VadaPav", 1);
						}
						break;
					case "Onion2":
						if(meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Drag_Onion_to_Batter") == 0){
							value = PlayerPrefs.GetInt ("Drag_Onion_to_Batter");
							if (value == 0) {
								meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_Onion_to_Batter);
								PlayerPrefs.SetInt ("Drag_Onion_to_Batter", 1);
							}
						}else if(meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Drag_Onion_to_Batter") == 1 && PlayerPrefs.GetInt ("Drag_Onion_to_Batter_TT") == 0){
							value = PlayerPrefs.GetInt ("Drag_Onion_to_Batter_TT");
							if (value == 0) {
								meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_Onion_to_Batter_TT);
								PlayerPrefs.SetInt ("Drag_Onion_to_Batter_TT", 1);
							}
						}else if(meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Drag_Onion_to_Batter_TT") == 1){
							value = PlayerPrefs.GetInt ("Drag_Onion_to_Batter_Tom");
							if (value == 0) {
								meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_Onion_to_Batter_Tom);
								PlayerPrefs.SetInt ("Drag_Onion_to_Batter_Tom", 1);
							}
						}
						break;
					case "Tomato":
						value = PlayerPrefs.GetInt ("Drag_Tomato_Tom");
						if(value == 0) {
							meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_Tomato_Tom);
							PlayerPrefs.SetInt ("Drag_Tomato_Tom", 1);
						}
						break;
					}

					// Assembling onto the product named by a tutorial product step advances that
					// step, then sends one-time events by product object name.
					if(meFTUEController.getInstance!=null && !meFTUEController.getInstance.doneWithFTUE && prodOnCont!=null && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct && !meFTUEController.getInstance.currentEvent.isUIEvent  && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==prodOnCont.gameObject.name){
						meFTUEController.getInstance.currentEvent.playNextStep();
						
						if(prodOnCont.gameObject.name.Equals("Vada_Pav")) {
							value = PlayerPrefs.GetInt ("is_Assemble_Vada_Into_Pav");
							if(value == 0) {
								meAnalyticsManager.instance.SetFTUE_Assemble_Vada_Into_Pav_Event();
								PlayerPrefs.SetInt ("is_Assemble_Vada_Into_Pav", 1);
							}
						}else if(prodOnCont.gameObject.name.Equals("pav")) {
							value = PlayerPrefs.GetInt ("is_Assemble_Chutney_To_VadaPav");
							if(value == 0) {
								meAnalyticsManager.instance.SetFTUE_Assemble_Chutney_To_VadaPav_Event();
								PlayerPrefs.SetInt ("is_Assemble_Chutney_To_VadaPav", 1);
							}
						}else if(prodOnCont.gameObject.name.Equals("pav")) {
							value = PlayerPrefs.GetInt ("is_Assemble_Mirchi_To_VadaPav");
							if(value == 0) {
								meAnalyticsManager.instance.SetFTUE_Assemble_Mirchi_To_VadaPav_Event();
								PlayerPrefs.SetInt ("is_Assemble_Mirchi_To_VadaPav", 1);
							}
						}else if(prodOnCont.gameObject.name.Equals("Pav_Bhaji")) {
							value = PlayerPrefs.GetInt ("is_Assemble_Bhaji_To_MP");
							if(value == 0) {                                
								meAnalyticsManager.instance.SetFTUE_Assemble_Bhaji_To_MP_Event();
								PlayerPrefs.SetInt ("is_Assemble_Bhaji_To_MP", 1);
							}
						}
					}
					
					// draggedObject is cleared without animation, since the ingredient was already
					// pooled above.
					lastTouchHit.collider.gameObject.SendMessage("ResetObjectReference");

					draggedObject = null;
				}
				else
				{
					ResetToOriginalPosition();
				}
			}
			else if (cont != null && cont.ItemHolding != null && cont.ItemHolding.GetInstanceID() == draggedObject.GetInstanceID() && prod != null && prod.productType != ProductType.Automation)
			{
				//drop dragged product back to container
				DropToContainer(cont);
			}
			else if (cont != null && cont.ItemHolding == null && prod != null && prod.productType != ProductType.Automation && prod.supportMultiProd && prod.multiFoodParams.burnt == false)
			{
				//drop multi prod food item to container
				if(meFTUEController.getInstance!=null){
					// With a tutorial event, an empty container accepts a multi-type product only
					// on a warmer step naming that container; any other step sends the product
					// back.
					if(meFTUEController.getInstance.currentEvent!=null){
						if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isWarmer && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName==cont.gameObject.name){
							meFTUEController.getInstance.currentEvent.playNextStep();
							DropToContainer(cont);

							Debug.Log(" Drag_and_Drop_to_TT triggered");
							int value = PlayerPrefs.GetInt ("Drag_and_Drop_to_TT");
							if(value == 0) {
								meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_and_Drop_to_TT);
								PlayerPrefs.SetInt ("Drag_and_Drop_to_TT", 1);
							}
						}else{
							ResetToOriginalPosition();
						}
					}else{
						DropToContainer(cont);
						Debug.LogError("DropToContainer2---");
					}
				}else{
					DropToContainer(cont);
					Debug.LogError("DropToContainer3---");
				}
			}
			else if (bin != null)
			{
				if(draggedObject!=null ){
					// Non-premium products and ingredients that are neither spread nor topping can
					// be trashed; anything else goes back to its source.
					if (prod != null && prod.productType != ProductType.Premium || ing != null && ing.isSpread== false && ing.isTopping == false)
					{
						lastTouchHit.collider.gameObject.SendMessage("ResetObjectReference");

						if(draggedObject!=null ){
							if(meFTUEController.getInstance!=null){
								if(meFTUEController.getInstance.currentEvent!=null){
									// A tutorial event allows trashing only on a bin step.
									if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isBin && !meFTUEController.getInstance.currentEvent.isUIEvent){
										// Trash takes the object, so all drag references, and the
										// bin, are cleared right after.
										bin.Trash(draggedObject);
										draggingItem = false;
										draggedObject = null;
										bin = null;
										if (ing != null)
										{
											ing.resetVFX_Ref ();
										}
									}
								}else{
									bin.Trash(draggedObject);
									draggingItem = false;
									draggedObject = null;
									bin = null;
									if (ing != null)
									{
										ing.resetVFX_Ref ();
									}
								}
							}else{
								bin.Trash(draggedObject);
								draggingItem = false;
								draggedObject = null;
								bin = null;
								if (ing != null)
								{
									ing.resetVFX_Ref ();
								}
							}
						}
					}
					else
					{
						ResetToOriginalPosition();
					}
				}
			}
			else if (stat != null && stat.ObjectHolder == null && stat.cookingType == CookingType.Product && prod != null && prod.supportMultiProd && prod.canBeCooked && (prod.canBeServed == false) && prod.multiFoodParams.burnt == false)
			{
				//drop multi prod food item to station
				if(meFTUEController.getInstance!=null){
					if(meFTUEController.getInstance.currentEvent!=null){
						// A tutorial stove step drops the product and advances. Any other step
						// moves the tutorial back one step and returns the product.
						if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isStove && !meFTUEController.getInstance.currentEvent.isUIEvent){
							DropToStation(stat);
							meFTUEController.getInstance.currentEvent.playNextStep();

							// Three keys fire across successive stove drops for cuisineId 2, in
							// the same order as the batter taps: base key, then TT, then Tom.
							if (meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove") == 0) {
								int value = PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove");
								if (value == 0) {
									Debug.Log (" Drag_BatterAssemble_to_Stove triggered");
									meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_BatterAssemble_to_Stove);
									PlayerPrefs.SetInt ("Drag_BatterAssemble_to_Stove", 1);
								}
							}else if (meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove") == 1 && PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove_TT") == 0) {
								int value = PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove_TT");
								if (value == 0) {
									Debug.Log (" Drag_BatterAssemble_to_Stove_TT triggered");
									meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_BatterAssemble_to_Stove_TT);
									PlayerPrefs.SetInt ("Drag_BatterAssemble_to_Stove_TT", 1);
								}
							}else if (meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove_TT") == 1) {
								int value = PlayerPrefs.GetInt ("Drag_BatterAssemble_to_Stove_Tom");
								if (value == 0) {
									Debug.Log (" Drag_BatterAssemble_to_Stove_Tom triggered");
									meAnalyticsManager.instance.SetFirebaseEvent (meAnalyticsManager.EventName.FTUE_Drag_BatterAssemble_to_Stove_Tom);
									PlayerPrefs.SetInt ("Drag_BatterAssemble_to_Stove_Tom", 1);
								}
							}
						}else{
							meFTUEController.getInstance.currentEvent.playPreviousStep();
							ResetToOriginalPosition();
						}
					}else{
						DropToStation(stat);
					}
				}else{
					DropToStation(stat);
				}
			}
			else
			{
				// Nothing suitable is under the object, so it animates back to its source.
				ResetToOriginalPosition();
			}
		}
		else if(!inputBeingUsed)
		{
			//tapToAdd functionality to bring in back to it's position if object was dragges and not dropped at a approrpriate place
			if(draggedObject!=null)
				meObjectPoolController.objectPool.PoolObject(draggedObject);

			// Reached on a tap that never became a drag. The chosen item was pooled just above,
			// and all drag state is cleared.
			draggingItem = false;
			draggedObject = null;
			if (SelectedProd != null)
			{
				SelectedProd.isGettingDragged = false;
				SelectedProd.SetProductSprite();
				SelectedProd = null;
			}

			ing = null;
		}
		// Every end of a touch resets ShouldDrag, so the next touch must choose an object again.
		ShouldDrag = false;
	}

	/// <summary>
	/// Makes the object the container's held item and animates it to the reference point.
	/// draggedObject stays set for PositionTransform, which clears it on arrival.
	/// </summary>
	void DropToContainer(meContainer contain)
	{
		lastTouchHit.collider.gameObject.SendMessage("ResetObjectReference");
		
		draggingItem = false;
		// Scale is set to the reference here. PositionTransform subtracts the pick offset during
		// the flight and snaps back to the reference scale on arrival.
		draggedObject.transform.localScale = contain.referencePos.localScale;
		contain.ItemHolding = draggedObject;

		StartCoroutine(PositionTransform(draggedObject.transform.position, contain.referencePos.position, contain.referencePos));
	}

	/// <summary>
	/// Parents the product to the station, records it as the station's holder, applies the station
	/// rotation and starts processing. sendToStation then keeps PositionTransform from stepping the
	/// tutorial back.
	/// </summary>
	void DropToStation(meStation station)
	{
		lastTouchHit.collider.gameObject.SendMessage("ResetObjectReference");
		draggingItem = false;
		draggedObject.transform.localScale = station.referencePos.localScale;
		draggedObject.transform.parent = station.gameObject.transform;
		station.ObjectHolder = draggedObject;
		if (station.productRotations.rotateProduct)
		{
			station.setProductRotation(station.productRotations.rotationVector);
		}
		station.StartProductProcessing();
		sendToStation = true;

		StartCoroutine(PositionTransform(draggedObject.transform.position, station.referencePos.position, station.referencePos));
	}

	/// <summary>
	/// Hands an ingredient to a warmer with a processing sound, the warming effect and its drag
	/// image. sendToWarming makes PositionTransform put it into warming state on arrival.
	/// </summary>
	void DropToWarming(meWarming warm)
	{
		int value = PlayerPrefs.GetInt ("is_Drag_And_Drop_To_Hot_Plate");
		if(value == 0) {
			meAnalyticsManager.instance.SetFTUE_Drag_And_Drop_To_Hot_Plate_Event();
			PlayerPrefs.SetInt ("is_Drag_And_Drop_To_Hot_Plate", 1);
		}

		warm.thisSource.PlayAudio(PlayType.PROCESSING);
		lastTouchHit.collider.gameObject.SendMessage("ResetObjectReference");

		draggingItem = false;
		draggedObject.transform.localScale = warm.referencePos.localScale;
		draggedObject.transform.parent = warm.gameObject.transform;
		warm.ObjectHolder = draggedObject;
		// Needs the dragged object to carry meIngredient; the only caller checks ing first.
		draggedObject.GetComponent<meIngredient>().isGettingDragged = false;
		draggedObject.GetComponent<meIngredient>().playEffect(effectStates.WARMING);
		draggedObject.GetComponent<meIngredient>().imageRef.sprite = draggedObject.GetComponent<meIngredient>().dragImage;
		sendToWarming = true;

		StartCoroutine(PositionTransform(draggedObject.transform.position, warm.referencePos.position, warm.referencePos));
	}

	/// <summary>
	/// Sends the dragged object back to the kind of source it was tapped on, found from
	/// lastTouchHit and checked in the order warmer, container, premium container, station,
	/// automation container. The bin highlight is cleared first.
	/// </summary>
	void ResetToOriginalPosition()
	{
		meContainer r_cont = lastTouchHit.collider.gameObject.GetComponent<meContainer>();
		meStation r_stat = lastTouchHit.collider.gameObject.GetComponent<meStation>();
		meAutomationContainer r_AC = lastTouchHit.collider.gameObject.GetComponent<meAutomationContainer> ();
		meWarming r_warm = lastTouchHit.collider.gameObject.GetComponent<meWarming>();
		mePremiumContainer r_premIm = lastTouchHit.collider.gameObject.GetComponent<mePremiumContainer>();

		trashObject.setBinState(0);

		if (r_warm != null)
		{
			// The flag makes PositionTransform restore the warming state once the ingredient
			// lands.
			sendToWarming = true;
			StartCoroutine(PositionTransform(draggedObject.transform.position, r_warm.referencePos.position, r_warm.referencePos));
		}

		else if (r_cont != null)
		{
			StartCoroutine(PositionTransform(draggedObject.transform.position, r_cont.referencePos.position, r_cont.referencePos));
		}
		else if (r_premIm != null)
		{
			// Picks the premium slot to fly to from the stock count. With a count of 3, the index
			// is 7 - 3 = 4; PositionTransform then raises the count to 4 and reactivates
			// ItemsImages[8 - 4], the same slot 4. Counts above 8 always use slot 7.
			int index = 0;
			if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount > 8)
			{
				index = 7;
			}
			else
			{
				index = 7 - meGameController.getInstance.CurrentCusineStack.TotalPremiumCount;
			}
			StartCoroutine(PositionTransform(draggedObject.transform.position, r_premIm.ItemsImages[index].transform.position, r_premIm.ItemsImages[index].transform));
		}
		else if (r_stat != null)
		{
			// Rotation is cleared during the flight. resetToStation makes PositionTransform
			// reapply the station rotation afterwards.
			resetToStation = true;
			if (r_stat.productRotations.rotateProduct)
			{
				r_stat.setProductRotation(Vector3.zero);
			}
			StartCoroutine(PositionTransform(draggedObject.transform.position, r_stat.referencePos.position, r_stat.referencePos));
		}
		else if (r_AC != null) 
		{
			StartCoroutine(PositionTransform(draggedObject.transform.position, r_AC.referencePos.position, r_AC.referencePos));
			// Gives back the slot taken by Dec_Slot when the item was picked up.
			r_AC.Inc_Slot();
		}
		else
		{
			// Fallback: the object flies to the tapped object's position, with no final snap of
			// scale or position.
			StartCoroutine(PositionTransform(draggedObject.transform.position, lastTouchHit.transform.position, null));
		}
	}

	/// <summary>
	/// Animates draggedObject from its current position to end, then finishes the drop or return.
	/// Callers pass tf to snap the final scale and position; the start argument is not read.
	/// </summary>
	IEnumerator PositionTransform(Vector3 start, Vector3 end, Transform tf)
	{
		meProduct droppedProd = draggedObject.GetComponent<meProduct>();
		// Undoes the pick enlargement using the same offset that was added at pick-up.
		if (droppedProd != null)
		{
			if (!droppedProd.usePickOffset)
				draggedObject.transform.localScale = new Vector3(draggedObject.transform.localScale.x - scaleOffset, draggedObject.transform.localScale.y - scaleOffset, 1);
			else
				draggedObject.transform.localScale = new Vector3(draggedObject.transform.localScale.x - droppedProd.pickScaleOffset, draggedObject.transform.localScale.y - droppedProd.pickScaleOffset, 1);
		}
		else
		{
			draggedObject.transform.localScale = new Vector3(draggedObject.transform.localScale.x - scaleOffset, draggedObject.transform.localScale.y - scaleOffset, 1);
		}

		// Blocks new taps, drags and drops until the object arrives.
		inputBeingUsed = true;
		// SmoothDamp approaches end with dropTime as the smoothing time, and the loop stops once
		// the object is within 0.1 units.
		while (Vector2.Distance(draggedObject.transform.position, end) > 0.1f)
		{
			draggedObject.transform.position = Vector3.SmoothDamp(draggedObject.transform.position, end, ref dropvelocity, dropTime);
			yield return null;
		}

		if (tf != null)
		{
			draggedObject.transform.localScale = tf.localScale;
			draggedObject.transform.position = tf.position;
		}

		// A toppings source releases its item, and draggedObject is cleared early; the components
		// read just below are kept.
		meToppings top = lastTouchHit.collider.gameObject.GetComponent<meToppings>();
		SelectedProd = draggedObject.GetComponent<meProduct>();
		ing = draggedObject.GetComponent<meIngredient>();

		if (top != null)
		{
			top.ResetObjectReference();
			draggedObject = null;
		}

		// The drop sound comes from the product if there is one, otherwise from the ingredient.
		if (meAudioController.instance != null)
		{
			if (SelectedProd != null)
			{
				meAudioController.instance.PlayAudio(SelectedProd.thisAudio.thisSouce.sourceDrop);
			}
			else if (ing != null)
			{
				meAudioController.instance.PlayAudio(ing.thisAudio.thisSouce.sourceDrop);
			}
		}
		
		// A product that is returned, was not sent to a station and whose ID is not 9 undoes the
		// tutorial step its pick-up advanced. At step 0, the first step is checked instead.
		if(SelectedProd!=null && meFTUEController.getInstance!=null && SelectedProd.product.ID!=9 && !sendToStation && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count){
			if(meFTUEController.getInstance.currentEvent.currentActionStep>0){
				if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].stepType.isProduct && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].ActionObjName==SelectedProd.gameObject.name){
					meFTUEController.getInstance.currentEvent.playPreviousStep();
					Debug.LogError("playPreviousStep5:=");
				}
			}else if(meFTUEController.getInstance.currentEvent.currentActionStep<=0 && meFTUEController.getInstance.currentEvent.actionSteps.Steps[0].stepType.isProduct && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[0].ActionObjName==SelectedProd.gameObject.name){
				meFTUEController.getInstance.currentEvent.playPreviousStep();
				Debug.LogError("playPreviousStep6:=");
			}
		}
		// Ingredients undo the previous topping step in the same way, matching by dragObjName.
		if(ing!=null && meFTUEController.getInstance!=null && meFTUEController.getInstance.currentEvent!=null && meFTUEController.getInstance.currentEvent.currentActionStep<meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count){
			if(meFTUEController.getInstance.currentEvent.currentActionStep>0){
				if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].stepType.isTopping && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep-1].dragObjName==ing.gameObject.name){
					meFTUEController.getInstance.currentEvent.playPreviousStep();
					Debug.LogError("playPreviousStep7:=");
				}
			}else if(meFTUEController.getInstance.currentEvent.currentActionStep<=0 && meFTUEController.getInstance.currentEvent.actionSteps.Steps[0].stepType.isTopping && !meFTUEController.getInstance.currentEvent.isUIEvent && meFTUEController.getInstance.currentEvent.actionSteps.Steps[0].dragObjName==ing.gameObject.name){
				meFTUEController.getInstance.currentEvent.playPreviousStep();
				Debug.LogError("playPreviousStep8:=");
			}
		}

		// A premium item that comes back restocks its container. The count rises and is saved, the
		// matching slot image is shown again while the count is 8 or less, and the item is pooled.
		mePremiumContainer premCon = lastTouchHit.collider.gameObject.GetComponent<mePremiumContainer>();
		if (premCon != null)
		{
			if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount >= 0)
			{
				meGameController.getInstance.CurrentCusineStack.TotalPremiumCount++;
				meGameController.getInstance.Save();
				if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount <= 8)
				{
					premCon.ItemsImages[8 - meGameController.getInstance.CurrentCusineStack.TotalPremiumCount].SetActive(true);
				}
				premCon.ItemHolding = null;
				meObjectPoolController.objectPool.PoolObject(draggedObject);
				draggedObject = null;
			}
		}
		
		// Input is released, and draggedObject is cleared so that DragStateOfObject below takes
		// its no-object branch.
		inputBeingUsed = false;
		draggedObject = null;

		// An ingredient that landed in a warmer stops its lerp and enters warming state. Other
		// assemblable ingredients that are not toppings and whose IsFromAM is false restart their
		// burnt lerp instead.
		if (sendToWarming)
		{
			if (ing != null)
			{
				ing.stopLerp();
				ing.setWarmingState();
				sendToWarming = false;
			}
		}
		else if (ing != null && ing.canBeAssembled && !ing.isTopping && !ing.IsFromAM)
		{
			ing.startBurntLerp();
		}

		if (sendToStation || resetToStation)
		{
			// Uses the station captured by ValidateContainer at tap time, not the drop target
			// passed to DropToStation. It reapplies that station's rotation and restarts the burnt
			// lerp of a cooked product on it.
			if (station != null)
			{
				station.setProductRotation(station.productRotations.rotationVector);

				if (station.ProductOnStation != null && station.ProductOnStation.multiFoodParams.cooked)
				{
					station.ProductOnStation.startBurntLerp();
				}
			}
		}

		// Both flags are cleared here so the next animation starts without them.
		sendToStation = false;
		resetToStation = false;

		// Releases the ingredient's dragged flag and may move the tutorial back a step.
		DragStateOfObject (false);

	}

	void PremiumContainerActions(mePremiumContainer premCon)
	{

	}

	/// <summary>
	/// Undoes the hover enlargement with the same offset DragOrPickUp added, and clears
	/// lastHighlightedProduct. A null argument does nothing, so calls made without a highlight have
	/// no effect.
	/// </summary>
	void ResetLastScale(meProduct prod)
	{
		if (prod != null)
		{
			Vector3 tScale = prod.transform.localScale;

			if (!prod.usePickOffset)
				tScale = new Vector3(tScale.x - scaleOffset, tScale.y - scaleOffset, 1);
			else
				tScale = new Vector3(tScale.x - prod.pickScaleOffset, tScale.y - prod.pickScaleOffset, 1);

			prod.transform.localScale = tScale;

			lastHighlightedProduct = null;
		}
	}

	/// <summary>
	/// Lets other code drop the dragged-object reference without changing any drag flags.
	/// </summary>
	public void ResetDraggedObj()
	{
		draggedObject = null;
	}

	public void onSliderValChange()
	{
		// Shows the current slider value as text.
		moveSpeedText.text = string.Empty + moveSpeedSlider.value;
	}

	public void onsmoothToggleChange()
	{
		// Smooth mode and move-towards mode exclude each other: smooth mode limits the slider to
		// 0.1, the other mode to 100.
		if (smoothToggle.isOn)
		{
			moveTowardsToggle.isOn = false;
			moveSpeedSlider.maxValue = 0.1f;
		}
		else
		{
			moveTowardsToggle.isOn = true;
			moveSpeedSlider.maxValue = 100.0f;
		}
	}

	public void onMoveToggleChange()
	{
		// Mirror of the smooth toggle handler: turning either toggle on turns the other off, and
		// turning it off turns the other on.
		if (moveTowardsToggle.isOn)
		{
			smoothToggle.isOn = false;
			moveSpeedSlider.maxValue = 100.0f;
		}
		else
		{
			smoothToggle.isOn = true;
			moveSpeedSlider.maxValue = 0.1f;
		}
	}

}
