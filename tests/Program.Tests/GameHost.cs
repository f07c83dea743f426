using System;
using System.IO;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// The game keeps much static state, so in-process tests share one boot of the stand-in: the
	/// boot object is loaded once, logged in, the privacy notice agreed to, and left on the Menu. Tests in this collection run one
	/// after another.
	/// </summary>
	[CollectionDefinition("Game", DisableParallelization = true)]
	public class GameCollection : ICollectionFixture<GameHost>
	{
	}

	public sealed class GameHost : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		public GameHost()
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
			Player.Boot();
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>("MainObject")).name = "MainObject";
			Run(1f);
			// The privacy window of a fresh boot covers the Menu: agree to it, as a new user does.
			HeadlessInput.Click(Find("AgreeToggle"));
			HeadlessInput.Click(Find("Agree"));
			Run(0.5f);
		}

		/// <summary>Steps the player loop for the given game seconds (frames of 1/60 s).</summary>
		public void Run(float seconds)
		{
			for (int i = 0, frames = (int)Math.Round(seconds * 60f); i < frames; i++)
			{
				Player.Step();
			}
		}

		/// <summary>The active object whose path ends with the given name or path (as the start's commands find it).</summary>
		public GameObject Find(string path)
		{
			return PlayerHost.FindObject(path);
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
