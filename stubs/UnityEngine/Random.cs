// Stand-in for the Unity engine's Random: seedable; the int Range excludes max, the float Range includes it.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random s_random = new System.Random();
		private static int s_seed;

		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_random = new System.Random(value); }
		}

		/// <summary>
		/// From 0 to 1, both included.
		/// </summary>
		public static float value
		{
			get { return (float)(s_random.Next() / (double)(int.MaxValue - 1)); }
		}

		public static int Range(int min, int max)
		{
			return max > min ? s_random.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}
	}
}
