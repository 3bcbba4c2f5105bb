// Stands in for UnityEngine.Animator and AnimatorStateInfo: keeps parameters and the state last played; animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        /// <summary>
        /// Play takes effect at once and normalizedTime never advances (it stays as given, unset
        /// becomes 0), while Unity switches state on the animator's next update and then plays it
        /// on.
        /// </summary>
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        /// <summary>A stable 32-bit FNV-1a hash of the name.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                var h = 2166136261;
                foreach (var c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            states[layer < 0 ? 0 : layer] = new AnimatorStateInfo(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            states.TryGetValue(layerIndex, out var s) ? s : default;

        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => floats.TryGetValue(StringToHash(name), out var v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public bool GetBool(string name) => bools.TryGetValue(StringToHash(name), out var v) && v;
    }

    public partial struct AnimatorStateInfo
    {
        public AnimatorStateInfo(int shortNameHash, float normalizedTime)
        {
            this.shortNameHash = shortNameHash;
            this.normalizedTime = normalizedTime;
        }

        public int shortNameHash { get; }
        public float normalizedTime { get; }

        /// <summary>Matches the state name alone or as "Layer.State" (the layer name is not kept).</summary>
        public bool IsName(string name) =>
            shortNameHash != 0 && (Animator.StringToHash(name) == shortNameHash
                                   || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == shortNameHash);
    }
}
