/*
 * Runs a countdown for an item whose start time survives restarts because it is stored in
 * PlayerPrefs under keys built from a prefix, itemID and instanceID. StartTimer sets the started
 * flag. CheckTime_Difference then either records the current time as the start or rebuilds it from
 * the stored fields, measures elapsed time against BuildingGen_Time in seconds, and runs the
 * continueTimer_ coroutine to tick the remaining hours, minutes and seconds. When the time is up,
 * whichever of the decor item, world popup, shop, IAP card, pre-level or market references are set
 * get notified, and stopTimer clears the flags so the next start records a fresh time.
 */
using UnityEngine;
using System.Collections;
using System;

public class meTimer : MonoBehaviour {

	[Tooltip("Enter The Value in Minutes")]

	public int itemID;

	public string instanceID;

	/// <summary>
	/// Countdown length in seconds, compared with elapsed TotalSeconds; a decor item in its
	/// half-time state gets this value from the cuisine stack instead.
	/// </summary>
	public float BuildingGen_Time;

	public float Hour;

	public float Minutes;

	public float seconds;

	DateTime startTime;

	DateTime CurrentTime;

	TimeSpan timeDifference;

	TimeSpan totalTime;

	float _remainingTime;

	/// <summary>
	/// Remaining time split by timeConversion_Hours; hours and minutes are fractional, not whole
	/// numbers.
	/// </summary>
	public float	rem_hours;

	public float	rem_minutes;

	public float	rem_seconds;

	/// <summary>
	/// Set only through AssignRef; when present, Start takes itemID and instanceID from its card
	/// details, and instanceID must parse as an integer for the half-time lookups.
	/// </summary>
	meDecoreItem decoreItem_ref;

	public UIWorldPopUp worldPopupClaim;

	public UIShop uishop;

	public UIIapCard iapshopTimerInstance;

	public UIPreLevelSelect preLevelSelect;

	public UIMarket uimarket;

	/// <summary>
	/// Elapsed seconds, seeded from the stored start time and advanced by the coroutine until it
	/// reaches BuildingGen_Time.
	/// </summary>
	public double totalSecondsTemp;

	/// <summary>
	/// Whether the timer has already started.
	/// .</summary>
	bool alreadyStarted = false;

	/// <summary>
	/// Guards the completion block in continueTimer_; within this class it is cleared only in
	/// Start, so that block runs at most once per component lifetime unless other code resets it.
	/// </summary>
	public bool TimerFinsihed = false;

	/// <summary>
	/// Set by CheckTime_DifferenceForNotification when the countdown has elapsed, and cleared when
	/// the coroutine completes.
	/// </summary>
	public bool activateNotification = false;

	public int numberOfBooster;

	Coroutine contiRef;

	/// <summary>
	/// A decor reference assigned before Start replaces itemID and instanceID with the card's IDs,
	/// which changes every PlayerPrefs key this timer reads and writes.
	/// </summary>
	void Start () 
	{
		TimerFinsihed = false;
		activateNotification = false;
		if (decoreItem_ref != null) 
		{
			itemID = decoreItem_ref.cardDetails.ID;
			instanceID = decoreItem_ref.cardDetails.instanceID.ToString ();
		}
	}

	public void StartTimer()
	{
		// The started flag must be written before CheckTime_Difference, which does nothing while
		// the flag is not 1.
		PlayerPrefs.SetInt ("StartedTimer" + itemID + "" + instanceID, 1);	
		CheckTime_Difference ();
	}

	public void stopTimer()
	{
		if (contiRef != null) {
			StopCoroutine (contiRef);
		} else {
			StopCoroutine (continueTimer_ ());
		}
		// Clearing the started flag and, through resetTimer, the First flag makes the next
		// StartTimer record a new start time instead of reusing the stored one.
		PlayerPrefs.SetInt ("StartedTimer" + itemID + "" + instanceID, 0);
		resetTimer ();
	}

