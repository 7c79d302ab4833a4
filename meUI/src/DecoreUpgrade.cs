/*
 * Holds the serializable settings for one decor upgrade step: cost, time, XP, gem costs, customer,
 * patience and tip values, and two display flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DecoreUpgrade
{
	public meCurrency upgradeCost = new meCurrency();

	public int upgradeTime;

	public int xpGainOnUpgrade;

	public int OneTimeFinishThroughGems;

	public int extraCustomer;

	public int customerPatience;

	public int tipAmount;

	public int tipTime;

	public int finishGemsCost;

	public bool showExtraFieldCustomer;

	public bool showExtraFieldTip;
}
