/*
 * Runs the in-level boosters. The value in Booster.EquippedBooster gates each action.
 * Start_AssistPriya_Movement and ServeADeliveryGuy run only while the game is Playing and their
 * own booster is equipped. Start_HappyCustomers and Start_ExtraTips set the equipped booster
 * themselves and start a per-frame countdown coroutine, which sets it back to NONE when time runs
 * out. Each activation also records a one-time analytics flag and a first-use flag in PlayerPrefs,
 * and may advance the current FTUE step. The static instance is assigned in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class meBoostersController : MonoBehaviour {

	[Header("Assist Priya Properties")]
	public int AssistPriyaCount;
	/// <summary>
	/// Working copy of AssistPriyaCount, refreshed in Start and by ResetAssist_Priya.
	/// </summary>
	int tempAssistPriya;
	public GameObject FastPriya_obj;
	public GameObject HipnoTipMusicNotes;

	[Header("DeliveryGuy Properties")]
	public List <meCustomer> DeliveryGuysInScene;


	[Header("Happy Customers Properties")]
	public float HappyCustomers_Time;
	/// <summary>
	/// Seconds left in the current Happy Customers run; enableHappyCustomer counts it down to zero.
	/// </summary>
	private float tempHC_Time;
	public GameObject ViolinPlayer_Obj;


	[Header("Extra Tip Booster Properties")]
	public int extraTip;
	public float ExtraTips_Time;
	/// <summary>
	/// Seconds left in the current Extra Tips run; enableExtraTips counts it down to zero.
	/// </summary>
	private float tempET_Time;

	

	[Header("Selected Booster")]
	[Space(5)]
	public BoosterData Booster;
	public int[] boosterUnlockLevel;
	/// <summary>
	/// Delivery guys served since the last reset. DeactiveTakeAway hides the take-away button when
	/// this reaches 3.
	/// </summary>
	public int timesServed;
	public static meBoostersController instance;
	public bool served;
	/// <summary>
	/// Handle of the running enableHappyCustomer coroutine, kept so the coroutine can stop itself
	/// through it.
	/// </summary>
	public Coroutine HipnotipRef;
	void Start ()
	{
		instance = this;
		tempAssistPriya = AssistPriyaCount;
		tempHC_Time = HappyCustomers_Time;
	

	}
	
	void Update ()
	{
		
	}

	public void Start_AssistPriya_Movement(GameObject obj)
	{
		if(meGameController.getInstance.gameState == meGameController.GameState.Playing && Booster.EquippedBooster == BoosterData.BoosterSelected.AssistPriya)
		{
			StartCoroutine(obj.GetComponent<animationCurve>().instaBegin());

			// The HUD shine, highlight, hat and round background stay hidden while the assist
			// runs. FastPriya_obj's meFastPriya clears AssistPriyaON again after its last round.
			UIRoot.root.hud.ShineImage.enabled = false;
			UIRoot.root.hud.highlight.enabled = false;
			UIRoot.root.hud.Hat.enabled = false;
			UIRoot.root.hud.roundbg.enabled = false;

			LevelConfigure.getInstance.AssistPriyaON = true;

			FastPriya_obj.SetActive(true);

			// The analytics event is sent only while the flag is still 0. The flag is then set, so
			// later activations skip the event.
			int isFT5 = PlayerPrefs.GetInt("is_Activate_Booster3_For_1st_Time");

			if(isFT5 == 0)
			{
				meAnalyticsManager.instance.SetFTUE_Activate_Booster3_For_1st_Time_Event();
				PlayerPrefs.SetInt("is_Activate_Booster3_For_1st_Time",1);
			}

			// FTUE steps advance only for cuisine ids up to 1.
			if(meFTUEController.getInstance != null && meCuisineController.instance.selectedCuisineController.cuisineId <=1)
			{
                if (meFTUEController.getInstance.currentEvent != null)
                    meFTUEController.getInstance.currentEvent.playNextStep();
			}
			
			// The first use of this booster re-enables the pause button and clears BoosterFtue.
			// After that the "Booster3" key stays 1 and this block is skipped.
			if(PlayerPrefs.GetInt("Booster3") == 0)
			{
				UIRoot.root.pause.PauseButtonAnim.GetComponent<UnityEngine.UI.Button>().interactable  = true;
				meGameController.getInstance.BoosterFtue = false;
				PlayerPrefs.SetInt("Booster3" , 1);
			}


			if (meGameController.playerData.audioSettings.Sfx)
				meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.InGameBoosterAssistPriya);



		}
	}

	public void ServeADeliveryGuy(GameObject obj)
	{
		// Only the first guy in the list is served, and only once he has reached his seat.
		// custReached is cleared at once, so a second tap cannot serve him again.
		if(meGameController.getInstance.gameState == meGameController.GameState.Playing && Booster.EquippedBooster == BoosterData.BoosterSelected.DeliveryGuy && DeliveryGuysInScene.Count > 0 && DeliveryGuysInScene[0].custReached)
		{
			StartCoroutine(obj.GetComponent<animationCurve>().TakeAwayBegin());
			DeliveryGuysInScene[0].custReached = false;
			// The take-away animation's end point is chosen from the seat's world x. The range
			// (-4, -1.5] gives -1360, (-1, 1] gives -1000, (1, 3] gives -625 and (3, 6] gives
			// -280, all at y -335. For example, a seat at x 2 ends at (-625, -335). Any other x
			// leaves servingendTB as it was.
			if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x > -4f)
			{
				if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x <= -1.5f)
				{
					obj.GetComponent<animationCurve>().servingendTB = new Vector3(-1360f, -335f, 0f);

				}

			}
			if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x > -1f)
			{
				if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x <= 1f)
				{
					obj.GetComponent<animationCurve>().servingendTB = new Vector3(-1000f, -335f, 0f);

				}

			}
			if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x > 1f)
			{
				if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x <= 3f)
				{
					obj.GetComponent<animationCurve>().servingendTB = new Vector3(-625, -335f, 0f);

				}
				
			}
			if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x > 3f)
			{
				if(DeliveryGuysInScene[0].getSeatRef().tRef.position.x <= 6f)
				{
					obj.GetComponent<animationCurve>().servingendTB = new Vector3(-280, -335f, 0f);

				}
				
			}
			

			StartCoroutine(DeliveryGuysInScene[0].DeliveryGuy_MoveOut());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			UIRoot.root.hud.TakeAway.interactable = false;
			// Incremented here and checked by DeactiveTakeAway.
			timesServed++;

			int isFT3 = PlayerPrefs.GetInt("is_Activate_Booster2_For_1st_Time");

			if(isFT3 == 0)
			{
				meAnalyticsManager.instance.SetFTUE_Activate_Booster2_For_1st_Time_Event();
				PlayerPrefs.SetInt("is_Activate_Booster2_For_1st_Time",1);
			}

			if(meFTUEController.getInstance != null && meCuisineController.instance.selectedCuisineController.cuisineId <=1)
			{
                if (meFTUEController.getInstance.currentEvent != null)
                    meFTUEController.getInstance.currentEvent.playNextStep();
			}
			
			if(PlayerPrefs.GetInt("Booster2") == 0)
			{
				UIRoot.root.pause.PauseButtonAnim.GetComponent<UnityEngine.UI.Button>().interactable  = true;
				meGameController.getInstance.BoosterFtue = false;
				PlayerPrefs.SetInt("Booster2" , 1);
			}

			if (meGameController.playerData.audioSettings.Sfx)
				meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.InGameBoosterTakeAway);



		}
	}

	/// <summary>
	/// Marks the front delivery guy as served and removes him from the list, so the next
	/// ServeADeliveryGuy works on the next guy. The list must not be empty.
	/// </summary>
	public void Serve(){
		DeliveryGuysInScene[0].isDeliveryGuyServed = true;
		served = true;
		DeliveryGuysInScene.RemoveAt(0);
	}
	public void DeactiveTakeAway()
	{
		// Only an exact count of 3 hides the button and restarts the count from 0.
		if(timesServed == 3)
		{
		
			UIRoot.root.DeliveryGuy_Button.SetActive(false);
			timesServed = 0;
		}
	}

	public void Start_HappyCustomers()
	{
		if(meGameController.getInstance.gameState == meGameController.GameState.Playing)
		{
			if(PlayerPrefs.GetInt("Booster1") == 0)
			{
				UIRoot.root.pause.PauseButtonAnim.GetComponent<UnityEngine.UI.Button>().interactable  = true;
				meGameController.getInstance.BoosterFtue = false;
				PlayerPrefs.SetInt("Booster1" , 1);
			}


			// Equipping the booster here makes Happy Customers read as active until the countdown
			// sets it back to NONE.
			Booster.EquippedBooster = BoosterData.BoosterSelected.HappyCustomers;
			UIRoot.root.HappyCustomers_Button.SetActive(false);
			// The timer is reset before the coroutine starts, so every run gets the full
			// HappyCustomers_Time.
			tempHC_Time = HappyCustomers_Time;

			if (meFTUEController.getInstance != null)
                if(meFTUEController.getInstance.currentEvent != null)
				meFTUEController.getInstance.currentEvent.playNextStep();

			int isFT2 = PlayerPrefs.GetInt("is_Activate_Booster1_For_1st_Time");

			if(isFT2 == 0)
			{
				meAnalyticsManager.instance.SetFTUE_Activate_Booster1_For_1st_Time_Event();
				PlayerPrefs.SetInt("is_Activate_Booster1_For_1st_Time",1);
			}

			HipnotipRef = StartCoroutine(enableHappyCustomer());

			// Every customer in the scene at this moment switches to the looping hipnoTip
			// animation. enableHappyCustomer switches them back when time runs out.
			for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
            {
                meCustomerController.instance.customerInScene[i].customerSkeleton.state.SetAnimation(0, meCustomerController.instance.customerInScene[i].hipnoTipAnimation, true);

            }
			
			HipnoTipMusicNotes.SetActive(true);
            meAudioController.instance.setBG_Music(BGStates.HipnoTip);
		}


	}

	public IEnumerator enableHappyCustomer()
	{
		// Subtracts the frame time once per frame, so the wait follows scaled game time.
		while(tempHC_Time > 0)
		{
			tempHC_Time -= Time.deltaTime;
			yield return null;
		}

        // Customers get their initialHappyAnimation once, not looping. Then the booster is cleared
        // and the music and notes return to normal.
        for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
        {
            meCustomerController.instance.customerInScene[i].customerSkeleton.state.SetAnimation(0, meCustomerController.instance.customerInScene[i].initialHappyAnimation, false);

        }
       
        
        Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;

        meAudioController.instance.setBG_Music(BGStates.GAMEPLAY_MUSIC);

		HipnoTipMusicNotes.SetActive(false);

		if(HipnotipRef!=null){
			StopCoroutine(HipnotipRef);
		}
		else{
			StopCoroutine(enableHappyCustomer());
		}

    }

	public void Start_ExtraTips()
	{

		if(PlayerPrefs.GetInt("Booster1") == 0)
		{
			UIRoot.root.pause.PauseButtonAnim.GetComponent<UnityEngine.UI.Button>().interactable  = true;
			meGameController.getInstance.BoosterFtue = false;
			PlayerPrefs.SetInt("Booster1" , 1);
		}


		// Extra Tips hides its own button and does not check the game state. enableExtraTips shows
		// the button again when the time is up.
		Booster.EquippedBooster = BoosterData.BoosterSelected.ExtraTips;
		UIRoot.root.ExtraTips_Button.SetActive(false);
		tempET_Time = ExtraTips_Time;
        
        // Like the other boosters, this checks the FTUE controller for null here.
        if (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent != null)
        meFTUEController.getInstance.currentEvent.playNextStep();
		
		StartCoroutine(enableExtraTips());
        
    
	}

	IEnumerator enableExtraTips()
	{
		while(tempET_Time > 0)
		{
			tempET_Time -= Time.deltaTime;
			yield return null;
		}
		// Unlike Happy Customers, this booster's button comes back, so it can be used again.
		UIRoot.root.ExtraTips_Button.SetActive(true);
		Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;
    }

	public void ResetAssist_Priya()
	{
		// Sets both the count and its working copy to 3.
		AssistPriyaCount = 3;
		tempAssistPriya = AssistPriyaCount;
	}
}
