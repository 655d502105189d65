// Stand-in for the Spine runtime (Spine.Unity): SkeletonGhostRenderer, one fading after-image of a
// skeleton.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>A ghost of a skeleton: shown by Initialize, it fades out and then deactivates itself.</summary>
    public class SkeletonGhostRenderer : MonoBehaviour
    {
        /// <summary>The ghost's colour; its alpha falls to 0 as it fades.</summary>
        public Color color;

        /// <summary>Alpha lost per second.</summary>
        public float fadeSpeed;

        /// <summary>The skeleton this ghost copies.</summary>
        [NonSerialized]
        public SkeletonRenderer source;

        /// <summary>Shows the ghost of the skeleton in the colour, to fade at the speed.</summary>
        public void Initialize(SkeletonRenderer target, Color32 ghostColor, float speed)
        {
            source = target;
            color = new Color(ghostColor.r / 255f, ghostColor.g / 255f, ghostColor.b / 255f, ghostColor.a / 255f);
            fadeSpeed = speed;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            color.a = Mathf.Max(0f, color.a - fadeSpeed * Time.deltaTime);
            if (color.a <= 0f)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
