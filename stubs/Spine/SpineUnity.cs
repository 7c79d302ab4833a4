// Stand-in for the Spine runtime's Unity components (namespace Spine.Unity), renderers that draw
// nothing. Each holds its skeleton data's animation names (animationNames, set by the scene
// table) and an animation state that its Update, which the player loop calls each frame, runs
// on by Time.deltaTime. The state is made on first use, from the names held then; a clone
// (Instantiate copies every field of an engine component) makes its own.
using System;
using UnityEngine;

namespace Spine.Unity
{
    // Marks a field that names an animation; it changes nothing here.
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        // The animations of the skeleton data, in its order.
        public string[] animationNames = new string[0];

        readonly Skeleton skeletonInstance = new Skeleton();

        public Skeleton skeleton
        {
            get { return skeletonInstance; }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        // The animation the inspector starts, looping, on track 0.
        [SerializeField]
        string _animationName;

        [NonSerialized]
        AnimationState animationState;

        public AnimationState AnimationState
        {
            get
            {
                if (animationState == null || animationState.owner != (object)this)
                {
                    animationState = new AnimationState(new AnimationStateData(new SkeletonData(animationNames)), this);
                    if (!string.IsNullOrEmpty(_animationName))
                    {
                        animationState.SetAnimation(0, _animationName, true);
                    }
                }
                return animationState;
            }
        }

        public AnimationState state
        {
            get { return AnimationState; }
        }

        // The animation playing on track 0, or null; setting it plays it there, looping.
        public string AnimationName
        {
            get
            {
                TrackEntry entry = AnimationState.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                _animationName = value;
                if (animationState != null && animationState.owner == (object)this)
                {
                    animationState.SetAnimation(0, value, true);
                }
            }
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        // The animations of the skeleton data, in its order.
        public string[] animationNames = new string[0];

        readonly Skeleton skeleton = new Skeleton();

        [NonSerialized]
        AnimationState animationState;

        public AnimationState AnimationState
        {
            get
            {
                if (animationState == null || animationState.owner != (object)this)
                {
                    animationState = new AnimationState(new AnimationStateData(new SkeletonData(animationNames)), this);
                }
                return animationState;
            }
        }

        public Skeleton Skeleton
        {
            get { return skeleton; }
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
