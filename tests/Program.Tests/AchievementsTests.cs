/*
 * Tests achievements on the shared game host. The first test unlocks an achievement from inside a
 * level and checks the pop-up's timing, its sound, and that it fires once. It then checks the
 * Achievements screen in this process, and again in a separate player process that reads the same
 * saved data. The second test builds artist components and follows the progress through
 * GameController's static events. Row is the shared helper that reaches the Achievements screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Tests in the Game collection run one after another and share one GameHost, so every test
	/// must leave the game as the next one expects it.
	/// </summary>
	[Collection("Game")]
	public class AchievementsTests : IDisposable
	{
		readonly GameHost host;

		public AchievementsTests(GameHost host)
		{
			this.host = host;
		}

		public void Dispose()
		{
			// Dispose runs even after a failed assertion, so the shared game is put back whatever
			// the test reached.
			LevelsTests.Restore(host);
		}

		/// <summary>Opens the Achievements screen and returns the row whose name is the given text.</summary>
		internal static AchivementItemUI Row(GameHost host, string name)
		{
			// A click on the menu's Achievements button is only made from elsewhere; on the
			// Achievements screen that button is not in the scene.
			if (GUIControl.CurrentSceneName != ScreenName.AchivementScene)
			{
				HeadlessInput.Click(host.Find("MainScene(Clone)/Achievements"));
				host.Run(0.5f);
			}
			// Single throws when no row, or more than one row, has the name, so a missing or
			// duplicated achievement fails the test here.
			return ((AchivementScene)GUIControl.CurrentScene).itemUIList.Single(row => row.nameText.text == name);
		}

		[Fact]
		public void AnUnlockShowsThePopUpAndIsDoneOnTheScreenAlsoAfterARestart()
		{
			// The starting state: five rows, this one not complete, and its eye showing the closed
			// sprite.
			AchivementItemUI row = Row(host, "Dragonfly Catcher");
			Assert.Equal(5, ((AchivementScene)GUIControl.CurrentScene).itemUIList.Count);
			Assert.False(row.completeObject.activeSelf);
			Assert.Equal("close", row.eye.sprite.name);
			HeadlessInput.Click(host.Find("AchivementScene(Clone)/Back"));
			host.Run(0.5f);
			Assert.Equal(ScreenName.Menu, GUIControl.CurrentSceneName);

			// In a level, as a scene object would unlock it.
			GameController.ResetGame();
			// The 2 s run lets the first level load before anything in it is used.
			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			host.Run(2f);
			AchievementUI popUp = UnityEngine.Object.FindObjectOfType<AchievementUI>();
			AudioSource effect = host.Find("MainObject/Audio/Effect").GetComponent<AudioSource>();
			// Only the one-shots played after this count is taken are checked, so sounds played
			// while the level loaded do not matter.
			int sounds = effect.OneShots.Count;
			AchievementOpen open = new GameObject("AchievementOpen").AddComponent<AchievementOpen>();
			open.achId = DialogId.achivement_net;
			open.UnLock();
			// Traced from the unlock: at 0.5 s the pop-up plays with its text and sound, at 2 s
			// its image is fully opaque, and at 3 s it has closed.
			host.Run(0.5f);
			Assert.True(popUp.play.gameObject.activeSelf);
			Assert.Equal("Dragonfly Catcher", popUp.nameText.text);
			Assert.Equal("Catch five dragonflies.", popUp.explainText.text);
			Assert.Equal("unlock", effect.OneShots[sounds].name);
			host.Run(1.5f);
			Assert.Equal(1f, popUp.imageOpen.color.a);
			host.Run(1f);
			Assert.False(popUp.play.gameObject.activeSelf);
			// Once only.
			open.UnLock();
			// After the second UnLock the pop-up stays hidden, so an achievement already unlocked
			// shows nothing.
			host.Run(0.5f);
			Assert.False(popUp.play.gameObject.activeSelf);

			// Leaving the level saves.
			HeadlessInput.Click(host.Find("GameUI(Clone)/Back"));
			// Six seconds cover the way back to the menu, where the unlock is stored.
			host.Run(6f);
			row = Row(host, "Dragonfly Catcher");
			Assert.True(row.completeObject.activeSelf);
			Assert.Equal("open", row.eye.sprite.name);

			using (PlayerProcess player = new PlayerProcess())
			{
				// The player process starts fresh. It pages through the privacy window
				// (AgreeToggle, Agree), opens Achievements and prints the UI tree. Its persistent
				// data path is set to this host's, so it reads the save written above.
				string output = player.Run("click AgreeToggle\nclick Agree\nclick Achievements\ntree\n",
					new Dictionary<string, string> { { "UNITY_PERSISTENT_DATA_PATH", host.DataPath } });
				string[] tree = output.Substring(output.IndexOf("> tree")).Split('\n');
				// In the printed tree, a row's complete text comes on the line right after its
				// explain text, so the line at net + 1 belongs to this achievement.
				int net = Array.FindIndex(tree, line => line.Contains("Explain text \"Catch five dragonflies.\""));
				Assert.Contains("Complete text \"Done\"", tree[net + 1]);
			}
		}

		[Fact]
		public void EachNewArtistShowsTheCountAndTheLastUnlocksTheAchievement()
		{
			List<string> ids = new List<string>(ConfigManager.GetAllArtists());
			// The counts below are traced from three artists: after one artist "(1/3)", after all
			// of them "(3/3)".
			Assert.Equal(3, ids.Count);
			List<string> seen = new List<string>();
			List<AchivementItem> unlocked = new List<AchivementItem>();
			Action<AchivementItem, string> onSee = (item, text) => seen.Add(text);
			Action<AchivementItem> onUnlock = unlocked.Add;
			GameController.OnSeeAchievement += onSee;
			GameController.OnUnLockAchievement += onUnlock;
			List<ArtistAchievement> artists = new List<ArtistAchievement>();
			try
			{
				foreach (string id in ids)
				{
					// Stores an empty value under each artist's key before its component exists.
					// The first click then counts as the first find.
					GameController.SetArtist("Artist_" + id, "");
					GameObject go = new GameObject(id);
					// Kept inactive while the fields are set, so the component's Awake and
					// OnEnable run only at SetActive(true), with achId, artistId and tweenColor
					// already filled in.
					go.SetActive(false);
					go.AddComponent<SpriteRenderer>();
					ArtistAchievement artist = go.AddComponent<ArtistAchievement>();
					artist.achId = DialogId.achivement_artist;
					artist.artistId = id;
					artist.tweenColor = go.AddComponent<TweenColor>();
					artist.tweenColor.enabled = false;
					go.SetActive(true);
					artists.Add(artist);
				}
				// A short run lets each component's Start run before the clicks.
				host.Run(0.1f);

				artists[0].OnClick();
				// A second click on an artist already found adds nothing, so seen still holds a
				// single entry.
				artists[0].OnClick();
				Assert.Equal(new[] { "Find all the artists in the scenes.<color=#E58900>(1/3)</color>" }, seen);
				// The pop-up text and the Achievements row carry the same count inside different
				// colour tags.
				Assert.Equal("Find all the artists in the scenes.<color=#4a8e50>(1/3)</color>", Row(host, "Art Lover").explainText.text);
				Assert.Empty(unlocked);

				artists[1].OnClick();
				artists[2].OnClick();
				Assert.Equal("Find all the artists in the scenes.<color=#E58900>(3/3)</color>", seen[seen.Count - 1]);
				// The unlock event fires once, at the third distinct artist.
				Assert.Equal(DialogId.achivement_artist, Assert.Single(unlocked).nameID);
			}
			finally
			{
				// The handlers are on static events, so they are removed even after a failed
				// assertion; otherwise later tests would add to these lists.
				GameController.OnSeeAchievement -= onSee;
				GameController.OnUnLockAchievement -= onUnlock;
				foreach (ArtistAchievement artist in artists)
				{
					UnityEngine.Object.Destroy(artist.gameObject);
				}
			}
		}
	}
}
