/*
 * Plays a Spine skeleton's first animation once each time the object is enabled, unless isTipAnim
 * is set. Animationdone is raised when a completed track matches the skeleton's configured
 * AnimationName. OnEnable resets the flag and starts the delayed play; Start subscribes to
 * Complete; OnDisable returns the skeleton to its setup pose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.EventSystems;

public class meAnimationEvents : MonoBehaviour
{
    public SkeletonAnimation anim;
    public bool Animationdone;
    public bool isTipAnim;

    // Use this for initialization
    void Start()
    {
        anim.state.Complete += CustomerSkeleton_state_Complete;
    }
    private void OnEnable()
    {
        Animationdone = false;
        PlayAnim();

    }
    void PlayAnim()
    {
        StartCoroutine(waitTillAnimationState());
    }
    IEnumerator waitTillAnimationState()
    {
        // The first animation is set 0.05 seconds after enabling, not inside OnEnable.
        yield return new WaitForSeconds(0.05f);
        if (!isTipAnim)
        {
            if (anim.AnimationState.Data.skeletonData.Animations.Items[0].name != null)
                anim.state.SetAnimation(0, anim.AnimationState.Data.skeletonData.Animations.Items[0].name, false);
        }
    }
    void OnDisable()
    {
        // Resets bones and slots so the next enable starts from the setup pose.
        anim.skeleton.SetToSetupPose();
    }
    void CustomerSkeleton_state_Complete(TrackEntry trackEntry)
    {

        // A completion whose name differs from anim.AnimationName leaves the flag unchanged, even
        // if it was the first animation.
        if (trackEntry.Animation.Name.Equals(anim.AnimationName))
        {
            Animationdone = true;
        }
    }
}
