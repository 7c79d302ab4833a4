/*
 * Drives the world pop-up for one cuisine. GetCuisineStates fills the panel from saved player data
 * and uses the attached meTimer to decide whether the daily reward shows a claim button or a
 * countdown bar. The timer is keyed by item ID 101 and an instance ID built from the one-based
 * cuisine index, and ClaimReward sets the same keys again before restarting it. Each frame, Update
 * redraws the countdown while the timer check holds. StarRewardTimer and SetToClaim switch between
 * the claim and countdown views, and ClaimReward pays the dailyrewardAmount that Addtotalstars
 * computes, so GetCuisineStates must run before a claim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIWorldPopUp : MonoBehaviour
{
	public Text CuisineName;

	/// <summary>
	/// Shows earned stars out of a fixed 120, written by Addtotalstars.
	/// </summary>
	public Text TotalStars_count;

	public Text reward_amount;

	[Space(5f)]
	public GameObject progressbar;

	public GameObject kitchen_states;

	public GameObject decore_states;

	public GameObject kitchen_button;

	public GameObject decore_button;

	public GameObject Information;

	[Space(5f)]
	public GameObject claimbutton;

	[HideInInspector]
	public Animator claimButtonAnim;

	public Image button_shadow_decore;

	public Image button_shadow_kitchen;

	public RectTransform update_decore;

	[Space(5f)]
	public Color aqua;

	[Space(5f)]
	public Color brown;

	/// <summary>
	/// Whole-number average of the four decor percentages after each is capped at 100; for example
	/// 40, 60, 80 and 100 give 280 / 4 = 70.
	/// </summary>
	public int Decore_UpgradePercent;

	public Slider Fill_ExtraClients;

	public Slider Fill_Customer_waitingTime;

	public Slider Fill_TipAmountInc;

	public Slider Fill_TipTimeInc;

	public Text ExtraClients_text;

	public Text Customer_waitingTime_text;

	public Text TipAmountInc_text;

	public Text TipTimeInc_text;

	public Text DecoreUp_FillText;

	public Slider WholeDecoreBar;

	[Space(10f)]
	public int kitchen_UpgradePercent;

	public Slider Fill_DishPriceInc;

	public Slider Fill_CookingTime;

	public Text DishPriceInc_text;

	public Text CookingTime_text;

	/// <summary>
	/// Copied from the market stats without capping, unlike the decor values.
	/// </summary>
	public int CookingTime;

	public int DishPriceInc;

	public Image fill_circle_kitchen;

	public Text kitchenUp_FillText;

	public Slider WholeKitchenBar;

	[Space(10f)]
	public Slider ClaimTimerBar;

	private int NextRewardtime;

	/// <summary>
	/// Set by Addtotalstars and added to the coin totals by CollectCoin; it holds its int default
	/// of zero until Addtotalstars first runs.
	/// </summary>
	private int dailyrewardAmount;

	private int extraCustomerpercent;

	private int tipTimneInc_Percent;

	private int tipAmtInc_Percent;

	private int customerWaitTime_Percent;

	[Space(10f)]
	private meTimer timerRef;

	/// <summary>
	/// Full length of the reward countdown in seconds; it is handed to the timer and is also the
	/// denominator of the countdown bar.
	/// </summary>
	public int TotalSec;

	public Text ClaimtimerText;

	/// <summary>
	/// The timer's totalSecondsTemp as a percentage of TotalSec; for example 1800 of 3600 gives 50,
	/// and the bar gets 0.5.
	/// </summary>
	public float cliamTimePercent;

	public Animator PopupAnimation;

	public Animator MarketButtonAnim;

	public Animator DecoreButtonAnim;

	public Text textStatScreenName;

	public Text textStatScreenEnter;

	public Image DecorNotificatiom;

	public Image MarketNotification;

	public Text TaskPercentageText;

	public int taskPercentage;

	/// <summary>
	/// One-based, so other methods subtract one to index cuisineStack.
	/// </summary>
	public int CurrentcuisineIndex;

	/// <summary>
	/// Set when the daily-claim tutorial event is started, and cleared when the pop-up opens and
	/// when a claim succeeds.
	/// </summary>
	public bool isclaimFtue;

	private void Start()
	{
		if (claimButtonAnim == null)
		{
			claimButtonAnim = claimbutton.GetComponent<Animator>();
		}
	}

	public void GetCuisineStates(int cuisineIndex)
	{
		isclaimFtue = false;
		// Stored one-based, so cuisine 0 gets timer instance ID "101".
		CurrentcuisineIndex = cuisineIndex + 1;
		// Aspect ratios strictly between 1.3 and 1.34, such as 4:3 at about 1.333, shrink the
		// pop-up to 90 percent; every other aspect resets it to full size.
		if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f)
		{
			base.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			base.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		PopupAnimation.SetBool("PopIn", value: true);
		// The duration and keys are assigned first so every timer call below works on this
		// cuisine's values.
		timerRef = GetComponent<meTimer>();
		timerRef.BuildingGen_Time = TotalSec;
		timerRef.itemID = 101;
		timerRef.instanceID = "10" + CurrentcuisineIndex;
		// A true saved state means a countdown was started on an earlier visit. On a false state,
		// the else branch starts the countdown and stores true.
		if (meGameController.playerData.cuisineStack[CurrentcuisineIndex - 1].claimbutton.ClaimButton_state)
		{
			// When the check reports true the countdown view is shown and CheckTime_Difference
			// runs; when it reports false the claim button is shown.
			if (timerRef.checkforTimer_Start())
			{
				StarRewardTimer(state: true);
				// Cleared before the check, so a timer that ran out while the game was closed keeps
				// the claim state SetToClaim gives it.
				meGameController.playerData.cuisineStack[cuisineIndex].claimbutton.ClaimButton_state = false;
				timerRef.CheckTime_Difference();
			}
			else
			{
				StarRewardTimer(state: false);
			}
		}
		else
		{
			claimbutton.SetActive(value: false);
			progressbar.SetActive(value: true);
			timerRef.StartTimer();
			timerRef.TimerFinsihed = false;
			meGameController.playerData.cuisineStack[cuisineIndex].claimbutton.ClaimButton_state = true;
		}
		// Recomputes the reward from the current cuisine stack, ready for CollectCoin.
		Addtotalstars();
		customerWaitTime_Percent = meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.custWaitTimePercent;
		tipAmtInc_Percent = meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.TipAmountPercent;
		tipTimneInc_Percent = meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.TipTimePercent;
		extraCustomerpercent = meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.ExtraCustPercent;
		TaskPercentageText.text = meGameController.playerData.taskCompletedPercent[cuisineIndex] + "%";
		// Each decor percentage is capped at 100 so its bar, its label and the average below all
		// top out at full.
		if (customerWaitTime_Percent > 100)
		{
			customerWaitTime_Percent = 100;
		}
		if (tipAmtInc_Percent > 100)
		{
			tipAmtInc_Percent = 100;
		}
		if (tipTimneInc_Percent > 100)
		{
			tipTimneInc_Percent = 100;
		}
		if (extraCustomerpercent > 100)
		{
			extraCustomerpercent = 100;
		}
		Fill_ExtraClients.value = (float)extraCustomerpercent / 100f;
		Fill_Customer_waitingTime.value = (float)customerWaitTime_Percent / 100f;
		Fill_TipAmountInc.value = (float)tipAmtInc_Percent / 100f;
		Fill_TipTimeInc.value = (float)tipTimneInc_Percent / 100f;
		ExtraClients_text.text = extraCustomerpercent + "%";
		Customer_waitingTime_text.text = customerWaitTime_Percent + "%";
		TipAmountInc_text.text = tipAmtInc_Percent + "%";
		TipTimeInc_text.text = tipTimneInc_Percent + "%";
		// Integer division drops any remainder: 99, 100, 100 and 100 give 399 / 4 = 99.
		Decore_UpgradePercent = (extraCustomerpercent + customerWaitTime_Percent + tipTimneInc_Percent + tipAmtInc_Percent) / 4;
		DecoreUp_FillText.text = Decore_UpgradePercent + "%";
		WholeDecoreBar.value = (float)Decore_UpgradePercent / 100f;
		// Because these values are not capped, a stored 150 fills the slider (Unity clamps it to
		// the maximum) but the label reads "150%".
		CookingTime = meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.cookingTimePercent;
		DishPriceInc = meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.dishPricePercent;
		Fill_CookingTime.value = (float)CookingTime / 100f;
		Fill_DishPriceInc.value = (float)DishPriceInc / 100f;
		CookingTime_text.text = CookingTime + "%";
		DishPriceInc_text.text = DishPriceInc + "%";
		// The whole-kitchen figure is read straight from saved data rather than averaged like the
		// decor one.
		kitchenUp_FillText.text = meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.wholekitchenUpgrade + "%";
		WholeKitchenBar.value = (float)meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.wholekitchenUpgrade / 100f;
		// Badges are refreshed last, after the stats panels are filled.
		GetDecoreTimerStatus(cuisineIndex);
		MarketNotificationsState(meGameController.playerData.newUnlockNotificationMarket);
	}

	/// <summary>
	/// Turns the decor badge on if any decor item of the cuisine has a running timer whose
	/// notification flag is set. The single meTimer on decor_states is re-keyed for each item in
	/// turn. The loop stops at the first item that raises the flag, which leaves the badge on.
	/// Items whose timer check is false leave the badge unchanged, and with no items the badge
	/// stays off from the reset at the top.
	/// </summary>
	public void GetDecoreTimerStatus(int cuisineIndex)
	{
		DecorNotificatiom.gameObject.SetActive(value: false);
		DecorNotificatiom.transform.parent.GetComponent<Animator>().SetBool("Start", value: false);
		for (int i = 0; i < meCuisineController.instance.AllCuisineDecoreData[cuisineIndex].decoreData.Count; i++)
		{
			meTimer component = decore_states.GetComponent<meTimer>();
			component.itemID = meCuisineController.instance.AllCuisineDecoreData[cuisineIndex].decoreData[i].ID;
			component.instanceID = meCuisineController.instance.AllCuisineDecoreData[cuisineIndex].decoreData[i].insID.ToString();
			if (component.checkforTimer_Start())
			{
				component.CheckTime_DifferenceForNotification();
				if (component.activateNotification)
				{
					DecorNotificatiom.gameObject.SetActive(value: true);
					DecorNotificatiom.transform.parent.GetComponent<Animator>().SetBool("Start", value: true);
					break;
				}
				DecorNotificatiom.gameObject.SetActive(value: false);
				DecorNotificatiom.transform.parent.GetComponent<Animator>().SetBool("Start", value: false);
			}
		}
	}

	/// <summary>
	/// Sets the market badge and its parent Animator's Start flag together, and does nothing when
	/// no badge is assigned.
	/// </summary>
	public void MarketNotificationsState(bool state)
	{
		if (MarketNotification != null)
		{
			MarketNotification.gameObject.SetActive(state);
			MarketNotification.transform.parent.GetComponent<Animator>().SetBool("Start", state);
		}
	}

	/// <summary>
	/// Reward = baseEarning + starValueMultiplier × stars; for example a base of 100, a multiplier
	/// of 5 and 20 stars give 200. It reads CurrentCusineStack, not the index passed to
	/// GetCuisineStates.
	/// </summary>
	public void Addtotalstars()
	{
		TotalStars_count.text = meGameController.instance.CurrentCusineStack.total_stars_Earned.totalStar_count + "/" + 120;
		dailyrewardAmount = meGameController.getInstance.xpValues.statsData.baseEarning + meGameController.getInstance.xpValues.statsData.starValueMultiplier * meGameController.instance.CurrentCusineStack.total_stars_Earned.totalStar_count;
		reward_amount.text = dailyrewardAmount.ToString();
	}

	public void ClaimRewardAnim()
	{
		claimButtonAnim.SetBool("StartClaim", value: true);
	}

	/// <summary>
	/// While the tutorial is unfinished and its start flag is 0, the info panel opens only for the
	/// button the tutorial expects. The second test applies the same gate while the daily-reward
	/// tutorial flag is 0. Once that flag is set, or the tutorial is done or absent, the panel
	/// opens directly.
	/// </summary>
	public void showInfo()
	{
		if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("FtueStart") == 0)
		{
			if (meFTUEController.getInstance.checkForButtonClick(base.gameObject.name))
			{
				UIRoot.root.UIInfo.manualShow();
			}
		}
		if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("DailyRewardFTUE") == 0)
		{
			if (meFTUEController.getInstance.checkForButtonClick(base.gameObject.name))
			{
				UIRoot.root.UIInfo.manualShow();
			}
		}
		else
		{
			UIRoot.root.UIInfo.manualShow();
		}
	}

	/// <summary>
	/// Does nothing until FtueStart is 1. After that it pays the reward, restores the timer
	/// duration and keys used in GetCuisineStates, restarts the countdown and saves, then marks the
	/// daily-reward tutorial step done.
	/// </summary>
	public void ClaimReward()
	{
		if (PlayerPrefs.GetInt("FtueStart") == 1)
		{
			CollectCoin();
			claimbutton.SetActive(value: false);
			progressbar.SetActive(value: true);
			timerRef.BuildingGen_Time = TotalSec;
			timerRef.itemID = 101;
			timerRef.instanceID = "10" + CurrentcuisineIndex;
			timerRef.StartTimer();
			timerRef.TimerFinsihed = false;
			isclaimFtue = false;
			meGameController.getInstance.Save();
			if (PlayerPrefs.GetInt("DailyRewardFTUE") == 0)
			{
				PlayerPrefs.SetInt("DailyRewardFTUE", 1);
			}
			// The analytics event is sent once, tracked by a PlayerPrefs flag.
			int claimEventSent = PlayerPrefs.GetInt("is_FT_Cuisine_Claim");
			if (claimEventSent == 0)
			{
				meAnalyticsManager.instance.SetFTUE_FT_Cuisine_Claim_Event();
				PlayerPrefs.SetInt("is_FT_Cuisine_Claim", 1);
			}
		}
	}

	/// <summary>
	/// Spawns the coin effect and the star effect at the claim button's x and y with this pop-up's
	/// depth, and sends each toward the shared coin counter. It then adds dailyrewardAmount to both
	/// the current and the lifetime coin totals.
	/// </summary>
	public void CollectCoin()
	{
		GameObject gameObject = welmeVanController.PlayEffects("ME2_FX_Coin", new Vector3(claimbutton.transform.position.x, claimbutton.transform.position.y, base.transform.position.z));
		// Kept inactive while its target and speed are set, then reactivated before Init.
		gameObject.SetActive(value: false);
		meStarCollection component = gameObject.GetComponent<meStarCollection>();
		component._target = meUIReferences.instance.commomCoin_Anim.gameObject;
		component.speed = 1f;
		component.StartVFXMove = true;
		gameObject.SetActive(value: true);
		component.Init();
		GameObject gameObject2 = welmeVanController.PlayEffects("Star_Collection_VFX", new Vector3(claimbutton.transform.position.x, claimbutton.transform.position.y, base.transform.position.z));
		gameObject2.SetActive(value: false);
		meStarCollection component2 = gameObject2.GetComponent<meStarCollection>();
		component2._target = meUIReferences.instance.commomCoin_Anim.gameObject;
		component2.speed = 1f;
		component2.StartVFXMove = true;
		gameObject2.SetActive(value: true);
		component2.Init();
		meUIReferences.instance.collecting = true;
		meGameController.playerData.playerCurrencyStack._coins += dailyrewardAmount;
		meGameController.playerData.playerCurrencyStack._coinsTotalEarned += dailyrewardAmount;
		int cuisineID = meGameController.getInstance.CurrentCusineStack.cuisineID;
		int arg = meGameController.getInstance.currentXpIndex + 1;
		// Captured for the analytics event; the level passed is currentXpIndex plus one.
		int dailyrewardAmount2 = this.dailyrewardAmount;
		if (meGameController.playerData.audioSettings.Sfx)
		{
			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.CoinCollection);
		}
		meAnalyticsManager.instance.Set_Cuisine_Income_Collect_Event(arg, cuisineID, dailyrewardAmount2);
	}

	/// <summary>
	/// True shows the countdown bar and false shows the claim button. A false call while FtueStart
	/// is 1 and the daily-reward step is not done also starts the daily-claim tutorial event.
	/// Before FtueStart is set, both views are hidden. It always saves at the end.
	/// </summary>
	public void StarRewardTimer(bool state)
	{
		if (!state && meFTUEController.getInstance != null && PlayerPrefs.GetInt("DailyRewardFTUE") == 0 && PlayerPrefs.GetInt("FtueStart") == 1)
		{
			isclaimFtue = true;
			meFTUEController.getInstance.PlayDailyClaimEvent();
		}
		if (PlayerPrefs.GetInt("FtueStart") == 0)
		{
			claimbutton.SetActive(value: false);
			progressbar.SetActive(value: false);
		}
		else
		{
			claimbutton.SetActive(!state);
			progressbar.SetActive(state);
		}
		meGameController.getInstance.Save();
	}

	/// <summary>
	/// Marks the saved state true, so the next GetCuisineStates goes through the timer check
	/// instead of starting a new countdown; true shows the claim button. Unlike StarRewardTimer it
	/// ignores FtueStart for visibility and does not save.
	/// </summary>
	public void SetToClaim(bool state)
	{
		if (state && meFTUEController.getInstance != null && PlayerPrefs.GetInt("DailyRewardFTUE") == 0 && PlayerPrefs.GetInt("FtueStart") == 1)
		{
			isclaimFtue = true;
			meFTUEController.getInstance.PlayDailyClaimEvent();
		}
		meGameController.playerData.cuisineStack[CurrentcuisineIndex - 1].claimbutton.ClaimButton_state = true;
		claimbutton.SetActive(state);
		progressbar.SetActive(!state);
	}

	/// <summary>
	/// While the timer check holds, draws the bar and prints the remaining time zero-padded; for
	/// example 1 h 5 m 9 s shows "01:05:09", and hours of 100 or more print three digits.
	/// </summary>
	private void Update()
	{
		if (timerRef.checkforTimer_Start())
		{
			cliamTimePercent = (float)((double)timerRef.totalSecondsTemp * 100.0 / (double)TotalSec);
			ClaimTimerBar.value = cliamTimePercent / 100f;
			int num = (int)timerRef.rem_hours;
			int num2 = (int)timerRef.rem_minutes;
			int num3 = (int)timerRef.rem_seconds;
			string text = num.ToString();
			string text2 = num2.ToString();
			string text3 = num3.ToString();
			if (num < 10)
			{
				text = "0" + text;
			}
			if (num2 < 10)
			{
				text2 = "0" + text2;
			}
			if (num3 < 10)
			{
				text3 = "0" + text3;
			}
			ClaimtimerText.text = text + ":" + text2 + ":" + text3;
		}
	}

	public void InformationPopUp()
	{
		Information.SetActive(value: true);
	}

	public void InformationPopUpClose()
	{
		Information.SetActive(value: false);
	}

	/// <summary>
	/// Shows the kitchen stats with the button that switches to decor, hides the other pair and
	/// swaps the two shadow colours; decore_states_show mirrors it.
	/// </summary>
	public void kitchen_states_show()
	{
		kitchen_states.SetActive(value: true);
		decore_button.SetActive(value: true);
		decore_states.SetActive(value: false);
		kitchen_button.SetActive(value: false);
		button_shadow_decore.color = aqua;
		button_shadow_kitchen.color = brown;
	}

	public void decore_states_show()
	{
		decore_states.SetActive(value: true);
		kitchen_states.SetActive(value: false);
		kitchen_button.SetActive(value: true);
		decore_button.SetActive(value: false);
		button_shadow_decore.color = brown;
		button_shadow_kitchen.color = aqua;
	}

	public void ShowMarketStatsButton()
	{
		MarketButtonAnim.SetTrigger("ButtonTap");
		StartCoroutine(showMarket_Stats());
	}

	/// <summary>
	/// Waits 0.07 s after the ButtonTap trigger, then opens the market panel, either when the
	/// tutorial is absent, done or past its daily-reward step, or when the tutorial accepts this
	/// button. It then switches to level-select music and plays the click sound if sound effects
	/// are on.
	/// </summary>
	public IEnumerator showMarket_Stats()
	{
		yield return new WaitForSeconds(0.07f);
		if (meFTUEController.getInstance != null)
		{
			if (meFTUEController.getInstance.checkForButtonClick(base.gameObject.name))
			{
				UIRoot.root.showMarket_Stats();
			}
		}
		if (!(meFTUEController.getInstance != null) || meFTUEController.getInstance.doneWithFTUE || PlayerPrefs.GetInt("DailyRewardFTUE") != 0 || meFTUEController.getInstance.checkForButtonClick(base.gameObject.name))
		{
			UIRoot.root.showMarket_Stats();
		}
		meAudioController.instance.setBG_Music(BGStates.LEVELSELECT_MUSIC_1);
		if (meGameController.playerData.audioSettings.Sfx)
		{
			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
		}
	}

	public void ShowDecorStatsButton()
	{
		DecoreButtonAnim.SetTrigger("ButtonTap");
		StartCoroutine(showDecor_Stats());
	}

	/// <summary>
	/// Same as showMarket_Stats, except its first gate also requires an unfinished tutorial with
	/// FtueStart at 0.
	/// </summary>
	public IEnumerator showDecor_Stats()
	{
		yield return new WaitForSeconds(0.07f);
		if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("FtueStart") == 0)
		{
			if (meFTUEController.getInstance.checkForButtonClick(base.gameObject.name))
			{
				UIRoot.root.showDecor_Stats();
			}
		}
		if (!(meFTUEController.getInstance != null) || meFTUEController.getInstance.doneWithFTUE || PlayerPrefs.GetInt("DailyRewardFTUE") != 0 || meFTUEController.getInstance.checkForButtonClick(base.gameObject.name))
		{
			UIRoot.root.showDecor_Stats();
		}
		meAudioController.instance.setBG_Music(BGStates.LEVELSELECT_MUSIC_1);
		if (meGameController.playerData.audioSettings.Sfx)
		{
			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
		}
	}
}
