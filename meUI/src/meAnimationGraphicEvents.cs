/*
 * Drives a UI Spine chest through animations chosen by their index in the skeleton data: 0 loops
 * as idle, 2 opens, 1 collects and 3 disappears. Opening also switches on the parent's children 2
 * and then 1 on a timer. When the open animation completes, Collecting hides child 1, plays
 * collect and asks level selection to collect the coins. When collect completes, the tracks are
 * cleared, the pose is reset, the level selection chest animator bool is turned off, both children
 * are hidden and Animationdone is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.EventSystems;

public class meAnimationGraphicEvents : MonoBehaviour
{
    public SkeletonGraphic anim;
    public bool Animationdone;
    GameObject Chest;
    public UITaskContent temp;
    // Use this for initialization
    void Start()
    {
        anim.AnimationState.Complete += CustomerSkeleton_state_Complete;
    }
    private void OnEnable()
    {
        // A zero delay defers PlayAnim instead of running it inside OnEnable.
        Invoke("PlayAnim", 0);

    }
    public void PlayAnim()
    {
        // Cleared on every idle restart, so Animationdone only reflects the collect animation
        // finishing after this call.
        Animationdone = false;
        if (anim != null)
        {
            anim.AnimationState.SetAnimation(0, anim.AnimationState.Data.skeletonData.Animations.Items[0].name, true);
        }
    }

    public void OpenAnim()
    {
        anim.AnimationState.SetAnimation(0, anim.AnimationState.Data.skeletonData.Animations.Items[2].name, false);
        // Child 2 turns on 0.2 seconds after opening and child 1 at 0.5 seconds.
        StartCoroutine(OpenChestVFx());
    }

    public void CollectAnim()
    {
        anim.AnimationState.SetAnimation(0, anim.AnimationState.Data.skeletonData.Animations.Items[1].name, false);
    }

    public void DisappearAnim()
    {
        anim.AnimationState.SetAnimation(0, anim.AnimationState.Data.skeletonData.Animations.Items[3].name, false);
    }

    void OnDisable()
    {
    }
    void CustomerSkeleton_state_Complete(TrackEntry trackEntry)
    {
        // The length check keeps the index-2 lookup in range for skeletons with fewer animations.
        if (anim.AnimationState.Data.skeletonData.Animations.Items.Length >= 3)
        {
            if (trackEntry.Animation.Name.Equals(anim.AnimationState.Data.skeletonData.Animations.Items[2].name))
            {
                StartCoroutine(Collecting());
            }
        }

        // The length check keeps the index-1 lookup in range.
        if (anim.AnimationState.Data.skeletonData.Animations.Items.Length >= 2)
        {
            if (trackEntry.Animation.Name.Equals(anim.AnimationState.Data.skeletonData.Animations.Items[1].name))
            {
                // With the tracks cleared and bones and slots back at setup, no animation resumes
                // until PlayAnim or another call sets one.
                anim.AnimationState.ClearTracks();
                anim.Skeleton.SetSlotsToSetupPose();
                anim.Skeleton.SetBonesToSetupPose();
                StartCoroutine(ChestPopOut());
                Animationdone = true;
            }
        }

    }
    public IEnumerator Collecting()
    {
        // Child 1 is hidden after 1 second, then collect plays, and the coin collection request
        // follows 0.2 seconds later.
        yield return new WaitForSeconds(1f);
        transform.parent.transform.GetChild(1).gameObject.SetActive(false);
        CollectAnim();
        StartCoroutine(animateCoins());
    }
    public IEnumerator animateCoins()
    {
        yield return new WaitForSeconds(0.2f);
        UIRoot.root.levelSelection.CollectCoinAfterchest();
    }
    public IEnumerator OpenChestVFx()
    {
        yield return new WaitForSeconds(0.2f);
        transform.parent.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        transform.parent.transform.GetChild(1).gameObject.SetActive(true);
    }
    public IEnumerator ChestPopOut()
    {
        yield return new WaitForSeconds(0.01f);
        UIRoot.root.levelSelection.ChestAnim.SetBool("ChestAnim", false);
        transform.parent.transform.GetChild(2).gameObject.SetActive(false);
        transform.parent.transform.GetChild(1).gameObject.SetActive(false);
    }
}
