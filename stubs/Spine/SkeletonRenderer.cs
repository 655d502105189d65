// Stand-in for the Spine runtime (Spine.Unity): SkeletonRenderer, the component holding a skeleton
// and its animation data; with no art, the data is the event keys a scene lists.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>An event key of an animation: the event's name and its time in the one-second animation.</summary>
    [Serializable]
    public class SpineEventKey
    {
        public string animation;
        public string name;
        public float time;
    }

    /// <summary>Holds the skeleton; scenes list the animations' event keys in animationEvents.</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        /// <summary>Event keys per animation name; an animation with none listed has no events.</summary>
        public List<SpineEventKey> animationEvents = new List<SpineEventKey>();

        [NonSerialized]
        private Skeleton skeletonInstance;

        public Skeleton skeleton => skeletonInstance ??= new Skeleton();

        public Skeleton Skeleton => skeleton;

        /// <summary>The (time, name) event keys listed for the animation.</summary>
        internal IEnumerable<(float time, string name)> EventsOf(string animationName)
        {
            if (animationEvents == null)
            {
                return Enumerable.Empty<(float, string)>();
            }
            return animationEvents
                .Where(k => k != null && k.animation == animationName)
                .Select(k => (k.time, k.name));
        }
    }
}
