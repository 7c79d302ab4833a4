/*
 * Groups the game's audio references in one serializable object with no logic of its own. Every
 * member is a public field set in the Inspector, and [System.Serializable] lets Unity show and
 * save it nested inside whatever component declares a field of this type. The Header attributes
 * only group the fields in the Inspector and change nothing at run time.
 */
using UnityEngine;

/// <summary>
/// The game-wide audio references: the sources sounds play through and the clips for menus,
/// results, boosters and gameplay events.
/// </summary>
[System.Serializable]
public class AudioData
{
    [Header("Sources")]
    public AudioSource mainSource;
    public AudioSource GameEnd_Source;
    public AudioSource resultScreenTextSource;
    /// <summary>
    /// Typed as a GameObject, unlike the three AudioSource fields above, so any scene object can be
    /// assigned here, not only an audio component.
    /// </summary>
    public GameObject GameBG_Main;

    [Header("Music")]
    public AudioClip worldBGClip;
    /// <summary>
    /// The only clip array in the class; its length is set in the Inspector and can be zero.
    /// </summary>
    public AudioClip[] levelSelectBGClip;
    public AudioClip InGameBoosterHypnoTip;

    [Header("UI")]
    public AudioClip buttonClick;
    public AudioClip PriyaPopUp;
    public AudioClip MarketItemUpgrade;
    public AudioClip LevelSelect;
    public AudioClip Lock3Stars;
    public AudioClip ChestAppear;
    public AudioClip ChestOpen;
    public AudioClip ChestReward;
    public AudioClip TaskClaimed;
    public AudioClip TasksMenuOpened;
    public AudioClip XPLevelUp;
    public AudioClip iAPSuccess;
    public AudioClip iAPFailed;

    [Header("Boosters")]
    public AudioClip BoosterEquipping;
    public AudioClip BoosterUnEquipping;
    public AudioClip BoosterPurchased;
    public AudioClip InGameBoosterTakeAway;
    public AudioClip InGameBoosterAssistPriya;

    [Header("Gameplay")]
    public AudioClip Last15sec;
    public AudioClip InGameStarAchieve;
    public AudioClip CustomerFoodOrder;
    public AudioClip CoinCollection;
    public AudioClip CoinGeneration;
    public AudioClip burntFoodClip;
    public AudioClip trashClip;
    public AudioClip rawPlateTap;
    public AudioClip AMItemReady;

    [Header("Level end")]
    public AudioClip GameWin_Clip;
    public AudioClip GameLose_Clip;
    public AudioClip LevelEndStars1;
    public AudioClip LevelEndStars2;
    public AudioClip LevelEndStars3;
    public AudioClip LevelEndCoins;
    public AudioClip LevelEndTips;
    public AudioClip LevelEndTimeBonus;
}
