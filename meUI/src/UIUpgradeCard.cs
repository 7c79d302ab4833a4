/*
 * Drives one market upgrade card. SetCardDetails fills the CardDetails data and thumbnail, and
 * SelectCard shows the card's level and passes the card to the market panel. UpdateCard raises the
 * level, swaps the sprite, records the level with the game controller, notifies task tracking and
 * the market panel, and saves. The upgHighlighter objects mirror the level, with one lit per level
 * reached. OnUpgradeButton and SetCurrentCapacity work on a separate counter, iCurrent, checked
 * against iCoinCost.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIUpgradeCard : MonoBehaviour
{
	public GameObject		root;
	
	public Text			txName;

	public Text		  txDetail;

	public Text			txCoinCost;

	public Text			txUpgradeStatus;

	public Image			imIconMain;

	public Image			imIconNotify;

	public Image lockIcon;
	public Image NewTag;

	MarketCard		dataAppliance;

	UpgradeCardType Enumtype;
	
	int				iCoinCost;
	int                     iCurrent;
	int			iMax;
	int ID;
	int				iCapacity;


	[Space ( 10 )]
	public CardDetails cardDetails;

	public Sprite[] upgradeSprites;
	public Sprite[] thumbnail_Sprites;

	public GameObject Highlighter;
	public GameObject[] upgHighlighter;

	public GameObject unlockSlotIcon;

	public ItemUpgradeStatus itemUpgrade;
	public StationUpgradeStatus stationUpgrade;


	void SetisUpgradedViaAd ( bool vlue ) {
	}

	public int GetID ( ) {
		return ID;
	}

	public void SetCardType ( UpgradeCardType type ) {
		Enumtype = type;
	}

	public bool SetCurrentAppliance ( MarketCard card, int iCurrentLevel, GameObject objAnimation ) {
		return SetCurrentApplianceInfo ( card, iCurrentLevel, objAnimation );
	}

	bool	SetCurrentApplianceInfo ( MarketCard card, int iCurrentLevel, GameObject objAnimation ) {
		Enumtype = UpgradeCardType.ApplianceUpgrade;
		return true;
	}

	public bool	SetCurrentFoodInfo ( meIngredient ingredient, int iCurrentLevel, GameObject objAnimation ) {
		Enumtype = UpgradeCardType.FoodUpgrade;
		return true;
	}

	void	SetDetails ( Enum_Market_Card_Detail detail ) {

		if ( detail == Enum_Market_Card_Detail.MachineSlotUnlock ) {
			txDetail.text = "Unlock additional slot";

		} else if ( detail == Enum_Market_Card_Detail.MoreCoinsOnServe ) {
			txDetail.text = "More coins on serving";

		} else if ( detail == Enum_Market_Card_Detail.SpeedUpCooking ) {
			txDetail.text = "Increase process speed";

		} else if ( detail == Enum_Market_Card_Detail.IncreaseCustomerPatience ) {
			txDetail.text = "Increase all customers' patience";

		} else if ( detail == Enum_Market_Card_Detail.BurnTime ) {
			txDetail.text = "Delay food burning";

		}
	}

	void	SetNotifyIcon ( Sprite sp ) {
		imIconNotify.sprite = sp;

	}

	void	SetAnimation ( GameObject objAnim ) {

	}

	/// <summary>
	/// Counts MachineSlotUnlock upgrades at indices 0 through iCurrent. For example, with iCurrent
	/// 2 and slot unlocks at indices 1 and 3, iCapacity becomes 1. dataAppliance must be non-null.
	/// </summary>
	public void	SetCurrentCapacity ( ) {
		iCapacity = 0;
		for ( int i = 0; i < dataAppliance.upgrades.Length; i++ ) {
			if ( i <= iCurrent && dataAppliance.upgrades[i].CardType == Enum_Market_Card_Detail.MachineSlotUnlock ) 
				iCapacity++;

		}
	}
	
	void	SetCoins ( int value ) {
		iCoinCost = value;
		txCoinCost.text = value.ToString ();   
	}



	bool CheckFullyUpgraded ( ) {
		return false;

	}
	
	public void OnUpgradeButton ( ) {
		// The counter advances only when the player's coins are at least iCoinCost, which within
		// this class only SetCoins assigns.
		if ( hasEnoughCurrencyToUpgrade ( ) ) {
			ReportCardUpgrade ( );
			UpdateUpgradeLevel ( );
			iCurrent++;
			Validate ( );
		}
	}

	/// <summary>
	/// Advances the counter alone, without the coin check or the report that OnUpgradeButton makes.
	/// </summary>
	public void UpdateDuplicateCard ( ) {
		iCurrent++;
	}
	
	bool hasEnoughCurrencyToUpgrade ( )	{
		return meGameController.playerData.playerCurrencyStack._coins >= iCoinCost;		
	}
	
	void Validate ( ) {
	}

	void UpdateUpgradeLevel ( )	{		
	}

	public void UpdateUpgradeOnSlot ( ) {
	}

	public void ReportCardUpgrade () {
	}

	public void SetCardDetails ( Sprite thumbnail, string name, int id, int coincost, int gemcost, int upgLvl, int earningXP, int servingXP, int index ) {

		cardDetails.Thumbnail.sprite	= thumbnail;
		// The market variant of this name is shown without its suffix.
		if ( name.Equals ( "Chai Dispenser_Market" ) ) {
			name = "Chai Dispenser";
		}
		cardDetails.Name				= name;
		cardDetails.ID				= id;
		cardDetails.coinsCost		= coincost;
		cardDetails.gemsCost		= gemcost;
		cardDetails.upgradeLevel	= upgLvl;
		cardDetails.earningXP		= earningXP;
		cardDetails.servingXP		= servingXP;
		cardDetails.cardIndex		= index;

		// The selection highlight is cleared on every fill before the level bars are redrawn.
		Highlighter.SetActive ( false );

		UpdateUpgradeHighlihter ( );

	}

	public void SelectCard ( ) {
		// Only levels 1 and 2 show a "Level n" label; level 0 and level 3 or above clear the text.
		if ( cardDetails.upgradeLevel >= 1 && cardDetails.upgradeLevel < 3 ) {
			int i = cardDetails.upgradeLevel;
			UIRoot.root.marketData.textUpgradeLevel.text = "Level " + i.ToString ( );
		}
		else{
			UIRoot.root.marketData.textUpgradeLevel.text = String.Empty;

		}
		UIRoot.root.marketData.SelectedCard ( this );
	}

	public void NewTagState ( bool state ) {
		NewTag.gameObject.SetActive ( state );
	}

	public Sprite UpdateCard ( UpgradeCardType type ) {
		
		Sprite currentSprite = null;

		// This card name never upgrades: the method returns null without changing or saving
		// anything.
		if ( cardDetails.Name == "Automatic Machine" ) {
			return currentSprite;
		}

		// Cards other than ID 9 show upgradeSprites[level], so the last index caps the level; with
		// 4 sprites the level can rise only from 2 or below, ending at 3. ID 9 shows
		// upgradeSprites[level - 1], so with 4 sprites it can reach level 4.
		if ( cardDetails.ID != 9 ) {
			if ( cardDetails.upgradeLevel < upgradeSprites.Length - 1 ) {
				cardDetails.upgradeLevel++;
				cardDetails.Thumbnail.sprite	= upgradeSprites[cardDetails.upgradeLevel];
				meGameController.getInstance.setUpgradeLevel ( type, cardDetails.ID, cardDetails.upgradeLevel, true );
				UIRoot.root.marketData.GetUpdateDetails ( Enumtype, cardDetails.cardIndex );
				// Every non-appliance type is reported to task tracking as an ingredient upgrade.
				if ( type == UpgradeCardType.ApplianceUpgrade ) {
					TaskConfiguration.getInstance.Task_MarketApplianceUpgrades ( cardDetails.ID );
				}
				else {
					TaskConfiguration.getInstance.Task_MarketIngrediantUpgrades ( cardDetails.ID );
				}
				UpdateUpgradeHighlihter ( );
			}
		}
		else {
			if ( cardDetails.upgradeLevel < upgradeSprites.Length ) {
				cardDetails.upgradeLevel++;
				cardDetails.Thumbnail.sprite		= upgradeSprites[cardDetails.upgradeLevel - 1];
				meGameController.getInstance.setUpgradeLevel ( type, cardDetails.ID, cardDetails.upgradeLevel, true );
				if ( type == UpgradeCardType.ApplianceUpgrade ) {
					TaskConfiguration.getInstance.Task_MarketApplianceUpgrades ( cardDetails.ID );
				}
				else {
					TaskConfiguration.getInstance.Task_MarketIngrediantUpgrades ( cardDetails.ID );
				}
				UIRoot.root.marketData.GetUpdateDetails ( Enumtype, cardDetails.cardIndex );
				UpdateUpgradeHighlihter ( );
			}
		}


		// Reads the sprite arrays at the new level; ID 9 reads its upgrade sprites one index lower,
		// as its thumbnail does.
		currentSprite = thumbnail_Sprites.Length <= 0 ? upgradeSprites[cardDetails.ID != 9 ? cardDetails.upgradeLevel : cardDetails.upgradeLevel - 1] : thumbnail_Sprites[cardDetails.upgradeLevel];

		// Saves even when the level was already at its cap and nothing changed.
		meGameController.getInstance.Save ( );
		return currentSprite;
	}

	public void	unlockCard ( UpgradeCardType type )	{
		// Records the unlock with the game controller under the card's type and ID; the card's own
		// visuals are left unchanged.
		meGameController.getInstance.setUnlockMarket ( type, cardDetails.ID, true );
	}

	/// <summary>
	/// Sets level 0 and shows upgradeSprites[0] for every ID, then refreshes the market panel and
	/// saves.
	/// </summary>
	public Sprite ResetCard ( UpgradeCardType type ) {
		cardDetails.upgradeLevel		= 0;
		cardDetails.Thumbnail.sprite	= upgradeSprites[cardDetails.upgradeLevel];
		UIRoot.root.marketData.GetUpdateDetails ( Enumtype, cardDetails.cardIndex );
		meGameController.getInstance.Save ( );
		UpdateUpgradeHighlihter ( );
		return upgradeSprites[cardDetails.upgradeLevel];
	}


	/// <summary>
	/// Above 0, turns on the first upgradeLevel entries and changes no others, so level 3 lights
	/// entries 0, 1 and 2. At level 0 all entries are turned off.
	/// </summary>
	void UpdateUpgradeHighlihter ( ) {
		if ( cardDetails.upgradeLevel > 0 ) {
			for ( int i = 0; i < cardDetails.upgradeLevel; i++ ) {
				upgHighlighter[i].SetActive ( true );
			}
		}
		else {
			for ( int i = 0; i < upgHighlighter.Length; i++ ) {
				upgHighlighter[i].SetActive ( false );
			}
		}
	}

	public void setLock (bool state) {
		lockIcon.gameObject.SetActive ( state );
	}
}
