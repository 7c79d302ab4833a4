using UnityEngine;

/// <summary>
/// Editor asset with the game-wide tuning: customers, patience bands, tips, scoring and the
/// result screen's timing.
/// </summary>
public class GlobalConfig : ScriptableObject
{
    [Header("Customers")]
    public CustomerConfig[] customerConfig;
    public float customerMoveIn_Speed;
    public float customerMoveOut_Speed;

    [Header("Patience")]
    // Bands from the highest patience to the lowest; each band starts at its minPercentage.
    public CustomerPatienceConfig[] customerPatience;
    public float patienceMultiplier;
    public float premiumOrderPatienceTime;

    [Header("Tips and score")]
    public TipBehaviour[] tipBehaviour;
    public float scoreMultiplier;

    [Header("Result screen delays (seconds)")]
    public float resultSequenceDelay;
    public float resultStartStarsDelay;
    public float resultStarsDelay;
    public float resultExtraCoinsDelay;
    public float resultTotalCountDelay;
    public float resultTotalCoinDelay;
}