	public void CheckTime_Difference()
	{
		if (contiRef != null) 
		{
			StopCoroutine (contiRef);
			contiRef = null;

		} else {
			StopCoroutine (continueTimer_ ());
		}

		// A missing key reads as 0, so a timer that was never started skips all work.
		if (PlayerPrefs.GetInt ("StartedTimer" + itemID+ "" + instanceID) == 1) {
			// First being 0 means no start time is stored yet; the current time is saved field by
			// field at one-second precision, and First is set so later calls rebuild the same
			// start.
			if (PlayerPrefs.GetInt ("First" + itemID+ "" + instanceID) == 0) {
				startTime = DateTime.Now;
				PlayerPrefs.SetInt ("DateTimeY" + itemID+ "" + instanceID, System.DateTime.Now.Year);
				PlayerPrefs.SetInt ("DateTimeM" + itemID+ "" + instanceID, startTime.Month);
				PlayerPrefs.SetInt ("DateTimeD" + itemID+ "" + instanceID, startTime.Day);
				PlayerPrefs.SetInt ("DateTimeH" + itemID+ "" + instanceID, startTime.Hour);
				PlayerPrefs.SetInt ("DateTimeMin" + itemID+ "" + instanceID, startTime.Minute);
				PlayerPrefs.SetInt ("DateTimeS" + itemID+ "" + instanceID, startTime.Second);
				PlayerPrefs.SetInt ("First" + itemID+ "" + instanceID, 1);
			} else {
				startTime = new DateTime (PlayerPrefs.GetInt ("DateTimeY" + itemID+ "" + instanceID),PlayerPrefs.GetInt ("DateTimeM" + itemID+ "" + instanceID),PlayerPrefs.GetInt ("DateTimeD" + itemID+ "" + instanceID),PlayerPrefs.GetInt ("DateTimeH" + itemID+ "" + instanceID),PlayerPrefs.GetInt ("DateTimeMin" + itemID+ "" + instanceID),PlayerPrefs.GetInt ("DateTimeS" + itemID+ "" + instanceID));
			}

			// A decor item in its half-time state takes both its start time and its duration from
			// the cuisine stack, overriding the values above.
			if (decoreItem_ref != null && meGameController.getInstance.CurrentCusineStack.getDecoreHalftimeBool(itemID,  Int32.Parse(instanceID))) {
				startTime = new DateTime (meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeYear(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeMonth(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeDay(itemID, Int32.Parse(instanceID) ), 
					meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeHours(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeMinutes(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeSecs(itemID, Int32.Parse(instanceID) ));

				BuildingGen_Time = meGameController.getInstance.CurrentCusineStack.getDecoreTimeDiff(itemID, Int32.Parse(instanceID));
				
			}

			CurrentTime = DateTime.Now;
			timeDifference = CurrentTime - startTime;
			// Updates rem_hours, rem_minutes and rem_seconds together; for example 5415 seconds
			// left gives about 1.504 hours, 30.25 minutes and 15 seconds.
			timeConversion_Hours(BuildingGen_Time - (float)timeDifference.TotalSeconds);
			totalSecondsTemp = timeDifference.TotalSeconds;
			// Decor timers tick only while the decor UI root is active; other timers always tick.
			// If elapsed time already meets BuildingGen_Time, the coroutine's loop is skipped and
			// its completion block runs inside StartCoroutine, before the check below.
			if (decoreItem_ref != null && UIRoot.root.uiDecore.root.activeSelf) {
				contiRef = StartCoroutine (continueTimer_ ());
			
			} else if (decoreItem_ref == null) {
				contiRef = StartCoroutine (continueTimer_ ());
			}
			// Handles the expired case for the hidden-decor and market targets, which the
			// coroutine's completion block does not cover; the market's offer status becomes 2
			// when the first cuisine stack has not purchased the auto machine.
			if(timeDifference.TotalSeconds >= BuildingGen_Time)
			{
				if (decoreItem_ref != null  && UIRoot.root.uiDecore.root.activeSelf == false) {
					decoreItem_ref.StoptimeAndUpgrade_whileDecoreIsntActive ();

				}
				if (worldPopupClaim != null) {
					stopTimer ();
					worldPopupClaim.SetToClaim (true);
				}
				if (uimarket != null) {
					stopTimer ();

					if (meGameController.playerData.cuisineStack [0].IsAutoMachinePurchased == false) {
						UIRoot.root.marketData.AutoMachineOfferStatus = 2;
					}
				}

			}
			else
			{
				_remainingTime = (BuildingGen_Time - timeDifference.Minutes)*60;
			}
		} else {
		
		}
		        
	}

	/// <summary>
	/// Resolves the start time the same way as CheckTime_Difference, including recording one on
	/// first use, but only sets activateNotification; it never starts the coroutine or notifies
	/// targets.
	/// </summary>
	public void CheckTime_DifferenceForNotification()
	{
		if (PlayerPrefs.GetInt ("StartedTimer" + itemID+ "" + instanceID) == 1) {
			if (PlayerPrefs.GetInt ("First" + itemID + "" + instanceID) == 0) {
				startTime = DateTime.Now;
				PlayerPrefs.SetInt ("DateTimeY" + itemID + "" + instanceID, System.DateTime.Now.Year);
				PlayerPrefs.SetInt ("DateTimeM" + itemID + "" + instanceID, startTime.Month);
				PlayerPrefs.SetInt ("DateTimeD" + itemID + "" + instanceID, startTime.Day);
				PlayerPrefs.SetInt ("DateTimeH" + itemID + "" + instanceID, startTime.Hour);
				PlayerPrefs.SetInt ("DateTimeMin" + itemID + "" + instanceID, startTime.Minute);
				PlayerPrefs.SetInt ("DateTimeS" + itemID + "" + instanceID, startTime.Second);
				PlayerPrefs.SetInt ("First" + itemID + "" + instanceID, 1);
			} else {
				startTime = new DateTime (PlayerPrefs.GetInt ("DateTimeY" + itemID + "" + instanceID),PlayerPrefs.GetInt ("DateTimeM" + itemID + "" + instanceID),PlayerPrefs.GetInt ("DateTimeD" + itemID + "" + instanceID),PlayerPrefs.GetInt ("DateTimeH" + itemID + "" + instanceID),PlayerPrefs.GetInt ("DateTimeMin" + itemID + "" + instanceID),PlayerPrefs.GetInt ("DateTimeS" + itemID + "" + instanceID));
			}

			if (decoreItem_ref != null && meGameController.getInstance.CurrentCusineStack.getDecoreHalftimeBool(itemID,  Int32.Parse(instanceID))) {
				startTime = new DateTime (meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeYear(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeMonth(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeDay(itemID, Int32.Parse(instanceID) ), 
					meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeHours(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeMinutes(itemID, Int32.Parse(instanceID) ), meGameController.getInstance.CurrentCusineStack.getDecoreHalfTimeSecs(itemID, Int32.Parse(instanceID) ));

				BuildingGen_Time = meGameController.getInstance.CurrentCusineStack.getDecoreTimeDiff(itemID, Int32.Parse(instanceID));
			
			}

			CurrentTime = DateTime.Now;
			timeDifference = CurrentTime - startTime;
			if (timeDifference.TotalSeconds >= BuildingGen_Time) {
				activateNotification = true;
			} else {
			
			}
		} else {
		
		}

	}

	//for Converting time to seconds
	void timeConversion_Seconds()
	{
		// Example: 1 hour, 30 minutes and 15 seconds give 3600 + 1800 + 15 = 5415 seconds.
		BuildingGen_Time = Hour*60*60 + Minutes*60 + seconds;
	}

	public void timeConversion_Hours(float sec)
	{
		// Negative input, once the time is past, yields negative parts because % keeps the sign of
		// the dividend.
		float remSeconds = sec%3600;
		rem_hours = sec/3600;
		rem_minutes =remSeconds/60 ;
		rem_seconds = remSeconds%60;
	}

	public void resetTimer()
	{   
		PlayerPrefs.SetInt ("First" + itemID+ "" + instanceID, 0);
	}

	public bool checkforTimer_Start()
	{

		// Returns false only when the stored flag is 0, which includes a key that was never
		// written.
		if(PlayerPrefs.GetInt("StartedTimer"+itemID+ "" + instanceID)==0)
		{
			return false;
		}
		return true;
	}

	//Timer Finish Check
	public bool timerFinished_Check()
	{
		// Relies on timeDifference from the last CheckTime_Difference or
		// CheckTime_DifferenceForNotification call; when the time is due it stops the timer,
		// clearing the stored flags.
		if(timeDifference.TotalSeconds >= BuildingGen_Time)
		{
			stopTimer ();
			return true;
		}
		return false;
	}

	public void remainingTime()
	{
		// Recomputes the remaining parts from the elapsed time that CheckTime_Difference has just
		// measured.
		CheckTime_Difference ();
		timeConversion_Hours(BuildingGen_Time - (float)timeDifference.TotalSeconds);
	}

	public void AssignRef(meDecoreItem Ref)
	{
		this.decoreItem_ref = Ref;
	}

	IEnumerator continueTimer_()
	{	
		// Advances totalSecondsTemp by each frame's Time.deltaTime, waiting for the next fixed
		// update between steps, and truncates it to whole seconds for display.
		while (totalSecondsTemp < BuildingGen_Time) {		
			totalSecondsTemp += Time.deltaTime;	
			timeConversion_Hours ((float)(BuildingGen_Time -(int)totalSecondsTemp));
			yield return new WaitForFixedUpdate ();
		}
		// Notifies each assigned target, then stops the timer and marks it finished; a decor item
		// upgrades through StoptimeAndUpgrade when the decor UI is open and through the other path
		// when it is not.
		if (TimerFinsihed == false) {
			if (decoreItem_ref) {
				if (UIRoot.root.uiDecore.root.activeSelf) {
					decoreItem_ref.StoptimeAndUpgrade ();  
				} else {
					decoreItem_ref.StoptimeAndUpgrade_whileDecoreIsntActive ();
				}
			}
			if (worldPopupClaim != null) {		
				worldPopupClaim.SetToClaim (true);		
			}
			if (uishop != null) {
			
				uishop.resetGemsCollection ();
			}
			if (iapshopTimerInstance != null) {
			
				iapshopTimerInstance.resetStepCollection ();
			}
			if (preLevelSelect != null) {
			
				preLevelSelect.resetBoosterVideoTimer (numberOfBooster);
			}
			stopTimer ();
			activateNotification = false;
			TimerFinsihed = true;

		}
	}
}
