// Stands in for Unity's Time: follows the host's Engine.Step frames.
namespace UnityEngine
{
	public static class Time
	{
		static double s_Time, s_Unscaled;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeSinceLevelLoad { get { return time - s_LevelStart; } }
		internal static float s_LevelStart;
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void Advance(float frame)
		{
			frameCount++;
			unscaledDeltaTime = frame;
			deltaTime = frame * timeScale;
			s_Time += deltaTime;
			s_Unscaled += frame;
			time = (float)s_Time;
			unscaledTime = (float)s_Unscaled;
		}

		internal static void Reset()
		{
			s_Time = s_Unscaled = 0;
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
			frameCount = 0;
			s_LevelStart = 0;
			timeScale = 1;
		}
	}
}
