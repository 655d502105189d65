// Stand-in for the Spine runtime (Spine.Unity): SkeletonAnimation, a SkeletonRenderer whose
// AnimationState advances each frame by the scaled frame time.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>A skeleton that plays animations on its AnimationState.</summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized]
        private Spine.AnimationState stateInstance;

        public Spine.AnimationState state => stateInstance ??= new Spine.AnimationState(EventsOf);

        public Spine.AnimationState AnimationState => state;

        private void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
