/*
 * Checks moves between the menu and levels: start, the restart prompt, doors, Continue, and the
 * screen effects that cover each switch. Most tests drive the shared boot through GameHost; the
 * first runs a separate PlayerProcess fed a script of text commands and reads the tree dumps it
 * prints. Restore, also called from ItemsTests.Dispose, leaves the boot on the menu with no alert
 * and no effect showing, so a failed test does not leave the next one mid-switch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class LevelsTests : IDisposable
	{
		readonly GameHost host;

		public LevelsTests(GameHost host)
		{
			this.host = host;
		}

		/// <summary>Leaves the shared boot on the Menu, also after a failed step.</summary>
		public void Dispose()
		{
			Restore(host);
		}

		/// <summary>
		/// Uses strong requests, the third argument of ShowSceneSwitchEffect and the second of
		/// ShowHoleEffect; a strong request is taken even while another effect runs, so a leftover
		/// effect cannot drop these.
		/// </summary>
		internal static void Restore(GameHost host)
		{
			GUIControl.CloseWindow(ScreenName.Alert);
			if (GUIControl.CurrentSceneName != ScreenName.Menu)
			{
				EgoManager.Current.GotoMainScene();
			}
			LogicModule.Instance.ShowSceneSwitchEffect(0.1f, false, true, null);
			host.Run(0.5f);
			// The hole is closed after the short fade, each given time to finish.
			LogicModule.Instance.ShowHoleEffect(false, true, null);
			host.Run(1f);
		}

		[Fact]
		public void StartLoadsTheIntroBackReturnsToTheMenuAndARestartAsksFirst()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				// Commands are separated by newlines; "tree" prints the scene tree after a ">
				// tree" echo that the slices below look for.
				string first = player.Run("click AgreeToggle\nclick Agree\nclick Start\nwait 2\ntree\nclick Back\nwait 5\ntree\nquit\n");
				// Cuts from the first "> tree" to "> click Back", the tree printed while in the
				// intro.
				string inGame = first.Substring(first.IndexOf("> tree"), first.IndexOf("> click Back") - first.IndexOf("> tree"));
				// The output must name LevelccIntro on the level line the game prints.
				Assert.Contains("当前关卡：LevelccIntro", first);
				Assert.Contains("Scene GameUI(Clone) (GameUI)", inGame);
				Assert.DoesNotContain("Scene MainScene", inGame);
				// The last tree, printed after Back, shows the menu.
				string menu = first.Substring(first.LastIndexOf("> tree"));
				Assert.Contains("Scene MainScene", menu);
				// The intro is saved, but Continue shows only for a later level.
				Assert.DoesNotContain("Continue", menu);

				// The second script runs in the same player, where the intro was saved, so Start
				// asks first and no level loads before OK.
				string second = player.Run("click Start\ntree\nclick OK\nwait 2\ntree\n");
				string asked = second.Substring(second.IndexOf("> tree"), second.IndexOf("> click OK") - second.IndexOf("> tree"));
				Assert.Contains("Window AlertWindow", asked);
				Assert.Contains("Start a new game?", asked);
				Assert.DoesNotContain("LevelccIntro", asked);
				Assert.Contains("当前关卡：LevelccIntro", second);
				Assert.Contains("Scene GameUI", second.Substring(second.LastIndexOf("> tree")));
			}
		}

		[Fact]
		public void StartOverSavedProgressAsksAndOnlyOkResets()
		{
			// A later level and a held item stand for saved progress, so Start opens the alert.
			GameController.SetDynamicCondition("level", "cc3");
			GameController.AddItem(DialogId.item_intro_logo2);
			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			host.Run(0.5f);
			Assert.Equal(ScreenName.Alert, GUIControl.currentWindow);
			// Escape backs out of the top window: nothing is reset, no level loads.
			HeadlessInput.Key(KeyCode.Escape);
			host.Run(2f);
			Assert.Equal(ScreenName.Menu, GUIControl.CurrentSceneName);
			Assert.True(GameController.HasGameData());
			// Nothing was reset: the data and the item remain.
			Assert.Single(GameController.GetItemDataList());

			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			// OK is clicked in the same frame as Start.
			HeadlessInput.Click(host.Find("AlertWindow(Clone)/Alert/OK"));
			host.Run(2f);
			Assert.Equal("LevelccIntro", SceneManager.GetActiveScene().name);
			Assert.Equal(ScreenName.Game, GUIControl.CurrentSceneName);
			// Only OK resets: the inventory is now empty.
			Assert.Empty(GameController.GetItemDataList());
		}

		[Fact]
		public void ADoorLeadsOnAndContinueGoesToTheSavedLevelThroughTheHole()
		{
			// Reset first so Start loads the intro without asking.
			GameController.ResetGame();
			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			host.Run(2f);
			Assert.Equal("ccIntro", LevelControlModule.CurrentLevel);
			Assert.False(EgoManager.Current.IsCameraFadeDark);

			// A door of the intro scene, as the level would hold it.
			GameObject door = new GameObject("Door");
			door.AddComponent<BoxCollider2D>();
			// sceneName "cc1" loads scene "Levelcc1": scene names carry a "Level" prefix that
			// CurrentLevel drops.
			door.AddComponent<Door>().sceneName = "cc1";
			host.Run(0.1f);
			HeadlessInput.Click(door);
			// Scene input closes at once on the click and stays closed through the switch.
			Assert.False(GameController.OpenSceneInput);
			host.Run(1f);
			Assert.Equal("Levelcc1", SceneManager.GetActiveScene().name);
			Assert.Equal("cc1", LevelControlModule.CurrentLevel);
			Assert.Equal("ccIntro", LevelControlModule.instance.LastLevel);
			List<string> record = UnityEngine.Object.FindObjectOfType<GameController>().levelRecord;
			// The last two entries of the record are the intro and cc1, in the order visited.
			Assert.Equal(new[] { "ccIntro", "cc1" }, record.GetRange(record.Count - 2, 2));
			// The new level's actions run by the level it was entered from.
			List<string> acted = new List<string>();
			LoadLevelAction action = new GameObject("LoadLevelAction").AddComponent<LoadLevelAction>();
			action.actionItems = new List<LoadLevelActionItem>();
			// Of the two items, only the one named for the previous level, ccIntro, runs;
			// StringUnityEvent passes that name to acted.Add.
			foreach (string from in new[] { "cc5", "ccIntro" })
			{
				LoadLevelActionItem item = new LoadLevelActionItem { name = from, Action = new StringUnityEvent() };
				item.Action.AddListener(acted.Add);
				action.actionItems.Add(item);
			}
			host.Run(0.1f);
			Assert.Equal(new[] { "ccIntro" }, acted);

			BackToMenu();
			// Continue shows once the saved level is past the intro.
			Assert.True(host.Find("MainScene(Clone)/Continue").activeSelf);
			HeadlessInput.Click(host.Find("MainScene(Clone)/Continue"));
			// Continue opens the hole effect at once; it is closed again once the level has
			// loaded.
			Assert.True(LogicModule.Instance.IsHoleShow);
			host.Run(2f);
			Assert.Equal("Levelcc1", SceneManager.GetActiveScene().name);
			Assert.Equal(ScreenName.Game, GUIControl.CurrentSceneName);
			Assert.False(LogicModule.Instance.IsHoleShow);

			// A finished run continues as a new game.
			BackToMenu();
			// With ccEnding saved, Continue starts a new game from the intro.
			GameController.SetDynamicCondition("level", "ccEnding");
			HeadlessInput.Click(host.Find("MainScene(Clone)/Continue"));
			host.Run(2f);
			Assert.Equal("LevelccIntro", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void AnEffectDropsALaterRequestUnlessStrongAndRunsWhilePaused()
		{
			LogicModule logic = LogicModule.Instance;
			List<string> done = new List<string>();
			logic.ShowSceneSwitchEffect(0.5f, true, () => done.Add("dark"));
			// Sent while the dark fade runs and not strong, this request is dropped: its callback
			// never runs and the hole never shows.
			logic.ShowHoleEffect(true, false, () => done.Add("dropped"));
			host.Run(1f);
			Assert.Equal(new[] { "dark" }, done);
			Assert.False(LogicModule.Instance.IsHoleShow);
			Assert.True(EgoManager.Current.IsCameraFadeDark);

			// A strong request cuts the running one short: only its own callback runs.
			logic.ShowSceneSwitchEffect(0.5f, false, () => done.Add("cut"));
			// The strong request replaces the 0.5 s one, whose "cut" callback never runs.
			logic.ShowSceneSwitchEffect(0.2f, false, true, () => done.Add("strong"));
			host.Run(1f);
			Assert.Equal(new[] { "dark", "strong" }, done);
			Assert.False(EgoEffectManager.IsRunning);

			// Pause stops scaled time only; the effects run on.
			EgoManager.Current.PauseGame();
			float time = Time.time;
			logic.ShowHoleEffect(true, false, () => done.Add("paused"));
			host.Run(1f);
			Assert.Equal(time, Time.time);
			Assert.Equal("paused", done[done.Count - 1]);
			EgoManager.Current.ResumeGame();
			// Closes the hole opened while paused, so the test ends with none showing.
			logic.ShowHoleEffect(false);
			host.Run(1f);
			Assert.True(Time.time > time);
			Assert.False(LogicModule.Instance.IsHoleShow);
		}

		/// <summary>
		/// Clicks Back only from the Game screen, then asserts the Menu either way.
		/// </summary>
		void BackToMenu()
		{
			if (GUIControl.CurrentSceneName == ScreenName.Game)
			{
				HeadlessInput.Click(host.Find("GameUI(Clone)/Back"));
				host.Run(2f);
			}
			Assert.Equal(ScreenName.Menu, GUIControl.CurrentSceneName);
		}
	}
}
