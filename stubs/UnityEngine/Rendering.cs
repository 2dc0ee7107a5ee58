// Stands in for the Unity engine: sprites, animators, audio and particles, as state only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        private Material ownMaterial;
        public Color color = Color.white;
        public bool enabled = true;

        public Material material => ownMaterial ?? (ownMaterial = new Material());
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Any parameter name may be set here, and one never set reads false or 0, where Unity warns
    /// that the parameter does not exist.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        /// <summary>
        /// A trigger reads back as a bool that is set.
        /// </summary>
        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public int GetInteger(string name) => ints.TryGetValue(name, out int value) ? value : 0;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
    }
}
