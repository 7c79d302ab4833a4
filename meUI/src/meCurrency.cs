/*
 * Serializable records for the game's economy. meCurrency holds current coins, gems and XP plus
 * earned and spent totals. meCuisineStatsData holds per-cuisine bonuses such as wait time, tips
 * and cook-time reduction. meItemUpgrade and meKitchenUpgrade describe an upgrade's cost, new
 * image and gains.
 */
using UnityEngine;

[System.Serializable]
public class meCurrency {

	public int _coins;
	public int	_gems;
	public int	_xp;

	public int _coinsTotalEarned;
	public int _gemsTotalEarned;
	public int	_coinsSpent;
	public int	_gemsSpent;

	/// <summary>
	/// The earned totals are not assigned here, but they start at 0 like any int field.
	/// </summary>
	public meCurrency(){
		this._coins = 0;
		this._gems = 0;
		this._xp = 0;
		this._coinsSpent = 0;
		this._gemsSpent = 0;
	}
}

[System.Serializable]
public class meCuisineStatsData
{
	public float 	_custWaitTime;
	public int  	_tipAmount;
	public int  	_tipTime;
	public int 		_extraCustomers;
	public int  	_gainOnUpgrade;
	public float 	_cookTimeDec;

	/// <summary>
	/// Every stat starts at zero, so a new record adds no bonus until values are filled in.
	/// </summary>
	public meCuisineStatsData()
	{
		this._custWaitTime 	= 0;
		this._tipAmount 	= 0;
		this._tipTime 		= 0;
		this._extraCustomers = 0;
		this._gainOnUpgrade = 0;
		this._cookTimeDec = 0;
	}
}

[System.Serializable]
public class meItemUpgrade{
	[Tooltip ("Upgrade Information of Items")]public int itemId;
	[Tooltip ("Currency Requird to upgrade")]public meCurrency currencyToUpgrade;
	[Tooltip ("After Upgrade Image")]public Texture2D upgradeImage;
	[Tooltip ("One time XP Gain After Upgrade")]public meCurrency currencyGainOnUpgrade;
	[Tooltip ("Serving Xp Impact after upgrade")]public int servingXpGain;
    [Tooltip("Level Unlock condition")] public int unlocksAt;
    /// <summary>
    /// Creates both currency objects, so cost and gain are not null on a new instance.
    /// </summary>
    public meItemUpgrade(){
		this.currencyToUpgrade = new meCurrency();
		this.currencyGainOnUpgrade = new meCurrency();
	}
}

[System.Serializable]
public class meKitchenUpgrade{
	public meCurrency amoutToUpgrade;
	public Texture2D upgradeImage;
	public int oneTimeXpGain;
	public float cookingTime;
	public float burningTime;
}
