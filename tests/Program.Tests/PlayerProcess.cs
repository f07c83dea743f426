using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Program.Tests
{
	/// <summary>Runs the real start (player) in a child process with a command script and returns its output.</summary>
	public sealed class PlayerProcess : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));

		public string Run(string script, Dictionary<string, string> env = null, string boot = "MainObject")
		{
			string dll = Path.Combine(AppContext.BaseDirectory, "player.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + boot)
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			info.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
			// In-process tests may set these for a moment; a child starts from the defaults unless asked.
			info.Environment.Remove("UNITY_PLATFORM");
			info.Environment.Remove("UNITY_SYSTEM_LANGUAGE");
			if (env != null)
			{
				foreach (KeyValuePair<string, string> kv in env)
				{
					info.Environment[kv.Key] = kv.Value;
				}
			}
			using (Process p = Process.Start(info))
			{
				p.StandardInput.Write(script);
				p.StandardInput.Close();
				string err = null;
				p.ErrorDataReceived += (s, e) => { if (e.Data != null) err += e.Data + "\n"; };
				p.BeginErrorReadLine();
				string output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(120000))
				{
					p.Kill();
					throw new TimeoutException("player did not end");
				}
				return output + err;
			}
		}

		public void Dispose()
		{
			if (Directory.Exists(DataPath))
			{
				Directory.Delete(DataPath, true);
			}
		}
	}
}
