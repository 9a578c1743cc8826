// Stands in for Unity's AnimationCurve and Keyframe: Hermite interpolation between keys, clamped outside them.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] k = new Keyframe[0];
        public AnimationCurve() { }
        /// <summary>
        /// The array passed in is kept itself, unlike in Unity, which copies the keys into the
        /// curve, so later changes to the array alter this curve.
        /// </summary>
        public AnimationCurve(params Keyframe[] keys) { k = keys; }

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            float s = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0;
            return new AnimationCurve(new Keyframe(t0, v0, 0, s), new Keyframe(t1, v1, s, 0));
        }

        public float Evaluate(float t)
        {
            if (k.Length == 0) return 0;
            if (t <= k[0].time) return k[0].value;
            int i = 1;
            while (i < k.Length && k[i].time < t) i++;
            if (i == k.Length) return k[i - 1].value;
            Keyframe a = k[i - 1], b = k[i];
            float dt = b.time - a.time;
            if (dt <= 0 || float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
