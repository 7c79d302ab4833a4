/*
 * Handlers for coin, XP and gem pickups. Each play method sets an animator's Play bool and, when
 * its collecting flag is set, applies pending values to the HUD or player data. In-game coin, tip
 * and bonus amounts wait in three parallel lists read from index 0, as do XP value, max and level.
 * Each call consumes one entry from every list in the group and clears the flag once the group is
 * empty, so callers must add one entry to each list before setting the flag. instance is set in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class meUIReferences : MonoBehaviour
{
    public Animator commomCoin_Anim;
    public Animator gameCoin_Anim;
    public Animator commomXP_Anim;
    public Animator gameXp_Anim;
    public Animator commonGem_Anim;
    [HideInInspector]
    public  bool collecting;       //Updating Coins
    public  bool InGameCollecting;
    public  bool InXPCollecting;
    public bool collectingGem;
    [HideInInspector]
    public  int Coinstocollect;
    public int Gemstocollect;
    /// <summary>
    /// These three lists must stay the same length, since each call indexes all three at 0.
    /// </summary>
    public List<int> InGameCoinsToCollect = new List<int>();
    public List<int> InGameTipToCollect = new List<int>();
    public List<int> InGameBonusToCollect = new List<int>();

    /// <summary>
    /// Parallel XP queue; the same length rule applies.
    /// </summary>
    public List<int> InGameXPValue = new List<int>();
    public List<int> InGameMaxXP = new List<int>();
    public List<int> InGameXPLevel = new List<int>();


    public static meUIReferences instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void playGameCoin()
    {
        if (gameCoin_Anim.gameObject.activeSelf)
        {
            gameCoin_Anim.SetBool("Play",true);

        }
        if (collecting)
        {
            if (commomCoin_Anim.gameObject.activeSelf)
            {
                commomCoin_Anim.SetBool("Play",true);
            }
            // Marks the reward at the current XP index as received in player data.
            meGameController.playerData.rewardCheck[meGameController.getInstance.currentXpIndex] = true;
            // The chest unlock runs only once per chest sequence, because the flag is cleared
            // right after it.
            if (UIRoot.root.levelSelection.chestSequence)
            {
                ChestUnlockCheck();
                UIRoot.root.levelSelection.chestSequence = false;
            }
            UIRoot.root.UpdateCoinsNGems();
            collecting = false;
        }
        // Trace: coins [10,20], tips [1,2], bonus [0,5]. The first call shows (10,1,0) and leaves
        // one entry per list with the flag still set. The second call shows (20,2,5), empties the
        // lists and clears the flag.
        if (InGameCollecting)
        {
            {
                UIRoot.root.hud.UpdateStars(InGameCoinsToCollect[0], InGameTipToCollect[0], InGameBonusToCollect[0]);
                InGameCoinsToCollect.RemoveAt(0);
                InGameTipToCollect.RemoveAt(0);
                InGameBonusToCollect.RemoveAt(0);
                if (InGameCoinsToCollect.Count == 0)
                {
                    InGameCollecting = false;
                }
            }
        }
        // Saves on every call, even when no flag was set.
        meGameController.getInstance.Save();

    }

    public void playGameXp()
    {
        if (gameXp_Anim.gameObject.activeSelf)
        {
            gameXp_Anim.SetBool("Play", true);
        }
        // Same dequeue pattern as the coin group: one XP entry per call, and the flag is cleared
        // when the lists are empty.
        if (InXPCollecting)
        {
            UIRoot.root.hud.SetXPText(InGameXPValue[0], InGameMaxXP[0], InGameXPLevel[0]);
            InGameXPValue.RemoveAt(0);
            InGameMaxXP.RemoveAt(0);
            InGameXPLevel.RemoveAt(0);
            if (InGameXPValue.Count == 0)
            {
                 InXPCollecting = false;
            }
        }
        meGameController.getInstance.Save();
    }
    public void playCommonGem()
    {
        // Gems are applied and saved only while collectingGem is set; otherwise this method does
        // nothing.
        if (collectingGem)
        {

            if (commonGem_Anim.gameObject.activeSelf)
            {
                commonGem_Anim.SetBool("Play", true);
            }
            UIRoot.root.UpdateCoinsNGems();
            meGameController.getInstance.Save();
            collectingGem = false;
        }
    }
    public void ChestUnlockCheck()
    {
        int index = -1;
        // Unlocks the chest of the level before currentLevel, for example currentLevel 3 unlocks
        // levelInfo[2]; currentLevel 0 maps to levelInfo[0].
        if (meGameController.playerData.currentlevel.currentLevel > 0)
        {
            index = meGameController.playerData.currentlevel.currentLevel - 1;
            meGameController.getInstance.CurrentCusineStack.levelInfo[index].isChestUlocked = true;
        }
        else
        {
            index = meGameController.playerData.currentlevel.currentLevel;
            meGameController.getInstance.CurrentCusineStack.levelInfo[index].isChestUlocked = true;
        }
    }
}
