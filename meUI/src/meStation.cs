/*
 * Cooks whatever is placed on one kitchen station: a raw meIngredient through StartProcessing or a
 * meProduct through StartProductProcessing. Each starts a per-frame coroutine that counts down the
 * cook time, reports 1 when cooked, then reports 2 once the burn time also runs out. Timings come
 * from the parent meStaionController, which AssignRandom reads up to half a second after Start or
 * OnEnable, so processing needs that call to have run first. The callbacks switch the item to
 * cooked or burnt, advance tutorial steps and set one-time analytics flags. ResetObjectReference
 * empties the station and ends the loop.
 */
using UnityEngine;

public class meStation : MonoBehaviour {

	public AcceptInput inputType;
	public ProcessingType processingType;
	public CookingType cookingType;
	/// <summary>
	/// The object currently placed here. StartProductProcessing reads its meProduct, so it must be
	/// set through ObjectHolder first; ResetObjectReference clears it.
	/// </summary>
	GameObject objectHolder;
	/// <summary>
	/// Hides referencePos from the Inspector. AssignRandom replaces it with a direct child named
	/// "ref" when one exists, otherwise the serialized value stays.
	/// </summary>
	[HideInInspector]

	public Transform referencePos;
	Audios audioReference = null;

	public GameObject lockObject;
	protected meAudio thisAudio;
	/// <summary>
	/// Found with GetComponentInParent, which also searches this object. The timer and the
	/// ProcessingStations queue use ParentStationController, which is cached from the direct parent
	/// in Awake.
	/// </summary>
	meStaionController baseStationReference;
	/// <summary>
	/// Holds the cooking, burning and tutorial times for this station. It stays null until
	/// AssignRandom runs, and every timer read goes through it.
	/// </summary>
	meStationUpgradeParam upgradeparams;
	meIngredient ingredientOnStation;
	meProduct productOnStation;

	/// <summary>
	/// Set by the overcooked handlers after the first burn, so that the burn callback, which keeps
	/// firing each frame, does nothing more. It is cleared when processing starts again.
	/// </summary>
	public bool stopBurning;
	public bool inverseLock;

	public int stationIndex;
	/// <summary>
	/// True once the item burnt here. It makes the removal from the parent's ProcessingStations
	/// happen once: either at the first burn or in ResetObjectReference, not both.
	/// </summary>
	public bool IsAnythingBurnt;

	[Space(5)]public rotationParameters productRotations;
	/// <summary>
	/// Once a non-zero rotation is applied, setProductRotation ignores further rotations until a
	/// zero vector or ResetObjectReference clears this.
	/// </summary>
	bool rotSet;

	public GameObject ObjectHolder{
		get { return objectHolder; } 
		set { objectHolder = value; }
	}
	public meIngredient IngredientOnStation{
		get { return ingredientOnStation; } 
	}
	public meProduct ProductOnStation{ 
		get { return productOnStation; } 
	}

	meStaionController ParentStationController;
	/// <summary>
	/// Stops either Start method from launching a second coroutine and keeps the loops running.
	/// Clearing it ends the loop at its next frame check.
	/// </summary>
	bool stationsIsProcessing;
	bool isActive;
	public bool IsActive {
		get {
			return isActive;
		}
	}

	/// <summary>
	/// Passing true enables the collider so the station accepts drops and counts as active, and shows
	/// lockObject, which the station controller gives the upgrade level's sprite; with inverseLock it
	/// shows while the station is locked instead.
	/// </summary>
	public void Lock(bool say){

		GetComponent<PolygonCollider2D>().enabled = say;
		if(lockObject != null){
			if(!inverseLock) lockObject.SetActive(say);
			else lockObject.SetActive(!say);
		}
		isActive = say;
	}

	void Awake(){
		// Awake runs before OnEnable, so this is already set when OnEnable's ResetObjectReference
		// reads it.
		ParentStationController = transform.parent.GetComponent<meStaionController> ();
	}

	// Use this for initialization
	void Start () {
		// AssignRandom runs after a random delay of 0 to 0.5 seconds. OnEnable schedules it too,
		// so on first activation it runs twice with the same result.
		Invoke ("AssignRandom", Random.Range (0, 0.5f));
		thisAudio = GetComponent<meAudio>();
	}

