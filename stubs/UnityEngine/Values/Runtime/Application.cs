// Stand-in for UnityEngine.Application (headless engine stub).
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Environment overrides (read on each access): UNITY_PLATFORM (a RuntimePlatform name, default
	/// WindowsPlayer), UNITY_SYSTEM_LANGUAGE (a SystemLanguage name, default English),
	/// UNITY_PERSISTENT_DATA_PATH (default ~/.local/share/&lt;productName&gt;), UNITY_APP_VERSION (default
	/// "1.0.1"), UNITY_INTERNET_REACHABILITY (a NetworkReachability name, default ReachableViaLocalAreaNetwork).
	/// </summary>
	public class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Raised for every Debug.Log* call (on the calling thread).</summary>
		public static event LogCallback logMessageReceived;

		internal static bool HasLogListeners => logMessageReceived != null;
		internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

		static T EnvEnum<T>(string name, T fallback) where T : struct
		{
			string v = Environment.GetEnvironmentVariable(name);
			return !string.IsNullOrEmpty(v) && Enum.TryParse(v.Trim(), true, out T r) && Enum.IsDefined(typeof(T), r) ? r : fallback;
		}

		public static RuntimePlatform platform => EnvEnum("UNITY_PLATFORM", RuntimePlatform.WindowsPlayer);
		public static SystemLanguage systemLanguage => EnvEnum("UNITY_SYSTEM_LANGUAGE", SystemLanguage.English);
		public static NetworkReachability internetReachability => EnvEnum("UNITY_INTERNET_REACHABILITY", NetworkReachability.ReachableViaLocalAreaNetwork);

		public static bool isMobilePlatform { get { RuntimePlatform p = platform; return p == RuntimePlatform.Android || p == RuntimePlatform.IPhonePlayer; } }
		public static bool isPlaying => true;
		public static bool isFocused => true;

		public static string productName => "PuzzleGame";
		public static string version
		{
			get { string v = Environment.GetEnvironmentVariable("UNITY_APP_VERSION"); return string.IsNullOrEmpty(v) ? "1.0.1" : v; }
		}

		/// <summary>Created on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", productName);
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		/// <summary>Ends the headless player after the current frame.</summary>
		public static void Quit() => Headless.Player.RequestQuit();

		/// <summary>No browser headless: the URL is logged.</summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}
}
