using System.Collections.Generic;
using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		/// <summary>On the PC build the pointer is the mouse, on Android one finger's touch; either way a click lands on what
		/// covers the object.</summary>
		[Theory]
		[InlineData("WindowsPlayer")]
		[InlineData("Android")]
		public void BootsToTheMenuAndExitEndsThePlayer(string platform)
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				string output = player.Run("click Start\ntree\nclick AgreeToggle\nclick Agree\nclick Exit\ntree\n",
					new Dictionary<string, string> { { "UNITY_PLATFORM", platform } });

				Assert.Contains("Login success", output);
				Assert.Contains("载入游戏配置", output);
				// The privacy window covers the Menu and takes the click on Start.
				string firstTree = output.Substring(output.IndexOf("> tree"));
				Assert.Contains("Scene MainScene", firstTree);
				Assert.Contains("Start/Label text \"Start\"", firstTree);
				Assert.DoesNotContain("LevelccIntro", output);
				// A fresh save has no level to continue.
				Assert.DoesNotContain("Continue", firstTree);
				Assert.Contains("Window AntiAddictionPrivacyWindow", firstTree);
				// Exit quits: the tree after it never runs.
				Assert.Contains("> click Exit", output);
				Assert.Equal(output.IndexOf("> tree"), output.LastIndexOf("> tree"));
				Assert.Contains("Player ended", output);
			}
		}
	}
}
