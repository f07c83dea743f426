// Stand-in for UnityEngine.Screen, SystemInfo and Cursor (headless engine stub).
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	/// <summary>The headless screen: 1920x1080 pixels unless SetResolution changes it.</summary>
	public sealed class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static float dpi => 96f;
		public static bool fullScreen { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}

	public class SystemInfo
	{
		public static string deviceModel => "Headless PC";
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => RuntimeInformation.OSDescription;
		/// <summary>Stable per machine (FNV-1a of the machine name).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				uint h = 2166136261;
				foreach (char c in Environment.MachineName) h = (h ^ c) * 16777619;
				return "headless-" + h.ToString("x8");
			}
		}
	}

	public class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
