/*
 * A station slot that can be locked or unlocked and plays a one-time unlock animation. Lock(false)
 * disables input and shows the lock. Lock(true) makes the slot usable. If the slot's saved
 * tabletop flag is still false, Lock(true) also runs StartLockAnim and then DisableLockIcon, which
 * set that flag and save the game so the animation does not play again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class meContainer : meContainerBase
{

    /// <summary>
    /// The lock object.
    /// </summary>
    public GameObject lockObject;


    /// <summary>
    /// The slot I.
    /// </summary>
    public int SlotID;

    /// <summary>
    /// The station I.
    /// </summary>
    public int StationID;

    /// <summary>
    /// Holds the last value passed to Lock.
    /// </summary>
    bool isActive;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
    }

    public Sprite Active, deactive;
    public SpriteRenderer StationRenderer;
    public meAnimationEvents AE;

    public void ResetObjectReference()
    {
        ItemHolding = null;
    }

    public bool cookedProductAssembly; //For customer waiting checking

    /// <summary>
    /// Passing true unlocks the slot: collider on, lock hidden, Active sprite. Passing false
    /// reverses all three.
    /// </summary>
    public void Lock(bool say)
    {
        GetComponent<PolygonCollider2D>().enabled = say;
        lockObject.SetActive(!say);

        isActive = say;

        if (isActive)
        {
            StationRenderer.sprite = Active;

        }
        else
        {
            StationRenderer.sprite = deactive;

        }
        
        // Slot 0 never gets the unlock animation. For cuisine ids up to 1, the flag table depends
        // on StationID: 1 uses Pavtable, 2 uses MasalaPav, and other ids use none. For other
        // cuisines Pavtable is always used. The chosen table must have an entry at SlotID.
        if (SlotID > 0)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId <= 1)
            {
                switch (StationID)
                {
                    case 1:
                        if (meGameController.getInstance.CurrentCusineStack.Pavtable != null)
                        {
                            if (!meGameController.getInstance.CurrentCusineStack.Pavtable[SlotID].tabletop && isActive)
                            {
                                // The lock is shown again so the animation starts from it.
                                // StartLockAnim hides it after 1.5 s.
                                StartCoroutine(StartLockAnim());
                                lockObject.SetActive(true);
                            }

                            else
                            { AE.gameObject.SetActive(false); }
                        }


                        break;

                    case 2:
                        if (meGameController.getInstance.CurrentCusineStack.MasalaPav != null)
                        {

                            if (!meGameController.getInstance.CurrentCusineStack.MasalaPav[SlotID].tabletop && isActive)
                            {
                                StartCoroutine(StartLockAnim());
                                lockObject.SetActive(true);
                            }

                            else
                            { AE.gameObject.SetActive(false); }
                        }


                        break;

                    default:

                        break;

                }
            }
            else
            {
                if (meGameController.getInstance.CurrentCusineStack.Pavtable != null)
                {

                    if (!meGameController.getInstance.CurrentCusineStack.Pavtable[SlotID].tabletop && isActive)
                    {
                        StartCoroutine(StartLockAnim());
                        lockObject.SetActive(true);
                    }

                    else
                    { AE.gameObject.SetActive(false); }
                }
            }
        }


    }

    /// <summary>
    /// Runs 2 s after the effect appears, so the whole sequence takes 3.5 s from Lock. On cuisine
    /// ids up to 1, a StationID other than 1 or 2 sets no flag, but the effect is still hidden and
    /// the game saved.
    /// </summary>
    IEnumerator DisableLockIcon()
    {
        yield return new WaitForSeconds(2f);

        if (meCuisineController.instance.selectedCuisineController.cuisineId <= 1)
        {
            switch (StationID)
            {
                case 1:
                    meGameController.getInstance.CurrentCusineStack.Pavtable[SlotID].tabletop = true;

                    break;

                case 2:
                    meGameController.getInstance.CurrentCusineStack.MasalaPav[SlotID].tabletop = true;

                    break;

            }
        }
        else
        {
            meGameController.getInstance.CurrentCusineStack.Pavtable[SlotID].tabletop = true;
        }

        AE.gameObject.SetActive(false);

        meGameController.getInstance.Save();
    }
    IEnumerator StartLockAnim()
    {

        // After 1.5 s the lock is swapped for the AE effect and the 2 s wait begins. The unlock
        // sound plays only when sound effects are on.
        yield return new WaitForSeconds(1.5f);

        lockObject.SetActive(false);
        AE.gameObject.SetActive(true);
        StartCoroutine(DisableLockIcon());


        if (meGameController.playerData.audioSettings.Sfx)
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.Lock3Stars);


    }
}
