// Stand-in of Unity's Random and AnimationCurve (not the engine): plain implementations as Unity defines them.
using System;
using System.Linq;

namespace UnityEngine
{
    // Xorshift128 generator like Unity's, seeded as Unity seeds it. Unseeded, it starts from the clock.
    public static class Random
    {
        static uint s0, s1, s2, s3;

        static Random() { InitState(Environment.TickCount); }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ (t ^ (t >> 8));
            return s3;
        }

        // 0..1, both ends inclusive.
        public static float value { get { return (Next() & 0x7FFFFFu) / 8388607f; } }

        // min..max, both ends inclusive.
        public static float Range(float min, float max)
        {
            float t = value;
            return min * (1f - t) + max * t;
        }

        // min inclusive, max exclusive; returns min when min == max (and lies in (max, min] when min > max).
        public static int Range(int min, int max)
        {
            if (min < max) return (int)(min + Next() % (uint)((long)max - min));
            if (min > max) return (int)(min - Next() % (uint)((long)min - max));
            return min;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Evaluate interpolates linearly between keys (tangents are not modelled) and holds the first/last
    // key's value outside the key range.
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            // Stable sort by time, so keys sharing a time keep their order.
            m_Keys = keys == null ? new Keyframe[0] : keys.OrderBy(k => k.time).ToArray();
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            return k0.value + (k1.value - k0.value) * ((time - k0.time) / dt);
        }
    }
}