	void OnEnable(){
		// Each enable starts the station empty and releases any queue entry still held by an
		// unburnt item.
		ResetObjectReference ();
		Invoke ("AssignRandom", Random.Range (0, 0.5f));
	}

	void AssignRandom(){
		Transform TransRef = GetComponent<Transform> ().Find ("ref");
		if (TransRef != null)
			this.referencePos = TransRef;

		baseStationReference = GetComponentInParent<meStaionController> ();
		if (baseStationReference != null) {
			// defaultParam supplies every cooking and burning time used below.
			upgradeparams = baseStationReference.defaultParam;
			audioReference = baseStationReference.clips;
		}
	}

	public void StartProcessing()
	{
		stopBurning = false;
		// A call made while an item is already processing only resets stopBurning.
		if(!stationsIsProcessing) 
		{
			// Takes the first meIngredient on this object or its children and locks it against
			// assembling and dragging until OnCookingFinished frees it.
			ingredientOnStation = GetComponentInChildren<meIngredient>();
			ingredientOnStation.canBeAssembled = false;
			ingredientOnStation.canBeDraggable = false;
			if(thisAudio != null) thisAudio.PlayAudio(PlayType.PROCESSING);
			stationsIsProcessing = true;
			// Only CookingAndBurning stations register with the parent's timer, and only they
			// remove a ProcessingStations entry later.
			if(processingType == ProcessingType.CookingAndBurning) ParentStationController.StartProcessingtimer(gameObject);
			// Event 1 means cooked. Event 2 means burnt, and it is acted on only while the game is
			// Playing and neither stopRawBurning nor stopBurning is set.
			StartCoroutine(Progress((callbackEvents)=>{
				if(callbackEvents == 1) OnCookingFinished();
					if(callbackEvents == 2 && !meGameController.getInstance.stopRawBurning && !stopBurning && meGameController.getInstance.gameState == meGameController.GameState.Playing)OnOverCooked();
			}));
		}
	}

	public void StartProductProcessing()
	{
		stopBurning = false;
		if(!stationsIsProcessing) 
		{
			// Unlike StartProcessing, the product comes from ObjectHolder, and it cannot be served
			// until OnProductCookingFinished.
			productOnStation = ObjectHolder.GetComponent<meProduct>();
			productOnStation.canBeServed = false;
			if(thisAudio != null) thisAudio.PlayAudio(PlayType.PROCESSING);
			stationsIsProcessing = true;
			if(processingType == ProcessingType.CookingAndBurning) ParentStationController.StartProcessingtimer(gameObject);
			StartCoroutine(ProductProgress((callbackEvents)=>{
			if(callbackEvents == 1) OnProductCookingFinished();
				if(callbackEvents == 2 && !meGameController.getInstance.stopRawBurning && !stopBurning && meGameController.getInstance.gameState == meGameController.GameState.Playing)OnProductOverCooked();
			}));
		}
	}

