// Stand-in for UnityEngine.Time (headless engine stub): frames step a fixed 1/60 s of simulated time.
namespace UnityEngine
{
	public class Time
	{
		internal const float Frame = 1f / 60f;
		internal static double s_Time, s_Unscaled;
		internal static int s_Frame;
		static float s_Scale = 1f, s_Delta, s_UnscaledDelta;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_Delta; } }
		public static float smoothDeltaTime { get { return s_Delta; } }
		public static float unscaledTime { get { return (float)s_Unscaled; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		/// <summary>
		/// realtimeSinceStartup here is simulated unscaled time that advances 1/60 s each frame,
		/// unlike Unity, which reads the wall clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		public static float fixedDeltaTime { get; set; } = Frame;
		public static int frameCount { get { return s_Frame; } }
		public static float timeScale { get { return s_Scale; } set { s_Scale = value < 0f ? 0f : value; } }

		internal static void BeginFrame()
		{
			s_Frame++;
			s_Delta = Frame * s_Scale;
			s_UnscaledDelta = Frame;
			s_Time += s_Delta;
			s_Unscaled += Frame;
		}
		internal static void Reset() { s_Time = s_Unscaled = 0; s_Frame = 0; s_Scale = 1f; s_Delta = s_UnscaledDelta = 0f; }
	}
}
