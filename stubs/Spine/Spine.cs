// Stand-in for the Spine runtime (namespace Spine), a renderer that draws nothing: the animation
// state records the animation set on each track, raises Start when it is set and Complete each
// time the track's time has run a fixed length (AnimationLength, simulated seconds; a looping track
// at each loop, a single one once). Its owner component advances it each frame.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        // Public here, as the game reads it; the runtime keeps it internal.
        public string name;

        public Animation(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }

    public class ExposedList<T>
    {
        public T[] Items;

        public ExposedList(T[] items)
        {
            Items = items;
        }
    }

    public class SkeletonData
    {
        public ExposedList<Animation> Animations;

        public SkeletonData(IEnumerable<string> animationNames)
        {
            List<Animation> animations = new List<Animation>();
            foreach (string animationName in animationNames)
            {
                animations.Add(new Animation(animationName));
            }
            Animations = new ExposedList<Animation>(animations.ToArray());
        }
    }

    public class AnimationStateData
    {
        // Public here, as the game reads it; the runtime keeps it internal.
        public SkeletonData skeletonData;

        public AnimationStateData(SkeletonData skeletonData)
        {
            this.skeletonData = skeletonData;
        }
    }

    // Poses are not drawn, so setting them up does nothing.
    public class Skeleton
    {
        public void SetToSetupPose()
        {
        }

        public void SetBonesToSetupPose()
        {
        }

        public void SetSlotsToSetupPose()
        {
        }
    }

    public class TrackEntry
    {
        internal readonly bool loop;
        internal float time;
        internal bool completed;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            this.loop = loop;
        }

        public Animation Animation { get; private set; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        // The length of every animation, in simulated seconds.
        internal const float AnimationLength = 1f;
        const float Slack = 1e-4f;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;

        // The component whose state this is.
        internal readonly object owner;

        internal AnimationState(AnimationStateData data, object owner)
        {
            Data = data;
            this.owner = owner;
        }

        public AnimationStateData Data { get; private set; }

        // An animation the skeleton data does not list plays under its name all the same.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = null;
            foreach (Animation item in Data.skeletonData.Animations.Items)
            {
                if (item.name == animationName)
                {
                    animation = item;
                    break;
                }
            }
            TrackEntry entry = new TrackEntry(animation ?? new Animation(animationName), loop);
            tracks[trackIndex] = entry;
            Start?.Invoke(entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            tracks.Remove(trackIndex);
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        internal TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        // Runs each track's time on by delta seconds and raises Complete for each length run. A
        // handler may set or clear tracks; a replaced entry raises nothing more.
        internal void Update(float delta)
        {
            foreach (KeyValuePair<int, TrackEntry> track in new List<KeyValuePair<int, TrackEntry>>(tracks))
            {
                TrackEntry entry = track.Value;
                // Ends are counted with a little slack, so that 60 frames of 1/60 s make a second.
                float before = entry.time + Slack;
                entry.time += delta;
                if (entry.loop)
                {
                    int loops = (int)((entry.time + Slack) / AnimationLength) - (int)(before / AnimationLength);
                    for (int i = 0; i < loops && GetCurrent(track.Key) == entry; i++)
                    {
                        Complete?.Invoke(entry);
                    }
                }
                else if (!entry.completed && entry.time + Slack >= AnimationLength)
                {
                    entry.completed = true;
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}
