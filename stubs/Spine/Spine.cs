// Stand-in for the Spine runtime (not the real library; the real one is a skeletal animation
// renderer): a skeleton that holds its alpha, and an animation state that records which animation
// plays and raises End once a non-looping one has played its length. Only what src/ calls.
// SkeletonAnimation lives in namespace Spine (Ghost.cs imports only `Spine`); its base
// SkeletonRenderer is in Spine.Unity, which JumpScare.cs also imports.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        /// <summary>The whole skeleton's alpha.</summary>
        public float a = 1f;
    }

    /// <summary>One animation playing on one track.</summary>
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string AnimationName { get; internal set; }
        public bool Loop { get; internal set; }
        /// <summary>Seconds played so far.</summary>
        public float Time { get; internal set; }
        internal bool ended;
    }

    public delegate void StartEndDelegate(AnimationState state, int trackIndex);

    public class AnimationState
    {
        readonly SkeletonAnimation owner;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        bool ticking;

        /// <summary>Raised once when a non-looping animation has played its length.</summary>
        public event StartEndDelegate End;

        internal AnimationState(SkeletonAnimation owner) { this.owner = owner; }

        /// <summary>Plays animationName on trackIndex from its start, replacing what played there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
            tracks[trackIndex] = entry;
            if (!ticking) { ticking = true; EngineHost.Tick += Advance; }
            return entry;
        }

        internal TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null;

        // Time passes only while the component is active and enabled, as Spine updates in Update.
        // Stops listening once the component is destroyed.
        void Advance(float dt)
        {
            if (owner == null) { EngineHost.Tick -= Advance; ticking = false; return; }
            if (!owner.isActiveAndEnabled) return;
            foreach (TrackEntry e in new List<TrackEntry>(tracks.Values))
            {
                e.Time += dt;
                if (e.Loop || e.ended || e.Time < owner.AnimationLength) continue;
                e.ended = true;
                End?.Invoke(this, e.TrackIndex);
            }
        }
    }

    public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
    {
        /// <summary>How long every animation lasts here (the real one reads it from the skeleton data).</summary>
        public float AnimationLength = 1f;

        public AnimationState state;

        public SkeletonAnimation() { state = new AnimationState(this); }

        /// <summary>
        /// The animation on track 0; empty (as Unity serializes an unset string) until one is set.
        /// </summary>
        public string AnimationName => state.GetCurrent(0)?.AnimationName ?? string.Empty;
    }
}

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton = new Skeleton();
    }
}