 	System.Collections.IEnumerator Progress(System.Action<int> callbackEvents)
 	{
 		// Example: with a processTime of 3 at 60 frames a second, about 180 undragged frames pass,
 		// and the frame after the count reaches zero fires event 1. The burn countdown then starts
 		// from the full burningTime.
 		float processTime = getProcessTime();

 		float burningTime = upgradeparams.burningTime;
 		bool cooked = false;
 		bool Burnt = false;


		// During the tutorial's wait on a "Veggies" item, sends the matching analytics event once.
		// PlayerPrefs.GetInt returns 0 for a missing key, and storing 1 stops the event from
		// firing again.
		if(ingredientOnStation.gameObject.name == "Veggies")
		if(meFTUEController.getInstance != null )
		if(meFTUEController.getInstance.currentEvent != null)
		{
			if(meFTUEController.getInstance.currentEvent.name == "Pav_Bhaji")
			{
				int count = PlayerPrefs.GetInt("is_Waiting_For_Bhaji_To_Be_Cooked_PB");
				if(count == 0)
				{
					meAnalyticsManager.instance.SetFTUE_Waiting_For_Bhaji_To_Be_Cooked_PB_Event();
					PlayerPrefs.SetInt("is_Waiting_For_Bhaji_To_Be_Cooked_PB", 1);
				}
			}
			else if(meFTUEController.getInstance.currentEvent.name == "HotPlate")
			{
				int count = PlayerPrefs.GetInt("is_Waiting_For_Bhaji_To_Be_Cooked_HP");
				if(count == 0)
				{
					meAnalyticsManager.instance.SetFTUE_Waiting_For_Bhaji_To_Be_Cooked_HP_Event();
					PlayerPrefs.SetInt("is_Waiting_For_Bhaji_To_Be_Cooked_HP", 1);
				}
			}

		}
 	
 		while(stationsIsProcessing)
 		{
 			// Both timers pause while the ingredient is being dragged. The burn timer also pauses
 			// while stopRawBurning is set.
 			if(!ingredientOnStation.isGettingDragged && !cooked)
			{    				
				if(processTime > 0)
                {
                    processTime -= Time.deltaTime;    
                }
                else
                {
 					// Setting cooked makes this fire once; from then on only the burn branch runs.
 					callbackEvents(1);
 					cooked = true;
                }
 			}
 			else if(!ingredientOnStation.isGettingDragged && cooked && !meGameController.getInstance.stopRawBurning)
 			{
 				if(burningTime > 0)
                {
                    burningTime -= Time.deltaTime;    
                }
                else
                {
					// Once burningTime reaches zero, this fires every frame until processing
					// stops. stopBurning and IsAnythingBurnt keep the repeats from acting again.
					callbackEvents(2);

					// On the first burn at a CookingAndBurning station, drops the front entry of
					// the parent's queue and reports the busy stations to TaskConfiguration. The
					// Count check avoids removing from an empty list.
					if (processingType == ProcessingType.CookingAndBurning && !IsAnythingBurnt && ParentStationController.ProcessingStations.Count > 0) {
						ParentStationController.ProcessingStations.RemoveAt(0);
						TaskConfiguration.getInstance.Task_CheckBusyStations(ParentStationController.stationID,(int)ParentStationController.processingTime);
					}
						IsAnythingBurnt = true;
                }
 			}


 			yield return null;
 		}
 	}

 	System.Collections.IEnumerator ProductProgress(System.Action<int> callbackEvents)
 	{
 		float processTime = getProcessTime();

 		float burningTime = upgradeparams.burningTime;
 		bool cooked = false;

		if(productOnStation.gameObject.name == "Uttapa")
		if(meFTUEController.getInstance != null)
		if(meFTUEController.getInstance.currentEvent != null)
		{
			if(meFTUEController.getInstance.currentEvent.name == "Pav_Bhaji")
			{
				int count = PlayerPrefs.GetInt("is_Waiting_For_Bhaji_To_Be_Cooked_PB");
				if(count == 0)
				{
					meAnalyticsManager.instance.SetFTUE_Waiting_For_Bhaji_To_Be_Cooked_PB_Event();
					PlayerPrefs.SetInt("is_Waiting_For_Bhaji_To_Be_Cooked_PB", 1);
				}
			}
			else if(meFTUEController.getInstance.currentEvent.name == "HotPlate")
			{
				int count = PlayerPrefs.GetInt("is_Waiting_For_Bhaji_To_Be_Cooked_HP");
				if(count == 0)
				{
					meAnalyticsManager.instance.SetFTUE_Waiting_For_Bhaji_To_Be_Cooked_HP_Event();
					PlayerPrefs.SetInt("is_Waiting_For_Bhaji_To_Be_Cooked_HP", 1);
				}
			}

		}

		// Stops whichever effect the product last played and shows the cooking effect while it
		// sits here.
		if(productOnStation != null) { productOnStation.stopEffect(productOnStation.lastVFX_State); productOnStation.playEffect(effectStates.COOKING); }

 		while(stationsIsProcessing)
 		{
 			// Cooking state is read from the product's own multiFoodParams.cooked, which
 			// OnProductCookingFinished sets. A product placed here already cooked therefore goes
 			// straight to the burn countdown.
 			if(!productOnStation.multiFoodParams.cooked && !productOnStation.isGettingDragged)
			{    				
				if(processTime > 0)
                {
                    processTime -= Time.deltaTime;    
                }
                else
                {
                	callbackEvents(1);
                	cooked = true;
                }
 			}
 			else if(productOnStation.multiFoodParams.cooked && !productOnStation.isGettingDragged && !meGameController.getInstance.stopRawBurning)
 			{
 				if(burningTime > 0)
                {
                    burningTime -= Time.deltaTime;    
                }
                else
                {
                    callbackEvents(2);

					if (processingType == ProcessingType.CookingAndBurning && !IsAnythingBurnt && ParentStationController.ProcessingStations.Count > 0) {
						ParentStationController.ProcessingStations.RemoveAt(0);
						TaskConfiguration.getInstance.Task_CheckBusyStations(ParentStationController.stationID,(int)ParentStationController.processingTime);
					}
						IsAnythingBurnt = true;
                }
 			}

 			yield return null;
 		}
 	}

