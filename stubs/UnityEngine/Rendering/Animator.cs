// Stands in for UnityEngine.Animator and AnimatorStateInfo: keeps parameters and the state last played; animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public float speed = 1f;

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

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            states[layer < 0 ? 0 : layer] = new AnimatorStateInfo(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            states.TryGetValue(layerIndex, out var s) ? s : default;

        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;
        public int GetInteger(string name) => ints.TryGetValue(StringToHash(name), out var v) ? v : 0;
        public void SetTrigger(string name) => bools[StringToHash(name)] = true;
        public void ResetTrigger(string name) => bools[StringToHash(name)] = false;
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
