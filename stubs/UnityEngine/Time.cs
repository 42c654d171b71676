// Stands in for Unity's Time: follows the host's Engine.Step frames.
namespace UnityEngine
{
	public static class Time
	{
		static double s_Time;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float frame)
		{
			frameCount++;
			deltaTime = frame;
			s_Time += deltaTime;
			time = (float)s_Time;
		}

		internal static void Reset()
		{
			s_Time = 0;
			time = deltaTime = 0;
			frameCount = 0;
		}
	}
}
