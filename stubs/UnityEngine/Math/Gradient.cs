// Stands in for UnityEngine.Gradient: colour and alpha keys blended linearly, clamped outside.
using System;

namespace UnityEngine
{
    [Serializable]
    public partial struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public partial struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public partial class Gradient
    {
        /// <summary>
        /// Both key arrays are live public fields here, so editing an element changes the gradient,
        /// unlike Unity, whose colorKeys and alphaKeys properties hand back copies.
        /// </summary>
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            var c = Blend(colorKeys, time, k => k.time, k => k.color, Color.white);
            c.a = Blend(alphaKeys, time, k => k.time, k => new Color(0f, 0f, 0f, k.alpha), Color.white).a;
            return c;
        }

        private static Color Blend<T>(T[] keys, float time, Func<T, float> at, Func<T, Color> of, Color none)
        {
            if (keys == null || keys.Length == 0) return none;
            if (time <= at(keys[0])) return of(keys[0]);
            for (var i = 1; i < keys.Length; i++)
            {
                if (time > at(keys[i])) continue;
                var t0 = at(keys[i - 1]);
                var span = at(keys[i]) - t0;
                return Color.LerpUnclamped(of(keys[i - 1]), of(keys[i]), span > 0f ? (time - t0) / span : 1f);
            }
            return of(keys[keys.Length - 1]);
        }
    }
}