	/// <summary>
	/// Both getters read upgradeparams, so they need AssignRandom to have run.
	/// </summary>
	public float getCookingTime(){
		return upgradeparams.cookingTime;
	}

	public float getBurnTime(){
		return upgradeparams.burningTime;
	}

	void OnCookingFinished()
	{

			// Frees the ingredient for assembling and dragging and switches it to its cooked look.
			ingredientOnStation.canBeAssembled = true;
			ingredientOnStation.canBeDraggable = true;
			ingredientOnStation.ChangeToCooked();


			// Advances the tutorial only when its current step index is in range, is a non-UI
			// raw-item step, and names this ingredient's GameObject.
			if(meFTUEController.getInstance != null)
				if(!meFTUEController.getInstance.doneWithFTUE)
					if(ingredientOnStation != null)
						if(meFTUEController.getInstance.currentEvent != null)
				    	if(meFTUEController.getInstance.currentEvent.currentActionStep < meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count)
				        if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isRawItem)
						if(!meFTUEController.getInstance.currentEvent.isUIEvent)
			            if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName == ingredientOnStation.gameObject.name)
						meFTUEController.getInstance.currentEvent.playNextStep();

			thisAudio.PlayAudio(PlayType.POST_PROCESSING); 

	}

	void OnProductCookingFinished()
	{

			productOnStation.canBeServed = true;
			// Setting cooked moves ProductProgress from the cook branch to the burn branch.
			// StartColorlerp begins a colour change that OnProductOverCooked stops.
			productOnStation.multiFoodParams.cooked = true;
			productOnStation.SetProductSprite_Cooked();
			productOnStation.StartColorlerp();
			if(meFTUEController.getInstance != null)
				if(!meFTUEController.getInstance.doneWithFTUE)
					if(productOnStation != null)
						if(meFTUEController.getInstance.currentEvent != null)
				    	if(meFTUEController.getInstance.currentEvent.currentActionStep < meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count)
				        if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isProduct)
						if(!meFTUEController.getInstance.currentEvent.isUIEvent)
			            if(meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName == productOnStation.gameObject.name)
			{
						meFTUEController.getInstance.currentEvent.playNextStep();

			// Pav Bhaji \\ Waiting_for_Uttapam_to_be_cooked
			if(meCuisineController.instance.selectedCuisineController.cuisineId == 2  && PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked") == 0)
			{
				int count = PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked");
				if(count == 0)
				{
					Debug.Log(" Waiting_for_Uttapam_to_be_cooked triggered");
					meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FTUE_Waiting_for_Uttapam_to_be_cooked);
					PlayerPrefs.SetInt("Waiting_for_Uttapam_to_be_cooked", 1);
				}
			}
			else if(meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked") == 1 && PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked_TT") == 0)
			{
				int count = PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked_TT");
				if(count == 0)
				{
					Debug.Log(" Waiting_for_Uttapam_to_be_cooked_TT triggered");
					meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FTUE_Waiting_for_Uttapam_to_be_cooked_TT);
					PlayerPrefs.SetInt("Waiting_for_Uttapam_to_be_cooked_TT", 1);
				}
			}
			else if(meCuisineController.instance.selectedCuisineController.cuisineId == 2 && PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked_TT") == 1)
			{
				int count = PlayerPrefs.GetInt("Waiting_for_Uttapam_to_be_cooked_Tom");
				if(count == 0)
				{
					Debug.Log(" Waiting_for_Uttapam_to_be_cooked_Tom triggered");
					meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FTUE_Waiting_for_Uttapam_to_be_cooked_Tom);
					PlayerPrefs.SetInt("Waiting_for_Uttapam_to_be_cooked_Tom", 1);
				}
			}
			}

			thisAudio.PlayAudio(PlayType.POST_PROCESSING); 

	}

	void OnOverCooked()
	{
		// Acts only during play with an ingredient present. The burnt item stays draggable but
		// cannot be assembled, and ChangeToBurnt receives this station's index.
		if(meGameController.getInstance.gameState == meGameController.GameState.Playing && ingredientOnStation != null)
		{
			ingredientOnStation.canBeAssembled = false;
			ingredientOnStation.canBeDraggable = true;
			ingredientOnStation.ChangeToBurnt(stationIndex);
			thisAudio.PlayAudio(PlayType.BURNT);
			stopBurning = true;
		}
	}

	void OnProductOverCooked()
	{
		if(meGameController.getInstance.gameState == meGameController.GameState.Playing && productOnStation != null)
		{
			// Marks the product burnt and unservable and stops the colour change started when it
			// cooked.
			productOnStation.multiFoodParams.burnt = true;
			productOnStation.canBeServed = false;
			productOnStation.SetProductSprite_Burnt(stationIndex);
			thisAudio.PlayAudio(PlayType.BURNT);
			stopBurning = true;
			productOnStation.stopLerp();
		}
	}

	public void ResetObjectReference()
	{
		// Releases the queue entry only if a burn did not already release it, then clears every
		// per-item field so the next placement starts fresh.
		if (processingType == ProcessingType.CookingAndBurning && !IsAnythingBurnt && ParentStationController.ProcessingStations.Count > 0) {
			ParentStationController.ProcessingStations.RemoveAt(0);
			TaskConfiguration.getInstance.Task_CheckBusyStations(ParentStationController.stationID,(int)ParentStationController.processingTime);
		}
		IsAnythingBurnt = false;
 		// Ends a running Progress or ProductProgress loop at its next frame check.
 		stationsIsProcessing = false;
		ObjectHolder = null;
		ingredientOnStation = null;
		productOnStation = null;
		if(thisAudio != null) thisAudio.resetIsBurnt();
		rotSet = false;
	}

	public void ResetOnAssembling()
	{
 		// Ends the loop but keeps the item references and leaves the parent's queue untouched.
 		stationsIsProcessing = false;
	}

	/// <summary>
	/// Uses cookingTime outside the tutorial, including when the tutorial controller exists but has
	/// no current event. During a tutorial event it uses tutCookingTime when positive, otherwise 4
	/// seconds, the unit Progress counts down in.
	/// </summary>
	float getProcessTime()
	{
		if(meFTUEController.getInstance != null) {
			if(meFTUEController.getInstance.currentEvent == null) { return upgradeparams.cookingTime; }
			if(upgradeparams.tutCookingTime > 0)
			{
				return upgradeparams.tutCookingTime;
			}
			else
			{
				return 4;
			}
		}
		else
		{
			return upgradeparams.cookingTime;
		}
	}

	/// <summary>
	/// Does nothing when no object is held. Example: (0,0,90) is applied and sets rotSet, so a
	/// later (0,0,45) is ignored. A zero vector is not applied while rotSet is true but clears it,
	/// so the next rotation is applied.
	/// </summary>
	public void setProductRotation(Vector3 rot)
	{
		if(ObjectHolder != null)
		{
			if(!rotSet) ObjectHolder.transform.eulerAngles = rot;
			if(rot == Vector3.zero) rotSet = false;
			else rotSet = true;
		}
	}
}
