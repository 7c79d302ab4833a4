/*
 * Tracks a fixed set of seats, hands out free ones, clears them, and credits payouts that were
 * left uncollected. Seat holds one seat's transforms, occupancy flag, payout and delivery box.
 * CusPayout holds the coin, tip, time-bonus and XP amounts and shows or hides the coin and tip
 * objects. Seat lookups scan references from index 0 and return the first seat whose isOccupied is
 * false, so the lowest free index wins. ResetSeat empties every seat, while
 * checkNonCollected_coins is a coroutine that credits still-visible coins one seat per quarter
 * second and flies effects toward the HUD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class meCustomerSeatReference : MonoBehaviour
{
    /// <summary>
    /// Seats in search order; the scanning lookups below walk this array from index 0 and report no
    /// seat when it is empty.
    /// </summary>
    public Seat[] references;

    public Transform exitRef;

    /// <summary>
    /// Returns true as soon as one seat is free, and false when every seat is occupied or the array
    /// is empty.
    /// </summary>
    public bool isAvailable()
    {
        for (int i = 0; i < references.Length; i++)
        {
            if (!references[i].isOccupied)
            {
                return true;
            }

        }

        return false;
    }



    /// <summary>
    /// Returns the first free seat in array order, or null when every seat is taken.
    /// </summary>
    public Seat isAvailable(int k)
    {
        for (int i = 0; i < references.Length; i++)
        {
            if (!references[i].isOccupied)
            {
                return references[i];
            }

        }

        return null;

    }

    /// <summary>
    /// First free seat in array order, or null; with seats 0 and 1 occupied and seat 2 free, it
    /// returns seat 2.
    /// </summary>
    public Seat getAvailableSeat()
    {
        for (int i = 0; i < references.Length; i++)
        {
            if (!references[i].isOccupied)
            {
                return references[i];
            }

        }

        return null;

    }

    /// <summary>
    /// Picks one index with the integer Random.Range, whose upper bound is exclusive, so any of the
    /// Length seats can come up. If that seat is taken, it falls back to the first free seat, so
    /// lower indices are favoured and the result is null when none is free. The array must hold at
    /// least one seat, because Range(0, 0) yields 0 and that index is read directly.
    /// </summary>
    public Seat getRandomSeatLocation()
    {
        int tempSelection = UnityEngine.Random.Range(0, references.Length);
        if (!references[tempSelection].isOccupied)
        {
            return references[tempSelection];
        }
        return getAvailableSeat();

    }


    /// <summary>
    /// Returns every seat to its empty state by clearing its payout, marking it free and hiding its
    /// delivery box along with the box's first child.
    /// </summary>
    public void ResetSeat()
    {
        for (int i = 0; i < references.Length; i++)
        {
            // CusPayout is a struct, but the call goes through the field stored in the Seat
            // object, so the zeroed amounts persist. reset needs the mepayoutCollector on tRef so
            // it can also clear that collector's Collected flag.
            references[i].payOut.reset(references[i].tRef.GetComponent<mepayoutCollector>());
            references[i].isOccupied = false;


            references[i].DeliveryGuyBox.gameObject.SetActive(false);
            // The child's own active flag is cleared too, so reactivating the box alone does not
            // bring this child back.
            references[i].DeliveryGuyBox.transform.GetChild(0).gameObject.SetActive(false);


        }

    }


    /// <summary>
    /// Visits each seat in order and credits any payout whose coin is still active in the
    /// hierarchy. It waits 0.25 seconds after every seat, whether or not that seat had a coin, so
    /// four seats take about one second.
    /// </summary>
    public IEnumerator checkNonCollected_coins()
    {

        for (int i = 0; i < references.Length; i++)
        {
            if (references[i].payOut.coin.activeInHierarchy)
            {

                // HUD star counts are updated only when the runtime time-bonus flag is on; XP
                // below is credited either way.
                if (meGameController.getInstance.addTimeBonus_Runtime)
                {
                    UIRoot.root.hud.UpdateStars(references[i].payOut.coinEarned, references[i].payOut.tipEarned, references[i].payOut.timeBonusEarned);
                }


                // XP is added before getXPlevel so the level is recomputed from the new total.
                meGameController.getInstance.TotalPlayer_XP += references[i].payOut.xpEarned;
                meGameController.getInstance.getXPlevel();
                // Read before the tip is hidden, because once the next lines hide it
                // activeInHierarchy would be false and the XP effect would never play.
                bool tipWasActive = references[i].payOut.tip.activeInHierarchy;
                references[i].payOut.coin.gameObject.SetActive(false);
                references[i].payOut.tip.gameObject.SetActive(false);


                // The effect is deactivated, placed 1.51 units above the coin and reactivated only
                // after its target, speed and move flag are set, so Init starts the flight with
                // those values.
                GameObject starVFX = welmeVanController.PlayEffects("Star_Collection_VFX", new Vector3(references[i].payOut.coin.transform.position.x,
                                                                                                    references[i].payOut.coin.transform.position.y + 1.51f,
                                                                                                    references[i].payOut.coin.transform.position.z));
                starVFX.SetActive(false);
                starVFX.transform.localPosition = new Vector3(references[i].payOut.coin.transform.position.x,
                                                              references[i].payOut.coin.transform.position.y + 1.51f,
                                                            references[i].payOut.coin.transform.position.z);

                meStarCollection s1 = starVFX.GetComponent<meStarCollection>();

                // The star flies toward the HUD coin animation object.
                s1._target = meUIReferences.instance.gameCoin_Anim.gameObject;

                s1.speed = 1f;
                s1.StartVFXMove = true;
                starVFX.SetActive(true);
                s1.Init();


                if (tipWasActive)
                {
                    references[i].payOut.coin.gameObject.SetActive(false);

                    // When a tip had been showing, a second effect rises from the tip's position
                    // and flies toward the HUD XP animation instead.
                    GameObject xpVFX = welmeVanController.PlayEffects("ME_VFX_XPCollection", new Vector3(references[i].payOut.tip.transform.position.x,
                                                                                                      references[i].payOut.tip.transform.position.y + 1.51f,
                                                                                                      references[i].payOut.tip.transform.position.z));
                    xpVFX.SetActive(false);
                    xpVFX.transform.localPosition = new Vector3(references[i].payOut.tip.transform.position.x,
                                                                references[i].payOut.tip.transform.position.y + 1.51f,
                                                                references[i].payOut.tip.transform.position.z);

                    meStarCollection s2 = xpVFX.GetComponent<meStarCollection>();

                    s2._target = meUIReferences.instance.gameXp_Anim.gameObject;

                    s2.speed = 1f;
                    s2.StartVFXMove = true;
                    xpVFX.SetActive(true);
                    s2.Init();
                }

                // Refreshes the displayed totals once per credited seat; the collection sound
                // plays only if sound effects are on in the saved settings.
                UIRoot.root.UpdateCoinsNGems();
                if (meGameController.playerData.audioSettings.Sfx)
                {
                    meAudioController.instance.PlayAudio(meAudioController.instance.aData.CoinCollection);
                }
            }
            yield return new WaitForSeconds(0.25f);

        }
    }
}

/// <summary>
/// Per-seat data set in the inspector: tRef carries the mepayoutCollector used by ResetSeat,
/// isOccupied is what every lookup above tests, and payOut holds what the occupant earned.
/// </summary>
[System.Serializable]
public class Seat
{
    public Transform tRef;
    public Transform exitRef;
    public bool isOccupied;
    public CusPayout payOut;

    [Space(10f)]
    [Header("Booster Elements")]
    public GameObject BlastParticle;

    public meCustomer AssignedDeliveryGuy;

    public meAnimationEvents DeliveryGuyBox;
}




/// <summary>
/// A value type embedded in Seat, so copying payOut into a local and changing the copy leaves the
/// seat untouched; changes have to go through the Seat field, as ResetSeat does.
/// </summary>
[System.Serializable]
public struct CusPayout
{
    public GameObject coin;
    public GameObject tip;
    [Space(5)]
    public CustomerPatienceConfig.Patience patienceLevel;
    public Spine.Unity.SkeletonAnimation tipAnimation;
    [Space(5)]
    public int coinEarned;
    public int tipEarned;
    public int timeBonusEarned;

    public int xpEarned;




    /// <summary>
    /// Always plays the coin-generation sound, then shows the coin, and shows the tip too when
    /// tipEarned is above zero. With i left at 0, the tip animation is chosen by name from the
    /// patience level. Any other i picks by position in the skeleton's animation list instead:
    /// index 2 for High and index 1 for Medium and Low. A patience value outside these three cases
    /// leaves the tip's current animation running.
    /// </summary>
    public void Activate(int i = 0)
    {
        meAudioController.instance.PlayAudio(meAudioController.instance.aData.CoinGeneration);

        if (i == 0)
        {
            coin.SetActive(true);
            if (tipEarned > 0)
            {
                tip.SetActive(true);
                switch (patienceLevel)
                {
                    case CustomerPatienceConfig.Patience.High:
                        tipAnimation.AnimationState.SetAnimation(0, "HighTipAnim", false);
                        break;
                    case CustomerPatienceConfig.Patience.Medium:
                        tipAnimation.AnimationState.SetAnimation(0, "MediumTipAnim", false);
                        break;
                    case CustomerPatienceConfig.Patience.Low:
                        tipAnimation.AnimationState.SetAnimation(0, "LowTipAnim", false);
                        break;
                }
            }
        }
        else
        {
            coin.SetActive(true);
            if (tipEarned > 0)
            {
                tip.SetActive(true);
                switch (patienceLevel)
                {

                    case CustomerPatienceConfig.Patience.High:
                        tipAnimation.AnimationState.SetAnimation(0, tipAnimation.state.Data.skeletonData.Animations.Items[2].name, false);
                        break;
                    case CustomerPatienceConfig.Patience.Medium:
                        tipAnimation.AnimationState.SetAnimation(0, tipAnimation.state.Data.skeletonData.Animations.Items[1].name, false);
                        break;
                    case CustomerPatienceConfig.Patience.Low:
                        tipAnimation.AnimationState.SetAnimation(0, tipAnimation.state.Data.skeletonData.Animations.Items[1].name, false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Hides both objects, clears the collector's Collected flag and zeroes all four amounts, so a
    /// later checkNonCollected_coins pass finds nothing to credit for this seat.
    /// </summary>
    public void reset(mepayoutCollector mpc)
    {
        coin.SetActive(false);
        tip.SetActive(false);

        mpc.Collected = false;

        coinEarned = 0;
        xpEarned = 0;
        tipEarned = 0;
        timeBonusEarned = 0;

    }
}
