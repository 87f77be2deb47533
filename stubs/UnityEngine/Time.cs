// Stand-in for the Unity engine: Time, stepped by the stand-in's loop at a fixed 1/60 s a frame (not Unity's code).
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameStep = 1f / 60f;
		const float FixedStep = 0.02f;
		static float fixedClock, levelLoadTime;

		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// This stays at the frame step even inside FixedUpdate, where Unity returns the fixed step
		/// instead.
		/// </summary>
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = fixedClock = levelLoadTime = 0f; frameCount = 0;
		}
		internal static void BeginFrame()
		{
			frameCount++;
			unscaledDeltaTime = FrameStep;
			unscaledTime += FrameStep;
			deltaTime = FrameStep * timeScale;
			time += deltaTime;
		}
		internal static void LevelLoaded() { levelLoadTime = time; }
		internal static int FixedSteps()
		{
			int n = 0;
			while (fixedClock + FixedStep <= time) { fixedClock += FixedStep; n++; }
			return n;
		}
	}
}
