// Stand-in for Unity's renderers, assets, lights, particles, audio and animation components: plain
// records of what the scripts set and call, with no rendering, sound or clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A sprite asset.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A texture asset.
    /// </summary>
    public class Texture : Object
    {
    }

    /// <summary>
    /// A sound asset.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A material asset; remembers the texture offsets it is given.
    /// </summary>
    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value)
        {
            textureOffsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            return textureOffsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
        }

        internal Material Instance()
        {
            Material copy = new Material();
            copy.name = name + " (Instance)";
            foreach (KeyValuePair<string, Vector2> pair in textureOffsets)
                copy.textureOffsets[pair.Key] = pair.Value;
            return copy;
        }
    }

    /// <summary>
    /// Draws its object: sorting, material, and whether it is shown.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material sharedMaterial;
        [NonSerialized] bool ownsMaterial;

        // This renderer's own copy of the shared material, made on first use.
        public Material material
        {
            get
            {
                if (!ownsMaterial && sharedMaterial != null)
                {
                    sharedMaterial = sharedMaterial.Instance();
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    /// <summary>
    /// Draws a sprite.
    /// </summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Draws a mesh.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// A light.
    /// </summary>
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    /// <summary>
    /// A particle effect.
    /// </summary>
    public class ParticleSystem : Component
    {
    }

    /// <summary>
    /// Plays sounds: playing until stopped; one-shots are remembered in lastOneShot.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] public AudioClip lastOneShot;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    /// <summary>
    /// A state machine animator: remembers the state played, the bools and the last trigger.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized] public string lastPlayed;
        [NonSerialized] public string lastTrigger;
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            lastPlayed = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    /// <summary>
    /// A legacy animation player: remembers the clip last played.
    /// </summary>
    public class Animation : Behaviour
    {
        [NonSerialized] public string lastPlayed;

        public bool Play(string animation)
        {
            lastPlayed = animation;
            return true;
        }
    }
}
