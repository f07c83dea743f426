// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle, TextEditor …) and Gizmos (headless engine stub).
// Nothing is rendered: each OnGUI pass records what it draws (HeadlessGUI.Drawn), and a button reports a click queued by HeadlessGUI.Click.
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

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
		public static void Label(string text, params GUILayoutOption[] options) { HeadlessGUI.s_Drawn.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return HeadlessGUI.Press(text); }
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

namespace UnityEngine.Headless
{
	// What the immediate-mode GUI drew (no Unity counterpart): labels and buttons of the last OnGUI pass, in order, and a queued button click.
	public static class HeadlessGUI
	{
		internal static List<string> s_Drawn = new List<string>();
		static string s_Click;

		/// <summary>The texts of the last OnGUI pass (anything drawn after it, outside a pass, is appended).</summary>
		public static IReadOnlyList<string> Drawn { get { return s_Drawn; } }

		/// <summary>The next button drawn with this text reports one click; unused, the click ends with the next OnGUI pass.</summary>
		public static void Click(string text) { s_Click = text; }

		internal static bool Press(string text)
		{
			s_Drawn.Add(text);
			if (s_Click != text) return false;
			s_Click = null;
			return true;
		}

		internal static void BeginPass() { s_Drawn = new List<string>(); }
		internal static void EndPass() { s_Click = null; }
	}
}
