// Stand-in for the Unity engine type UnityEngine.Random.
namespace UnityEngine
{
	public static partial class Random
	{
		static int seedValue = System.Environment.TickCount;
		static System.Random rng = new System.Random (seedValue);

		// Setting it starts the same sequence again.
		public static int seed {
			get { return seedValue; }
			set {
				seedValue = value;
				rng = new System.Random (value);
			}
		}

		// 0..1, both ends included.
		public static float value {
			get { return rng.Next (0x1000001) / (float)0x1000000; }
		}

		// min..max, both ends included.
		public static float Range (float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; min when they are equal.
		public static int Range (int min, int max)
		{
			if (min < max)
				return min + rng.Next (max - min);
			if (min > max)
				return min - rng.Next (min - max);
			return min;
		}

		public static float RandomRange (float min, float max)
		{
			return Range (min, max);
		}

		// A point inside the sphere of radius 1.
		public static Vector3 insideUnitSphere {
			get {
				Vector3 p;
				do {
					p = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				} while (p.sqrMagnitude > 1f);
				return p;
			}
		}
	}
}
