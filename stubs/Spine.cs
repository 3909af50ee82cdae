// Stand-in for the Spine animation runtime: a plain replacement, not Spine. Nothing is drawn; a
// track only keeps the animation's name and time, and every animation loops with one fixed length.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; }
        internal float time;
        public TrackEntry(Animation animation) { Animation = animation; }
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class AnimationState
    {
        const float LoopDuration = 0.5f;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return tracks[trackIndex] = new TrackEntry(new Animation(animationName));
        }

        public TrackEntry GetCurrent(int trackIndex) => tracks.GetValueOrDefault(trackIndex);

        /// <summary>Advances each track; Complete is raised at the end of each loop.</summary>
        public void Update(float delta)
        {
            foreach (TrackEntry entry in tracks.Values.ToList())
            {
                entry.time += delta;
                if (entry.time >= LoopDuration)
                {
                    entry.time -= LoopDuration;
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();

        void Update() => AnimationState.Update(Time.deltaTime);
    }
}
