/*
 * A serializable holder with no behaviour of its own that groups one popup's UI references (texts,
 * images, buttons, a timer, paired sliders and an animator) so they can be set together in the
 * Unity inspector as a nested field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DecoreStatsPopup
{
    public Text Name;
    public Text XPValue;
    public Image ItemImage;
    public GameObject[] upgradeSlots;
    public Text TimerText;
    public Text CoinsText;
    public Text GemsText;
    public Button upgradeButton;
    public Button upgradeWithGemsButton;
    public Button upgradeWatchVideoButton;
    public meTimer ref_Timer;
    public GameObject Particalesystem;
#pragma warning disable 0649

    /// <summary>
    /// Warning 0649 (field never assigned) is suppressed only from here to the restore directive,
    /// since no code assigns these fields.
    /// </summary>
    public Slider Fill_ExtraClients;
    public Slider Fill_ExtraClients_Upg;
    public Slider Fill_Customer_waitingTime;
    public Slider Fill_Customer_waitingTime_Upg;
    public Slider Fill_TipAmountInc;
    public Slider Fill_TipAmountInc_Upg;
    public Slider Fill_TipTimeInc;
    public Slider Fill_TipTimeInc_Upg;
    public Text OverallPerc;
    public Image OverallFill;
    public Animator DecorAnim;
#pragma warning restore 0649
}
