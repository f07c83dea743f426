using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootsToTheMenuAndExitEndsThePlayer()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				string output = player.Run("tree\nclick AgreeToggle\nclick Agree\nclick Exit\ntree\n");

				Assert.Contains("Login success", output);
				Assert.Contains("载入游戏配置", output);
				string firstTree = output.Substring(output.IndexOf("> tree"));
				Assert.Contains("Scene MainScene", firstTree);
				Assert.Contains("Start/Label text \"Start\"", firstTree);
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
