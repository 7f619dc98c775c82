// Stand-in for the Unity engine's Time: the host advances it one frame at a time (simulated, not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;

		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float smoothDeltaTime { get; internal set; }

		/// <summary>
		/// Advances by the unscaled frame time, so it runs on while timeScale is 0.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }

		public static float time { get; internal set; }
	}
}
