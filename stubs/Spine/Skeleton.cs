// Stand-in for the Spine runtime (Spine): the skeleton's skin and tint, without bones or art.
using System;
using UnityEngine;

namespace Spine
{
    /// <summary>A named skin; there are no attachments, so any name makes a skin.</summary>
    public class Skin
    {
        public readonly string name;

        public Skin(string name)
        {
            this.name = name;
        }
    }

    /// <summary>The posed skeleton: remembers its skin and tint colour.</summary>
    public class Skeleton
    {
        /// <summary>The current skin; null until SetSkin.</summary>
        public Skin Skin { get; private set; }

        /// <summary>The tint last given to SetColor; white at first.</summary>
        public Color Color { get; private set; } = Color.white;

        /// <summary>Switches to the named skin.</summary>
        public void SetSkin(string skinName)
        {
            if (skinName == null)
            {
                throw new ArgumentNullException(nameof(skinName));
            }
            Skin = new Skin(skinName);
        }

        /// <summary>Tints the whole skeleton.</summary>
        public void SetColor(Color color)
        {
            Color = color;
        }

        /// <summary>Resets the bones to their setup pose; without art there are no bones to move.</summary>
        public void SetBonesToSetupPose()
        {
        }
    }
}
