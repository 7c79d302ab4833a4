/*
 * Drives one task card in a task list. SetTask fills the card's texts and recolours it for one of
 * four states. For an incomplete task, SetProgressBar measures the player's progress on
 * ThisTaskData by reading counters from meGameController and the current cuisine stack. When a
 * completed card is claimed, ClaimRewards pays the coin and XP amounts read back from the card's
 * own texts, marks the task as state 3 through taskdetails.cardIndex, plays the fly-to-XP effect,
 * logs analytics and saves; UpdateTaskList then hides the card after the claim animation and has
 * UITasks rebuild its grid. ThisTaskData and taskdetails must be set before SetTask is called with
 * state 0, because the progress bar reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class UITaskContent : MonoBehaviour {

	public Text txDescription;
	public Text txInfoForPlayer;
	public Sprite IncompleteIcon;
	public Sprite completeIcon;
	/// <summary>
	/// Its sprite switches between IncompleteIcon and completeIcon in SetTask.
	/// </summary>
	public Image TaskStateIcon;

	public Image TaskStateBase;
	public Image TaskMainBar;
	public Image TaskSubBar;

	/// <summary>
	/// Each colour pair holds an incomplete look and a complete look; SetTask applies one side of
	/// every pair according to the state.
	/// </summary>
	public Color IncompleteColor;
	public Color completeColor;
	public Color SubbarIncomColor;
	public Color SubbarComColor;
	public Color HightxColor;
	public Color unHightxColor;
	public Color HightxColordesc;
	public Color unHightxColordesc;
	public Color HightxColorLable;
	public Color unHightxColorLable;

	public Text CoinText;
	public Text XpText;

	public GameObject Claim;
	public GameObject Progressbar;

	public Slider sliderValue;
	public Text sliderText;
	/// <summary>
	/// Holds cardIndex, the key used whenever this task's state is written to the cuisine stack.
	/// </summary>
	public TaskDetails taskdetails;

	/// <summary>
	/// Integer percentage from the last progress calculation. Integer division truncates it before
	/// it is scaled to 0–1 for the slider, so 1 of 3 gives 33 and a slider value of 0.33.
	/// </summary>
	int tempBarValue;
	/// <summary>
	/// Definition of the task whose progress SetProgressBar measures. TaskTypeID selects the
	/// counting rule, and the T_ fields hold its targets.
	/// </summary>
	public TaskData ThisTaskData;
	public Animator claimedAnim;
	/// <summary>
	/// Animated check mark object; only setCheckMarkImage touches it here.
	/// </summary>
	public meAnimationGraphicEvents CheckMark;
	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// Assigns only the card index and leaves texts and colours untouched.
	/// </summary>
	public void SetTaskDetails(int index)
	{
		taskdetails.cardIndex = index;
	}
	/// <summary>
	/// State 0 is incomplete, 1 and 2 are complete and 3 is claimed; any other value changes only
	/// the texts and the index. The reward texts written here are later parsed by ClaimRewards as
	/// the payout amounts.
	/// </summary>
	public void SetTask (int index, string description, string infoForPlayers, int earningXP, int earningcoins , int State ) {
		taskdetails.cardIndex = index;
		txDescription.text = description;
		txInfoForPlayer.text = infoForPlayers;
		XpText.text = earningXP.ToString ();
		CoinText.text = earningcoins.ToString ();

		switch (State) {
		//SetActive
		case 0:
			gameObject.SetActive (true);
			//base
			XpText.color = unHightxColor;
			CoinText.color = unHightxColor;

			TaskStateBase.color = IncompleteColor;
			TaskMainBar.color = IncompleteColor;
			TaskStateIcon.sprite = IncompleteIcon;

			TaskSubBar.color = SubbarIncomColor;

			txDescription.color = unHightxColorLable;
			txInfoForPlayer.color = unHightxColordesc;

			Claim.SetActive (false);
			Progressbar.SetActive (true);

			// The bar is recomputed each time the card is shown as incomplete, so it reflects the
			// counters as they stand at this call.
			SetProgressBar ();
			break;

                
                //SetComplete
		case 1:
			// Re-enables the button that ClaimRewards disables, so a card shown as complete again
			// after a claim can be claimed.
			Claim.GetComponent<Button> ().interactable = true;

			gameObject.SetActive (true);
			//base
			XpText.color = HightxColor;
			CoinText.color =HightxColor;

			TaskStateBase.color = completeColor;
			TaskMainBar.color = completeColor;
			TaskStateIcon.sprite = completeIcon;

			TaskSubBar.color = SubbarComColor;

			txDescription.color = HightxColorLable;
			txInfoForPlayer.color = HightxColordesc;

			Claim.SetActive (true);
			Progressbar.SetActive (false);

			// State 1 differs from state 2 only here. The check-mark step is deferred through
			// Invoke instead of being called at once, and that step may move the stored task state
			// to 2 and saves.
			Invoke ("PlayCheckMarkAnim", 0);
			break;

                //SetComplete
		case 2:
			Claim.GetComponent<Button> ().interactable = true;

			gameObject.SetActive (true);
			//base
			XpText.color = HightxColor;
			CoinText.color =HightxColor;

			TaskStateBase.color = completeColor;
			TaskMainBar.color = completeColor;
			TaskStateIcon.sprite = completeIcon;

			TaskSubBar.color = SubbarComColor;

			txDescription.color = HightxColorLable;
			txInfoForPlayer.color = HightxColordesc;

			Claim.SetActive (true);
			Progressbar.SetActive (false);

			break;

                //SetClaimed
		case 3:
			// Claimed tasks are hidden rather than shown.
			gameObject.SetActive (false);
			break;
		}
	}

	public void PlayCheckMarkAnim()
	{
		// Shows the state icon. Only when the TaskFTUE preference equals 1 does it record the task
		// as state 2 in the cuisine stack, the state that SetTask shows without repeating this
		// step; the game is saved either way.
		TaskStateIcon.gameObject.SetActive (true);

		if(PlayerPrefs.GetInt("TaskFTUE") == 1)
		{
			meGameController.getInstance.CurrentCusineStack.SetTaskState (taskdetails.cardIndex, 2);
		}

		meGameController.getInstance.Save ();
	}

	/// <summary>
	/// Replaces the animated check mark with the static state icon.
	/// </summary>
	public void setCheckMarkImage()
	{
		CheckMark.gameObject.SetActive (false);
		TaskStateIcon.gameObject.SetActive (true);	
	}

	//Method to update the Progress bar based on task type
	public void SetProgressBar()
	{
		// TaskTypeID picks the counting rule. Types 1, 2, 3 and 6 branch further on which target
		// field is non-zero, and type 4 or an unlisted type leaves the slider and text as they
		// were.
		switch (ThisTaskData.TaskTypeID) {
		case 1:
			// Within type 1 the first non-zero target wins, in this order: time, serve, upgrades,
			// then burn by FoodSubtype. A time target shows a fixed 0/1 because no time counter is
			// read here.
			if(ThisTaskData.T_time != 0)
			{
				tempBarValue = 0;
				sliderValue.value = 0;
				sliderText.text = 0 + "/"+1;
			}
			else if(ThisTaskData.T_time == 0 && ThisTaskData.T_serve != 0)
			{
				int tempServe=0;
				int MylogServe=0;
				// Combined target for quantity type 1, one full T_serve per item: with T_serve 5
				// and two items it is 10.
				int totalSer= ThisTaskData.T_serve * ThisTaskData.T_ItemID.Count;
				/*for 0  or 2 */

				if(ThisTaskData.QuantityTypeID  ==  0 || ThisTaskData.QuantityTypeID == 2)
				{
					if (!ThisTaskData.Combination)
					{
						// Without Combination the best single item counts. Serves of 3 and 7
						// against T_serve 5 give 7, a bar value of 140 and the text 7/5; the
						// slider's own range limits how far it fills.
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							tempServe = meGameController.getInstance.getProductServeCount (
								meGameController.getInstance.tempServeData [ThisTaskData.T_ItemID [i]]
							);
							if (tempServe > MylogServe)
							{
								MylogServe = tempServe;
							}
						}
						tempBarValue = MylogServe *100 / ThisTaskData.T_serve;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = MylogServe +"/"+ ThisTaskData.T_serve.ToString();
					}
					else
					{
						// With Combination all items add up, so the same 3 and 7 give 10, a bar
						// value of 200 and the text 10/5.
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							tempServe += meGameController.getInstance.getProductServeCount (
								meGameController.getInstance.tempServeData [ThisTaskData.T_ItemID [i]]
							);
						}
						tempBarValue = tempServe *100 / ThisTaskData.T_serve;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = tempServe +"/"+ ThisTaskData.T_serve.ToString();
					}
				}
					/*For Ques Type 1*/
					else
					{
					// Quantity type 1 needs every item to reach T_serve. Counts of 3 and 7 against
					// 5 give 3 plus 5, so the text shows 8/10 and the bar value is 80.
					int TotalSer=0;
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
						tempServe = meGameController.getInstance.getProductServeCount (
								meGameController.getInstance.tempServeData [ThisTaskData.T_ItemID [i]]
							);
							// Each item counts up to T_serve; an item over the target adds T_serve
							// in this branch. MylogServe is cleared after each item,
							// so each item contributes at most its own count.
							if (tempServe > MylogServe)
							{
								MylogServe = Mathf.Min (tempServe, ThisTaskData.T_serve);
							}
						TotalSer += MylogServe;
						MylogServe = 0;
						}
						tempBarValue = TotalSer*100 / totalSer;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = TotalSer.ToString() +"/"+ totalSer.ToString();
					}
			}
			else if(ThisTaskData.T_Upgrades != 0)
			{
				int TempUpgrades = 0;
				int MyUpgrade=0;
				int totalUpgrades= ThisTaskData.T_Upgrades * ThisTaskData.T_ItemID.Count;

				if(ThisTaskData.QuantityTypeID  ==  0 || ThisTaskData.QuantityTypeID == 2)
				{
					if (!ThisTaskData.Combination)
					{
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							TempUpgrades = (int)meGameController.getInstance.getUpgradeLevel (
								UpgradeCardType.FoodUpgrade,ThisTaskData.T_ItemID [i]
							);
							if (TempUpgrades > MyUpgrade)
							{
								MyUpgrade = TempUpgrades;
							}
						}
						tempBarValue = MyUpgrade *100 / ThisTaskData.T_Upgrades;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = MyUpgrade +"/"+ ThisTaskData.T_Upgrades.ToString();
					}
					else
					{
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							TempUpgrades += (int)meGameController.getInstance.getUpgradeLevel (
								UpgradeCardType.FoodUpgrade,ThisTaskData.T_ItemID [i]
							);
						}
						tempBarValue = TempUpgrades *100 / ThisTaskData.T_Upgrades;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = TempUpgrades +"/"+ ThisTaskData.T_Upgrades.ToString();
					}
				}
				/*For Ques Type 1*/
					else
					{
					int TotalUpgrades=0;
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							TempUpgrades = (int)meGameController.getInstance.getUpgradeLevel (
								UpgradeCardType.FoodUpgrade,ThisTaskData.T_ItemID [i]
							);
							if (TempUpgrades > MyUpgrade)
							{
								MyUpgrade = Mathf.Min (TempUpgrades, ThisTaskData.T_Upgrades);
							}
						TotalUpgrades += MyUpgrade;
						MyUpgrade = 0;
						}
						tempBarValue = TotalUpgrades*100 / totalUpgrades;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = TotalUpgrades +"/"+ totalUpgrades.ToString();
					}	
			}


			/*Burn task  rest*/
			else if(ThisTaskData.FoodSubtype == 1 && ThisTaskData.T_Burn != 0)
			{
				
				int TempBurn = 0;
				int MyBurn=0;
				int totalBurn= ThisTaskData.T_Burn * ThisTaskData.T_ItemID.Count;
				if(ThisTaskData.QuantityTypeID  ==  0 || ThisTaskData.QuantityTypeID == 2)
				{
					if (!ThisTaskData.Combination)
					{
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							TempBurn = meGameController.getInstance.getingburnCount (
								meGameController.getInstance.tempburntingData [ThisTaskData.T_ItemID [i]]
							);
							if (TempBurn > MyBurn)
							{
								MyBurn = TempBurn;
							}
						}
						tempBarValue = MyBurn *100 / ThisTaskData.T_Burn;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = MyBurn +"/"+ ThisTaskData.T_Burn.ToString();
					}
					else
					{
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							TempBurn += meGameController.getInstance.getingburnCount (
								meGameController.getInstance.tempburntingData [ThisTaskData.T_ItemID [i]]
							);
						}
						tempBarValue = TempBurn *100 / ThisTaskData.T_Burn;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = TempBurn +"/"+ ThisTaskData.T_Burn.ToString();
					}
				}
						/*For Ques Type 1*/
					else
						{
						int TotalBurn=0;
							for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
							{
								TempBurn = meGameController.getInstance.getingburnCount (
									meGameController.getInstance.tempburntingData [ThisTaskData.T_ItemID [i]]
								);
								if (TempBurn > MyBurn)
								{
									MyBurn = Mathf.Min (TempBurn, ThisTaskData.T_Burn);
								}
							TotalBurn += MyBurn;
							MyBurn = 0;
							}
							tempBarValue = TotalBurn *100 / totalBurn;
							sliderValue.value = tempBarValue/100.0f;
							sliderText.text = TotalBurn +"/"+ totalBurn.ToString();
						}	
			}
			else if(ThisTaskData.FoodSubtype == 0 && ThisTaskData.T_Burn != 0)
			{
				
					int TempBurn = 0;
					int MyBurn=0;
					int totalBurn= ThisTaskData.T_Burn * ThisTaskData.T_ItemID.Count;
					if(ThisTaskData.QuantityTypeID  ==  0 || ThisTaskData.QuantityTypeID == 2)
					{
						if (!ThisTaskData.Combination)
						{
							for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
							{
								TempBurn = meGameController.getInstance.getProductburnCount (
									meGameController.getInstance.tempburntprodData [ThisTaskData.T_ItemID [i]]
								);
								if (TempBurn > MyBurn)
								{
									MyBurn = TempBurn;
								}
							}
							tempBarValue = MyBurn *100 / ThisTaskData.T_Burn;
							sliderValue.value = tempBarValue/100.0f;
							sliderText.text = MyBurn +"/"+ ThisTaskData.T_Burn.ToString();
						}
						else
						{
							for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
							{
								TempBurn += meGameController.getInstance.getProductburnCount (
									meGameController.getInstance.tempburntprodData [ThisTaskData.T_ItemID [i]]
								);
							}
							tempBarValue = TempBurn *100 / ThisTaskData.T_Burn;
							sliderValue.value = tempBarValue/100.0f;
							sliderText.text = TempBurn +"/"+ ThisTaskData.T_Burn.ToString();
						}
					}
						/*For Ques Type 1*/
					else
						{
						int TotalBurn=0;
							for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
							{
							TempBurn = meGameController.getInstance.getProductburnCount (
									meGameController.getInstance.tempburntprodData [ThisTaskData.T_ItemID [i]]
								);
								if (TempBurn > MyBurn)
								{
									MyBurn = Mathf.Min (TempBurn, ThisTaskData.T_Burn);
								}
							TotalBurn += MyBurn;
							MyBurn = 0;
							}
							tempBarValue = TotalBurn *100 / totalBurn;
							sliderValue.value = tempBarValue/100.0f;
							sliderText.text = TotalBurn+"/"+ totalBurn.ToString();
						}	
			}

			break;
                
                //Busy task
		case 2:
			// Type 2 measures appliance upgrade levels; a non-zero T_busy without an upgrade
			// target shows a fixed 0/1.
			if(ThisTaskData.T_Upgrades != 0)
			{
				int TempUpgradesForBusy = 0;
				int MyUpgradeForBusy=0;
				int totalUpgradesForBusy= ThisTaskData.T_Upgrades * ThisTaskData.T_ItemID.Count;

				if(ThisTaskData.QuantityTypeID  ==  0 || ThisTaskData.QuantityTypeID == 2)
				{
					if (!ThisTaskData.Combination)
					{
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							// For cuisine 1, appliance items 1 and 2 must exceed T_Upgrades, while
							// other items need only reach it; an item below its threshold is not
							// recorded.
							if(meCuisineController.instance.selectedCuisineController.cuisineId == 1)
							{
								if (ThisTaskData.T_ItemID [i] == 1 || ThisTaskData.T_ItemID [i] == 2)
								{
									if (meGameController.getInstance.getUpgradeLevel (UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]) > 
										ThisTaskData.T_Upgrades)
									{
										TempUpgradesForBusy = (int)meGameController.getInstance.getUpgradeLevel (
											UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
										);
									}
								}
								else
								{
									if (meGameController.getInstance.getUpgradeLevel (UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]) >=
										ThisTaskData.T_Upgrades)
									{
										TempUpgradesForBusy = (int)meGameController.getInstance.getUpgradeLevel (
											UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
										);
									}
								}
							}
							else
							{
								if (meGameController.getInstance.getUpgradeLevel (UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]) >=
									ThisTaskData.T_Upgrades)
								{
									TempUpgradesForBusy = (int)meGameController.getInstance.getUpgradeLevel (
										UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
									);
								}
							}

							// TempUpgradesForBusy is not reset per item, so an item that fails its
							// threshold keeps the previous value, which the maximum already holds.
							// With T_Upgrades 3, levels 2 and 4 therefore give 4/3.
							if (TempUpgradesForBusy > MyUpgradeForBusy)
							{
								MyUpgradeForBusy = TempUpgradesForBusy;
							}
						}
						tempBarValue = MyUpgradeForBusy *100 / ThisTaskData.T_Upgrades;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = MyUpgradeForBusy +"/"+ ThisTaskData.T_Upgrades.ToString();
					}
					else
					{
						for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
						{
							// When combined, cuisine 1's appliances 1 and 2 add their level only
							// above 1, and every other item adds its level with no threshold.
							// Levels 1 and 3 on items 1 and 5 sum to 3.
							if(meCuisineController.instance.selectedCuisineController.cuisineId == 1)
							{
								if (ThisTaskData.T_ItemID [i] == 1 || ThisTaskData.T_ItemID [i] == 2)
								{
									if (meGameController.getInstance.getUpgradeLevel (UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i])>1)
									{
										TempUpgradesForBusy += (int)meGameController.getInstance.getUpgradeLevel (
											UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
										);
									}
								}
								else
								{
									TempUpgradesForBusy += (int)meGameController.getInstance.getUpgradeLevel (
										UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
									);
								}
							}
							else
							{
								TempUpgradesForBusy += (int)meGameController.getInstance.getUpgradeLevel (
									UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
								);
							}
						}
						tempBarValue = TempUpgradesForBusy *100 / ThisTaskData.T_Upgrades;
						sliderValue.value = tempBarValue/100.0f;
						sliderText.text = TempUpgradesForBusy +"/"+ ThisTaskData.T_Upgrades.ToString();
					}
				}
				/*For Ques Type 1*/
				else
				{
					// Quantity type 1 resets the per-item value on each pass and reads the cuisine
					// from UIWorldMap.CurrentCuisineIndex. Under cuisine 1, items 1 and 2 count
					// only above T_Upgrades and other items count in full; each item is capped at
					// T_Upgrades before summing.
					int TotalUpgradesForBusy=0;
					for (int i=0; i<ThisTaskData.T_ItemID.Count; i++)
					{
						TempUpgradesForBusy = 0;
						if(UIWorldMap.CurrentCuisineIndex == 1)
						{
							if (ThisTaskData.T_ItemID [i] == 1 || ThisTaskData.T_ItemID [i] == 2)
							{
								if (meGameController.getInstance.getUpgradeLevel (UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]) > 
									ThisTaskData.T_Upgrades)
								{
									TempUpgradesForBusy = (int)meGameController.getInstance.getUpgradeLevel (
										UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
									);
								}
							}
							else
							{
								TempUpgradesForBusy = (int)meGameController.getInstance.getUpgradeLevel (
									UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
								);
							}
						}
						else
						{
							TempUpgradesForBusy = (int)meGameController.getInstance.getUpgradeLevel (
								UpgradeCardType.ApplianceUpgrade, ThisTaskData.T_ItemID [i]
							);
						}
						if (TempUpgradesForBusy > MyUpgradeForBusy)
						{
							MyUpgradeForBusy = Mathf.Min (TempUpgradesForBusy, ThisTaskData.T_Upgrades);
						}
						TotalUpgradesForBusy += MyUpgradeForBusy;
						MyUpgradeForBusy = 0;
					}
					tempBarValue = TotalUpgradesForBusy*100 / totalUpgradesForBusy;
					sliderValue.value = tempBarValue/100.0f;
					sliderText.text = TotalUpgradesForBusy +"/"+ totalUpgradesForBusy.ToString();
				}	
			}
			else if(ThisTaskData.T_busy != 0 )
			{
				tempBarValue = 0;
				sliderValue.value = 0;
				sliderText.text = 0 + "/"+1;
			}
			break;

                //Level Benefits
		case 3:
			// Type 3 reads four decor levels per item, slots 0 to 3, from the current cuisine
			// stack.
			if (ThisTaskData.T_Upgrades != 0)
			{
				int TempUpgradesBenefits = 0;
				int MyUpgradeBenefits = 0;
				int totalUpgradesBenefits = ThisTaskData.T_Upgrades * ThisTaskData.T_ItemID.Count;
				if (ThisTaskData.QuantityTypeID == 0 || ThisTaskData.QuantityTypeID == 2)
				{

					if (!ThisTaskData.Combination)
					{
						for (int i = 0; i < ThisTaskData.T_ItemID.Count; i++)
						{
							// Without Combination the highest level across every item and slot
							// counts.
							for (int j = 0; j < 4; j++)
							{
								TempUpgradesBenefits =
								meGameController.getInstance.CurrentCusineStack.
								getDecoreCurrentLevel (ThisTaskData.T_ItemID [i], j);
								if (TempUpgradesBenefits > MyUpgradeBenefits)
								{
									MyUpgradeBenefits = TempUpgradesBenefits;
								}
							}
						}
						tempBarValue = MyUpgradeBenefits * 100 / ThisTaskData.T_Upgrades;
						sliderValue.value = tempBarValue / 100.0f;
						sliderText.text = MyUpgradeBenefits + "/" + ThisTaskData.T_Upgrades.ToString ();
					} else
					{
						// With Combination all four slots of every item are summed against the one
						// T_Upgrades target.
						for (int i = 0; i < ThisTaskData.T_ItemID.Count; i++)
						{
							for (int j = 0; j < 4; j++)
							{
								TempUpgradesBenefits +=
								meGameController.getInstance.CurrentCusineStack.
								getDecoreCurrentLevel (ThisTaskData.T_ItemID [i], j);
							}
						}
						tempBarValue = TempUpgradesBenefits * 100 / ThisTaskData.T_Upgrades;
						sliderValue.value = tempBarValue / 100.0f;
						sliderText.text = TempUpgradesBenefits + "/" + ThisTaskData.T_Upgrades.ToString ();
					}
				}//end of Que Type 0/2
				/*for Que Type 1*/
				else
				{
					int TotaUpgradesBenefits = 0;
					for (int i = 0; i < ThisTaskData.T_ItemID.Count; i++)
					{
						// For a positive T_Upgrades, each item contributes either the full target
						// or nothing, because the first slot at or above the target is capped to
						// it and ends the slot scan. With target 2, slot levels 1, 3, 0, 0 give 2
						// and an item with every slot at 1 gives 0, so two such items show 2/4.
						for (int j = 0; j < 4; j++)
						{
							TempUpgradesBenefits =
							meGameController.getInstance.CurrentCusineStack.
							getDecoreCurrentLevel (ThisTaskData.T_ItemID [i], j);
							if (TempUpgradesBenefits > MyUpgradeBenefits && TempUpgradesBenefits >= ThisTaskData.T_Upgrades)
							{
								if (TempUpgradesBenefits > ThisTaskData.T_Upgrades)
								{
									TempUpgradesBenefits = ThisTaskData.T_Upgrades;
								}
								MyUpgradeBenefits = TempUpgradesBenefits;
								break;
							}
						}
						TotaUpgradesBenefits += MyUpgradeBenefits;
						MyUpgradeBenefits = 0;
					}
					tempBarValue = TotaUpgradesBenefits * 100 / totalUpgradesBenefits;
					sliderValue.value = tempBarValue / 100.0f;
					sliderText.text = (int)TotaUpgradesBenefits + "/" + totalUpgradesBenefits.ToString ();
				}
			}
			break;

                //Review task
		case 4:
			break;

                //Result task
		case 5:
			// Type 5 shows a fixed 0/1 for a lose or time target; no counter is read, and setting
			// both gives the same result.
			if(ThisTaskData.T_lose != 0 )
			{
				tempBarValue = 0;
				sliderValue.value = 0;
				sliderText.text = 0 + "/"+1;
			}
			if(ThisTaskData.T_time != 0 )
			{
				tempBarValue = 0;
				sliderValue.value = 0;
				sliderText.text = 0 + "/"+1;
			}
			break;

                //Level
		case 6:
			// With a star target, type 6 counts levels T_start to T_end inclusive. levelInfo is
			// zero-based, so T_start 4 and T_end 6 read entries 3, 4 and 5, and the card shows 2/3
			// when two of them reached the star target.
			if (ThisTaskData.T_stars != 0)
			{
				int TempStarCount = 0;
				int CountStars = 0;
				int LevelStar = 0;

				TempStarCount = 0;
				CountStars = 0;
				TempStarCount = ThisTaskData.T_end - ThisTaskData.T_start + 1;

				for (int i = 0; i < TempStarCount; i++)
				{
					// Only completed levels are read.
					if (meGameController.playerData.completedlevel.completedLevel > ThisTaskData.T_start - 1 + i)
					{
						LevelStar = meGameController.instance.CurrentCusineStack.levelInfo [
							ThisTaskData.T_start - 1 + i].levelStars;
						// A level counts when it holds at least T_stars stars.
						if (LevelStar >= ThisTaskData.T_stars)
						{
							CountStars++;
						}
					}
				}
				tempBarValue = CountStars * 100 / TempStarCount;
				sliderValue.value = tempBarValue / 100.0f;
				sliderText.text = CountStars + "/" + TempStarCount.ToString ();
			}
			// A count target compares LevelWonInRaw with T_count. When both targets are set this
			// block runs second, so its values replace the star result.
			if (ThisTaskData.T_count != 0)
			{
				int TempLevel = 0;
				TempLevel = meGameController.instance.CurrentCusineStack.LevelWonInRaw;
				tempBarValue = TempLevel * 100 / ThisTaskData.T_count;
				sliderValue.value = tempBarValue / 100.0f;
				sliderText.text = TempLevel + "/" + ThisTaskData.T_count.ToString ();
			}
			break;
                //SERVE Task
		case 7:
			if(ThisTaskData.T_count != 0)
			{
				int TempboosterCount = 0;
				// Type 7 reads only the first item ID, so further entries in T_ItemID are not
				// counted.
				TempboosterCount = meGameController.getInstance.getboosterServeCount(ThisTaskData.T_ItemID [0]);
				tempBarValue = TempboosterCount *100 / ThisTaskData.T_count;
				sliderValue.value = tempBarValue/100.0f;
				sliderText.text = TempboosterCount +"/"+ ThisTaskData.T_count.ToString();
			}
			break;
		}

	}

	/*Main method to give rewards we use this for both btn and tutorial*/
	public void ClaimRewards()
	{
		// While the tutorial is unfinished, the reward is paid only if meFTUEController accepts a
		// click on the Claim object by name; otherwise only the save at the end runs. Both
		// branches then do the same work in the same order.
		if(meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
		{
			if(meFTUEController.getInstance.checkForButtonClick(Claim.name))
			{
				if (meGameController.playerData.audioSettings.Sfx)
				{
					meAudioController.instance.aData.mainSource.PlayOneShot (
						meAudioController.instance.aData.TaskClaimed
					);
				}

				UIRoot.root.levelSelection.disableImage2.SetActive (false);
				// The coin amount is parsed from CoinText, so the payout is whatever SetTask last
				// wrote there; int.Parse throws if that text is not a whole number.
				UIRoot.root.uiShop.CollectCoinNGem (
					int.Parse (CoinText.text), 1, Claim.transform.position, true
				);
				meGameController.getInstance.TotalPlayer_XP += int.Parse (XpText.text);
				
				// XP is added before getXPlevel runs, so the level check sees the new total.
				meGameController.getInstance.getXPlevel ();
				// The effect is configured while inactive and reactivated before Init, so its
				// target, speed and move flag are all set before it starts moving toward the
				// shared XP display.
				GameObject temp = welmeVanController.PlayEffects (
					"ME_VFX_XPCollection", new Vector3 (Claim.transform.position.x, Claim.transform.position.y, 0)
				);
				temp.SetActive (false);
				temp.transform.localPosition = new Vector3 (
					Claim.transform.position.x, Claim.transform.position.y, 0
				);
				meStarCollection inGameStar = temp.GetComponent<meStarCollection> ();
				inGameStar._target = meUIReferences.instance.commomXP_Anim.gameObject;
				inGameStar.speed = 1;
				inGameStar.StartVFXMove = true;
				temp.SetActive (true);
				inGameStar.Init ();

				// Marks the task as claimed, state 3, in the cuisine stack under this card's
				// index.
				meGameController.getInstance.CurrentCusineStack.
				SetTaskState (taskdetails.cardIndex, 3);
			
				StartCoroutine (UpdateTaskList ());
				// Disabling the button blocks a second payout during the half second before the
				// card hides.
				Claim.GetComponent<Button> ().interactable = false;
			
				string ScreenName = meGameController.instance.screenstate.ToString ();
				// The analytics task ID is the current XP index plus one, not the card index.
				int taskID = meGameController.instance.currentXpIndex + 1;
				int levelP = meGameController.playerData.lastlevelplayed;
				string userID = meGameController.playerData.userID;
			
				meAnalyticsManager.instance.
				Set_Task_claimed (
					taskID,
					meCuisineController.instance.selectedCuisineController.cuisineId,
					ScreenName, levelP, ThisTaskData.description, userID
				);
			}
		}
		else
		{
			if (meGameController.playerData.audioSettings.Sfx)
			{
				meAudioController.instance.aData.mainSource.PlayOneShot (
					meAudioController.instance.aData.TaskClaimed
				);
			}

			UIRoot.root.uiShop.CollectCoinNGem (
				int.Parse (CoinText.text), 1, Claim.transform.position, true
			);
			UIRoot.root.levelSelection.disableImage2.SetActive (false);
			meGameController.getInstance.TotalPlayer_XP += int.Parse (XpText.text);
			
			meGameController.getInstance.getXPlevel ();

			GameObject temp = welmeVanController.PlayEffects ("ME_VFX_XPCollection", new Vector3 (
				Claim.transform.position.x, Claim.transform.position.y, 0
				)
			);
			temp.SetActive (false);
			temp.transform.localPosition = new Vector3 (Claim.transform.position.x, Claim.transform.position.y, 0);

			temp.GetComponent<meStarCollection> ()._target = meUIReferences.instance.commomXP_Anim.gameObject;
			temp.GetComponent<meStarCollection> ().speed = 1;
			temp.GetComponent<meStarCollection> ().StartVFXMove = true;
			temp.SetActive (true);
			temp.GetComponent<meStarCollection> ().Init ();

			meGameController.getInstance.CurrentCusineStack.
			SetTaskState (taskdetails.cardIndex, 3);
			
			StartCoroutine (UpdateTaskList ());
			Claim.GetComponent<Button> ().interactable = false;
			
			string ScreenName = meGameController.instance.screenstate.ToString ();
			int taskID = meGameController.instance.currentXpIndex + 1;
			int levelP = meGameController.playerData.lastlevelplayed;
			string userID = meGameController.playerData.userID;
			
			meAnalyticsManager.instance.Set_Task_claimed (
				taskID,
				meCuisineController.instance.selectedCuisineController.cuisineId,
				ScreenName, levelP, ThisTaskData.description, userID
			);
		}

		// Runs on every call, including tutorial clicks that were not accepted.
		meGameController.getInstance.Save ();
	}

	/// <summary>
	/// Lets the claim animation run for half a second, then hides the card, clears the animator
	/// flag and asks UITasks to rebuild its grid.
	/// </summary>
	IEnumerator UpdateTaskList()
	{
		claimedAnim.SetBool("taskClaim", true);
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
		claimedAnim.SetBool("taskClaim", false);
		UITasks.instance.updateGridBase();
	}
}
