// Stand-in for the Unity engine: Random (plain math; not Unity's code).
// A xorshift128 generator. It starts from a fixed seed so runs are reproducible;
// InitState reseeds it.
namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;

		static Random() { InitState(0); }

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
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// Uniform in 0..1, both ends included.
		public static float value { get { return (Next() & 0x7FFFFFu) / (float)0x7FFFFF; } }

		// Both ends included.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		// max is excluded; when max < min the result is in (max, min]; when equal, min.
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
				return (int)(minInclusive + (long)(Next() % (uint)((long)maxExclusive - minInclusive)));
			if (minInclusive > maxExclusive)
				return (int)(minInclusive - (long)(Next() % (uint)((long)minInclusive - maxExclusive)));
			return minInclusive;
		}
	}
}
