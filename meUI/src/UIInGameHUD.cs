/*
 * Runs the in-game HUD for a level. Showing the panel calls Init, which resets booster and timer
 * state, builds the three star thresholds from the level config, saves the last played level and
 * cuisine, and starts the goal-board intro. The intro shows the chosen booster icon and then calls
 * StartLevel, which enables the booster buttons and resets the automations. During play,
 * UpdateStars and DeduceUpdateStars change the three coin totals, switch the gold stars and
 * animate the coin meter. SetXPText does the same for the XP sliders, and each meter uses a single
 * stored coroutine handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class UIInGameHUD : UIBaseProperty 
{

	public InGameData HUD_TextRefs;
    /// <summary>
    /// Indexed in step with StarThresholds, so it needs at least as many entries as StarThresholds,
    /// which is three after Init.
    /// </summary>
    public List<GameObject> GoldStar_Refs;
    public List<int> StarThresholds;
    public GameObject hudRoot_for_Scaling;

	void Start()
	{
		// An aspect between 1.30 and 1.34 (about 4:3) shrinks the root to 0.8, raises it by 60 and
		// moves the fourth child of hudRoot_for_Scaling. That child must exist.
		if (Camera.main.aspect>1.30f && Camera.main.aspect < 1.34f) {
			((RectTransform)root.transform).localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			root.transform.localPosition = new Vector3 (0f, 60f, 0f);
			((RectTransform)hudRoot_for_Scaling.transform.GetChild(3)).localPosition = new Vector3 (-450f, 285f, 0f);
		}
		else{
			((RectTransform)root.transform).localScale = new Vector3 (1f, 1f, 1f);
			root.transform.localPosition = new Vector3 (0f, 0f, 0f);
		}
		// No meter coroutine is running yet, so both handles start out empty.
		lerping = null;
		Xplerping = null;
	}
	public override void Show()
	{
		base.Show();
        Init();
	}

	public override void Hide()
	{
		base.Hide();
	}
		
	[Space (10)]
	public int collectedCoins;
	public int collectedTips;
	public int collectedBonus;
	public int currentCustCount;

	public Text LevelNumber_Text;
	public Text LevelTimer_Text;
	public Text XP_Text;
	public Text CoinDeduct_Text;

	[Space (10)]
	public CommonText commonText_ref;
	/// <summary>
	/// Countdown used by fade. It starts at 100 and drops to the requested state.
	/// </summary>
	int reachingState;

	[Space (10)]
	public GameObject GoalBoard;
	
	public GameObject goalBoardBoosterIcon_HT;
	public GameObject goalBoardBoosterIcon_TA;
	public GameObject goalBoardBoosterIcon_IS;
	
	public Text GoalCoinText;
	public Image goalBoardBoosterImage;
	public meAutomation meAuto;
	/// <summary>
	/// Icon animation picked by startAfterGoalBoard. It stays null when no booster is chosen.
	/// </summary>
	animationCurve activeBooster;
    public Animator GoalboardAnim;
	[Space (10)]
	public Button InstaServe;
    public Button HypTip;
	public Button TakeAway;

	[Header("For booster InstaServe")]
	[Space (10)]
	public Image ShineImage;
	public Image roundbg;
	public Image highlight;
	public Image Hat;
	/// <summary>
	/// Resting position of CoinDeduct_Text, recorded by fade and restored by TrashTextReset. Until
	/// fade has run once it is Vector3.zero.
	/// </summary>
	Vector3 localpos;

	[Header("For PremiumItem Refill")]
	public Button buttonRefillPremiumByGems;
	public GameObject premiumGemsPanel;
	public List<GameObject> cuisine_PremiumGems_Panel;
	public Text GemsAvailable;
	public Text GemsCostPremium;
	public int payState;

	#region private setup		

    [Header("For booster InstaServe")]

	Coroutine lerping;
	Coroutine Xplerping;

    public void Init()
	{
        // Cleared here and set again by startAfterGoalBoard from the pre-level choice.
        UIRoot.root.result.EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.NONE;
		UIRoot.root.result.Levelfinished = false;
		HUD_TextRefs.CustomersCount_Text.text = string.Empty;
		HUD_TextRefs.LevelTimeMeter.maxValue = 1f;
		HUD_TextRefs.LevelTimeMeter.value = 1f;
		// For cuisine 1 only, looks for the unlock level that matches the current level. If none
		// matches, the pause button and BoosterFtue keep their earlier values. The same happens
		// when the tutorial applies but preLevelSelect is not in use.
		if (meCuisineController.instance.selectedCuisineController.cuisineId == 1) {
			for (int i=0;i<meBoostersController.instance.boosterUnlockLevel.Length;i++)
				if (LevelConfigure.getInstance.currentLevel.levelNumber == meBoostersController.instance.boosterUnlockLevel [i]) {
					// The key is 1-based. If the level matches boosterUnlockLevel[1], the key is
					// "Booster2", and 0 means that tutorial has not been marked done.
					if (meFTUEController.getInstance != null && PlayerPrefs.GetInt ("Booster" + (i + 1)) == 0) {
						if (UIRoot.root.preLevelSelect.Inuse) {
							UIRoot.root.pause.PauseButtonAnim.GetComponent<Button> ().interactable = false;
							meGameController.getInstance.BoosterFtue = true;
						}
					} else {
						UIRoot.root.pause.PauseButtonAnim.GetComponent<Button> ().interactable = true;
						meGameController.getInstance.BoosterFtue = false;
					}
					break;
				}
		} else {
			UIRoot.root.pause.PauseButtonAnim.GetComponent<Button>().interactable = true;
			meGameController.getInstance.BoosterFtue = false;
		}
		meAudioController.instance.setBG_Music(BGStates.GAMEPLAY_MUSIC);
		// The booster buttons stay locked through the goal-board intro. StartLevel unlocks them.
		InstaServe.interactable = false;
        HypTip.interactable = false;
		TakeAway.interactable = false;
		meBoostersController.instance.timesServed = 0;
        meBoostersController.instance.HipnoTipMusicNotes.SetActive(false);
        StarThresholds.Clear();
		HUD_TextRefs.CoinsFillMeter.value = 0f;
		// All three icons are reset to the start position and scale stored on the HT icon's
		// animationCurve.
		Vector3 locPos = goalBoardBoosterIcon_HT.GetComponent<animationCurve>().startPos;
		Vector3 locScale = goalBoardBoosterIcon_HT.GetComponent<animationCurve>().startScale;
		goalBoardBoosterIcon_HT.transform.localPosition = locPos;
		goalBoardBoosterIcon_HT.transform.localScale = locScale;
		goalBoardBoosterIcon_IS.transform.localPosition = locPos;
		goalBoardBoosterIcon_IS.transform.localScale = locScale;
		goalBoardBoosterIcon_TA.transform.localPosition = locPos;
		goalBoardBoosterIcon_TA.transform.localScale = locScale;
        // The order is one, two, three stars. Index 2 sets the meter maximum, so a full meter
        // means three stars; with thresholds 100/200/300 the maximum is 300.
        StarThresholds.Add(LevelConfigure.getInstance.OneStarCoinsValue);
        StarThresholds.Add(LevelConfigure.getInstance.TwoStarCoinsValue);
        StarThresholds.Add(LevelConfigure.getInstance.ThreeStarCoinsValue);
        HUD_TextRefs.CoinsFillMeter.maxValue = StarThresholds[2];//3 stars
        // Must come after the thresholds and maxValue are set, because star placement moves the
        // slider to each threshold.
        SetStarPosition();
        LevelNumber_Text.text = "Level:"+UIRoot.root.preLevelSelect.currentLevel;
		meGameController.getInstance.CurrentCusineStack.lastPlayedLevel = UIRoot.root.preLevelSelect.currentLevel;
		meGameController.playerData.lastlevelplayed = UIRoot.root.preLevelSelect.currentLevel;
		meGameController.playerData.lastCuisineplayed = meCuisineController.instance.selectedCuisineController.cuisineId;
		meGameController.getInstance.Save();
        // Zeroes the totals and hides every star whose threshold is above zero.
        Reset_Game_HUD();
		UITextSequencer.instance.hasgratificationended = false;
		GoalCoinText.text="Earn "+LevelConfigure.getInstance.OneStarCoinsValue + " coins to win";

		// cuisineId is 1-based, so cuisine 1 uses panel 0.
		premiumGemsPanel = cuisine_PremiumGems_Panel [meCuisineController.instance.selectedCuisineController.cuisineId - 1];

		meGameController.getInstance.GetAudioSources();

        // The delegate is invoked only when something is subscribed to it.
        if(meGameController.getInstance.Audioactioins!=null)
		{
			meGameController.getInstance.Audioactioins();
		}

		StartCoroutine(startAfterGoalBoard());
    }

	/// <summary>
	/// Opens the goal board and shows the booster icon. It waits 1.5 s, closes the pop-up, waits
	/// another 0.7 s, then fires "interupt" and starts the level, so play begins about 2.2 s after
	/// Init on both branches.
	/// </summary>
	IEnumerator startAfterGoalBoard()
	{
		UIRoot.root.hud.TrashTextReset();
		GoalBoard.SetActive(true);
		GoalboardAnim.SetBool("GenericPopUp",true);
        if (UIRoot.root.preLevelSelect.Inuse)
        {
			activeBooster = null;
			// The choices are 0 for none, 1 for the HT icon (HappyCustomers), 2 for TA
			// (DeliveryGuy) and 3 for IS (AssistPriya). Any other value changes nothing, so
			// EquippedBooster stays NONE from Init. Each booster sends its analytics event once,
			// guarded by its PlayerPrefs flag.
			switch (UIRoot.root.preLevelSelect.selectedBooster)
			{
				case 0:
				if (goalBoardBoosterIcon_HT != null) 
				{
						goalBoardBoosterIcon_HT.SetActive (false);
						goalBoardBoosterIcon_IS.SetActive (false);
						goalBoardBoosterIcon_TA.SetActive (false);
						UIRoot.root.result.EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.NONE;
                }
                break;
                case 1:
                if (goalBoardBoosterIcon_HT != null) 
                {
						   goalBoardBoosterIcon_HT.SetActive (true);
						   goalBoardBoosterIcon_IS.SetActive (false);
						   goalBoardBoosterIcon_TA.SetActive (false);
						   UIRoot.root.result.EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.HappyCustomers;
						   activeBooster = goalBoardBoosterIcon_HT.GetComponent<animationCurve> ();
						   int state2 = PlayerPrefs.GetInt ("is_Enter_Level_With_Booster1");
						   if (state2 == 0) {
							   meAnalyticsManager.instance.SetFTUE_Enter_Level_With_Booster1_Event ();
							   PlayerPrefs.SetInt ("is_Enter_Level_With_Booster1", 1);
						   }
                }
                break;
                case 2: 
                if (goalBoardBoosterIcon_HT != null) 
                {
						   goalBoardBoosterIcon_TA.SetActive (true);
						   goalBoardBoosterIcon_IS.SetActive (false);
						   goalBoardBoosterIcon_HT.SetActive(false);
						   UIRoot.root.result.EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.DeliveryGuy;
						   activeBooster = goalBoardBoosterIcon_TA.GetComponent<animationCurve>();
						   int state3 = PlayerPrefs.GetInt ("is_Enter_Level_With_Booster2");
						   if (state3 == 0) {
							   meAnalyticsManager.instance.SetFTUE_Enter_Level_With_Booster2_Event ();
							   PlayerPrefs.SetInt ("is_Enter_Level_With_Booster2", 1);
						   }

                }
                break;
				case 3:
				if (goalBoardBoosterIcon_HT != null) 
                {
					   UIRoot.root.hud.ShineImage.enabled=true;
					   UIRoot.root.hud.highlight.enabled=true;
					   UIRoot.root.hud.Hat.enabled=true;
					   UIRoot.root.hud.roundbg.enabled=true;
					   // This local hides the field of the same name. The assist button is placed
					   // at its parent's origin at 1.23 scale.
					   Vector3 localpos=new Vector3(0f,0f,0f);
					   Vector3 localscale=new Vector3(1.23f,1.23f,1.23f); 
					   UIRoot.root.AssistPriya_Button.transform.localPosition= localpos;
					   UIRoot.root.AssistPriya_Button.transform.localScale= localscale;
						goalBoardBoosterIcon_IS.SetActive (true);
						goalBoardBoosterIcon_HT.SetActive (false);
						goalBoardBoosterIcon_TA.SetActive (false);
						UIRoot.root.result.EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.AssistPriya;
						activeBooster = goalBoardBoosterIcon_IS.GetComponent<animationCurve>();
						int state4 = PlayerPrefs.GetInt ("is_Enter_Level_With_Booster3");
						if (state4 == 0) {
							meAnalyticsManager.instance.SetFTUE_Enter_Level_With_Booster3_Event ();
							PlayerPrefs.SetInt ("is_Enter_Level_With_Booster3", 1);
						}
					}
					break;
			}
			// Booster tutorials run only in cuisine 1. Choices 1–3 map to tutorial indices 0–2.
			if (UIRoot.root.preLevelSelect.selectedBooster > 0 && meCuisineController.instance.selectedCuisineController.cuisineId == 1) {
				StartCoroutine (startBoosterFTUE(UIRoot.root.preLevelSelect.selectedBooster-1));
			}

			// Choice 0 leaves activeBooster null, so only the booster animation is skipped for it.
			if (activeBooster != null) {
				StartCoroutine (activeBooster.StartAnim ());
			}

			yield return new WaitForSeconds (1.5f);
			GoalboardAnim.SetBool ("GenericPopUp", false);
			yield return new WaitForSeconds (0.7f);
			GoalboardAnim.SetTrigger ("interupt");
			StartLevel ();
		}
		else{
			goalBoardBoosterIcon_IS.SetActive (false);
			goalBoardBoosterIcon_HT.SetActive (false);
			goalBoardBoosterIcon_TA.SetActive (false);
			yield return new WaitForSeconds (1.5f);
			GoalboardAnim.SetBool ("GenericPopUp", false);
			yield return new WaitForSeconds (0.7f);
			GoalboardAnim.SetTrigger ("interupt");
            StartLevel();
        }
    }

	public IEnumerator startBoosterFTUE(int boosterIndex){
		// Waits 5.5 s and then checks the tutorial flag again. It uses the same
		// "Booster"+(index+1) key as Init, so index 2 reads "Booster3".
		yield return new WaitForSeconds (5.5f);
		if (meFTUEController.getInstance != null && PlayerPrefs.GetInt ("Booster" + (boosterIndex + 1)) == 0) {
			meFTUEController.getInstance.currentEvent = meFTUEController.getInstance.BoosterInGame_Events [boosterIndex];
			meFTUEController.getInstance.currentEvent.playThisEvent ();
		}
	}

    /// <summary>
    /// Unlocks the booster buttons, marks the game as in play and starts the level config. Kitchen
    /// cooker stations are reset and unlinked. AutoStart automations are also given Init again, and
    /// all other automation types are left alone.
    /// </summary>
    public void StartLevel()
    {
        InstaServe.interactable = true;
        HypTip.interactable = true;
        TakeAway.interactable = true;
        meGameController.getInstance.screenstate = meGameController.ScreenState.InGame;
		meGameController.getInstance.tempScreenState = meGameController.ScreenState.InGame;
		meGameController.getInstance.gamePlayStarted = true;
        LevelConfigure.getInstance.StartAfter();
        meAutomation[] meall = FindObjectsOfType<meAutomation>();
        foreach (meAutomation meauto in meall)
        {
            if (meauto.automationType == AutomationType.KitchenCookerStation)
            {
                meauto.ResetAutomation();
                meauto.objectReference = null;
            }
            if (meauto.automationType == AutomationType.AutoStart)
            {
                meauto.ResetAutomation();
                meauto.objectReference = null;
                meauto.Init();
            }
        }
    }

    public void UpdateCustomers(float currentCustomerCount, int TotalCustomers)
    {
		// Shows the customers left, with the fraction cut off. A total of 10 and a current count
		// of 3.6 gives (int)6.4, which is 6.
		HUD_TextRefs.CustomersCount_Text.text = string.Empty + (int)(TotalCustomers - currentCustomerCount);
    }

    public void UpdateStars(int CollectedCoins, int CollectedTips, int CollectedBonus)
    {
        // Amounts are added only when CollectedCoins is above zero, so tips or bonus that arrive
        // with zero coins are dropped. The Abs calls keep additions from going negative.
        if (CollectedCoins > 0)
        {
            collectedCoins += Mathf.Abs(CollectedCoins);
            collectedTips += Mathf.Abs(CollectedTips);
            collectedBonus += Mathf.Abs(CollectedBonus);
        }

		HUD_TextRefs.CoinsCount_Text.text = string.Empty + (collectedCoins + collectedTips + collectedBonus);

        // Every star reached plays the sound again on each call, not only when it is first
        // reached. With thresholds 100/200/300 and a total of 250, two stars light up and the
        // sound plays twice.
        for (int i = 0; i < StarThresholds.Count; i++)
        {
            if ((collectedCoins + collectedTips + collectedBonus) >= StarThresholds[i])
            {
                GoldStar_Refs[i].SetActive(true);
				if (meGameController.playerData.audioSettings.Sfx) {
					meAudioController.instance.aData.mainSource.PlayOneShot (meAudioController.instance.aData.InGameStarAchieve);
				}
            }
            else
            {
                GoldStar_Refs[i].SetActive(false);
            }
        }
		if (lerping != null) {
			StopCoroutine (lerping);
			lerping = null;
		}
        lerping = StartCoroutine(LerpCoinFillMeter(collectedCoins + collectedTips + collectedBonus));
    }
	IEnumerator LerpCoinFillMeter(float currentValue)
	{
		float temp=0;
		// The Lerp factor is 0.5 × elapsed time, so it speeds up as time passes. After about 2 s
		// it reaches 1, and Mathf.Lerp then returns the target itself.
		while (HUD_TextRefs.CoinsFillMeter.value != currentValue) {
			temp += Time.deltaTime;
			HUD_TextRefs.CoinsFillMeter.value = Mathf.Lerp (HUD_TextRefs.CoinsFillMeter.value, currentValue, 0.5f * temp);
			yield return new WaitForSeconds(0.00001f);
		}
		// Clears the handle once finished, so later callers see no running animation.
		if (lerping != null) {
			StopCoroutine (lerping);
			lerping = null;
		}
	}
	IEnumerator LerpXpFillMeter(float currentValue)
	{
		float temp=0;
		// Only the common slider is tested. The in-game slider is moved with the same factor
		// alongside it.
		while (commonText_ref.commonXP_Slider.value != currentValue) {
			temp += Time.deltaTime;
			commonText_ref.commonXP_Slider.value = Mathf.Lerp (commonText_ref.commonXP_Slider.value, currentValue, 0.5f * temp);
			commonText_ref.inGameXP_Slider.value = Mathf.Lerp (commonText_ref.inGameXP_Slider.value, currentValue, 0.5f * temp);
			yield return new WaitForSeconds(0.00001f);
		}
		if (Xplerping != null) {
			StopCoroutine (Xplerping);
			Xplerping = null;
		}
	}

    /// <summary>
    /// Expects negative amounts, which are added. A total larger than the amount's size is reduced;
    /// otherwise it drops to 0, so totals never go negative. Coins 50 with -20 gives 30, and 50
    /// with -80 or -50 gives 0. No star sound plays here.
    /// </summary>
    public void DeduceUpdateStars(int CollectedCoins, int CollectedTips, int CollectedBonus)
    {
        if (collectedBonus > Mathf.Abs(CollectedBonus))
        {
            collectedBonus += CollectedBonus;
        }
        else
        {
            collectedBonus = 0;
        }
		
        if (collectedCoins > Mathf.Abs(CollectedCoins))
        {
            collectedCoins += CollectedCoins;
        }
        else
        {
            collectedCoins = 0;
        }

        if (collectedTips > Mathf.Abs(CollectedTips))
        {
            collectedTips += CollectedTips;
        }
        else
        {
            collectedTips = 0;
        }

        HUD_TextRefs.CoinsCount_Text.text = string.Empty + (collectedCoins + collectedTips + collectedBonus);
        
        // Stars are recomputed, so a deduction can switch reached stars back off.
        for (int i = 0; i < StarThresholds.Count; i++)
        {
            if ((collectedCoins + collectedTips + collectedBonus) >= StarThresholds[i])
            {
                GoldStar_Refs[i].SetActive(true);
            }
            else
            {
                GoldStar_Refs[i].SetActive(false);
            }
        }
		if (lerping != null) {
			StopCoroutine (lerping);
			lerping = null;
		}
		lerping = StartCoroutine(LerpCoinFillMeter(collectedCoins + collectedTips + collectedBonus));
    }

    public void UpdateXP(int currentXP, int TotalXP, int XPLevel)
    {
		HUD_TextRefs.XPLevel_Text.text = string.Empty+ XPLevel;
		HUD_TextRefs.XPValueCount_Text.text = string.Empty+currentXP+"/"+TotalXP;
    }

    void SetStarPosition()
    {
        // Puts the slider at each threshold, reads the handle's world x, and places that star's
        // parent 0.25 units to its right, keeping y and z. The meter is then reset to empty.
        for(int i = 0; i < StarThresholds.Count; i++)
        {
			HUD_TextRefs.CoinsFillMeter.value = StarThresholds[i];
            GoldStar_Refs[i].transform.parent.position = new Vector3(HUD_TextRefs.CoinsFillMeter.handleRect.position.x + 0.25f, GoldStar_Refs[i].transform.parent.position.y, GoldStar_Refs[i].transform.parent.position.z);
        }
        HUD_TextRefs.CoinsFillMeter.value = 0;
    }

    public void Reset_Game_HUD()
    {
		if (lerping != null) {
			StopCoroutine (lerping);
			lerping = null;
		}
        collectedCoins = 0;
        collectedTips = 0;
        collectedBonus = 0;
        UpdateStars(0, 0, 0);
		HUD_TextRefs.CoinsFillMeter.value = 0;
    }

	/// <summary>
	/// Both text sets are always written. The sliders and their animation are changed only when
	/// commonXP_Slider exists, and inGameXP_Slider is then used as well.
	/// </summary>
	public void SetXPText(int xpValue, int maxXP, int xpLevel)
	{
		commonText_ref.xpLevel_Text.text = string.Empty + xpLevel;
		commonText_ref.xp_Text.text = string.Empty + xpValue + "/" + maxXP;
		HUD_TextRefs.XPLevel_Text.text = string.Empty+ xpLevel;
		HUD_TextRefs.XPValueCount_Text.text = string.Empty+xpValue+"/"+maxXP;
		if (commonText_ref.commonXP_Slider != null) {
			commonText_ref.commonXP_Slider.maxValue = maxXP;
			commonText_ref.inGameXP_Slider.maxValue = maxXP;
			if (Xplerping != null) {
				StopCoroutine (Xplerping);
				Xplerping = null;
			}
			Xplerping = StartCoroutine (LerpXpFillMeter (xpValue));
		}
	}

	/// <summary>
	/// Shows the deduction text and moves it up once per step while reachingState counts down from
	/// 100 to fadedState. Each step adds reachingState/1000, so the rise slows down. For 90, the
	/// steps 99 through 90 add 0.945 in total, then the text is hidden and put back. A fadedState
	/// of 100 or more skips the loop and leaves the text visible.
	/// </summary>
	public IEnumerator fade(int fadedState)//% val
	{
		reachingState = 100;
		CoinDeduct_Text.gameObject.SetActive(true);
		localpos = CoinDeduct_Text.GetComponent<RectTransform> ().localPosition;
		Vector3 changepos=CoinDeduct_Text.GetComponent<RectTransform>().localPosition;
		while (reachingState > fadedState)
		{		
			reachingState--;
			changepos=new Vector3 (changepos.x,changepos.y+(reachingState/1000f),changepos.z);
			CoinDeduct_Text.GetComponent<RectTransform>().localPosition = changepos;
			yield return new WaitForSeconds(0.0001f);
			if(reachingState == fadedState)
			{
				TrashTextReset();
			}
		}
	}
	public void TrashTextReset()
	{
		CoinDeduct_Text.gameObject.SetActive(false);
		CoinDeduct_Text.GetComponent<RectTransform> ().localPosition=localpos;
	}
	public void refillPremiumOnGems(int gemCostForPremium)
	{
		// Works only when no tutorial event is running and the game is in the Playing state.
		if (meFTUEController.getInstance == null || (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent == null)) {
			if (meGameController.getInstance.gameState == meGameController.GameState.Playing) {
				// The passed cost is always replaced. The remote value is used when it is
				// positive; otherwise the cost is 2.
				if (meFireRemote.meFireremote.premiumItemGemCost > 0)
					gemCostForPremium = meFireRemote.meFireremote.premiumItemGemCost;
				else
					gemCostForPremium = 2;
				// With enough gems, the cost is moved from the balance to the spent total, the
				// displays are refreshed and the premium item is refilled. Otherwise the no-gems
				// pop-up opens and the time state is set to 0.
				if (meGameController.playerData.playerCurrencyStack._gems >= gemCostForPremium) {
					meGameController.playerData.playerCurrencyStack._gems -= gemCostForPremium;
					meGameController.playerData.playerCurrencyStack._gemsSpent += gemCostForPremium;
					UIRoot.root.UpdateCoinsNGems ();
					mePremiumContainer.instance.FillPremiumSuccessfully (gemCostForPremium);
				} else {
					UIRoot.root.OpenNoGems_PopUp ();
					meGameController.getInstance.setTimeState (0);
                        
				}
			}
		}
	}
	#endregion 

}
