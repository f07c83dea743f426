// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle, TextEditor …) and Gizmos (headless engine stub).
// OnGUI is not called headless; these draw nothing and return the defaults.
using System;

namespace UnityEngine
{
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
	}

	public sealed class GUILayoutOption { }

	[Serializable]
	public sealed class GUIStyle
	{
		public int fontSize;
		public bool wordWrap;
		public string name = "";
	}

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		/// <summary>Never clicked headless.</summary>
		public static bool Button(string text, params GUILayoutOption[] options) => false;
	}

	public class GUIUtility
	{
		/// <summary>The clipboard (in memory, headless).</summary>
		public static string systemCopyBuffer { get; set; } = "";
	}

	public class TextEditor
	{
		int selStart, selEnd;

		public string text { get; set; } = "";
		public void SelectAll() { selStart = 0; selEnd = text?.Length ?? 0; }

		/// <summary>Copies the selection to GUIUtility.systemCopyBuffer.</summary>
		public void Copy()
		{
			string t = text ?? "";
			int a = Math.Min(Math.Min(selStart, selEnd), t.Length), b = Math.Min(Math.Max(selStart, selEnd), t.Length);
			if (b > a) GUIUtility.systemCopyBuffer = t.Substring(a, b - a);
		}
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
