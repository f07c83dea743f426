// Stand-in for UnityEngine.Debug (headless engine stub): one console line per call, and Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	/// <summary>
	/// Writes to standard output: the plain message for Log, "Warning: " / "Error: " / "Exception: " before
	/// the others; then raises Application.logMessageReceived(condition, stackTrace, type).
	/// </summary>
	public class Debug
	{
		static readonly object gate = new object();

		static string Text(object message) => message == null ? "Null" : message.ToString();

		static void Write(LogType type, string condition, string stackTrace)
		{
			string prefix = type == LogType.Warning ? "Warning: " : type == LogType.Error || type == LogType.Assert ? "Error: " : type == LogType.Exception ? "Exception: " : "";
			lock (gate) Console.Out.WriteLine(prefix + condition);
			if (Application.HasLogListeners)
			{
				if (stackTrace == null) stackTrace = new StackTrace(2, false).ToString();
				Application.RaiseLog(condition, stackTrace, type);
			}
		}

		public static void Log(object message) => Write(LogType.Log, Text(message), null);
		/// <summary>
		/// The context object is ignored here, in every overload that takes one; in Unity it ties
		/// the console entry to that object so the Editor can highlight it.
		/// </summary>
		public static void Log(object message, Object context) => Write(LogType.Log, Text(message), null);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), null);
		public static void LogWarning(object message) => Write(LogType.Warning, Text(message), null);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, Text(message), null);
		public static void LogError(object message) => Write(LogType.Error, Text(message), null);
		public static void LogError(object message, Object context) => Write(LogType.Error, Text(message), null);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), null);

		public static void LogException(Exception exception)
		{
			if (exception == null) { Write(LogType.Exception, "NullReferenceException", ""); return; }
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		public static void LogException(Exception exception, Object context) => LogException(exception);
	}
}
