/*
 * Tests the end screen for the first and the second playthrough on the shared host. PlayToTheEnd
 * sets the playthrough number, starts a new game and jumps to the end screen through a new
 * GameSceneControl. RecurrentObjectActs builds a RecurrentObject and reports whether the current
 * playthrough makes it run its second-playthrough event. The first test saves playthrough 2, so
 * Dispose sets it back to 1 before restoring the levels.
 */
using System;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class EndingTests : IDisposable
	{
		readonly GameHost host;

		public EndingTests(GameHost host)
		{
			this.host = host;
		}

		public void Dispose()
		{
			Data.RecurrentNumber = 1;
			LevelsTests.Restore(host);
		}

		static GameData Data
		{
			// Looked up on every use, so it always reads the current controller's data.
			get { return UnityEngine.Object.FindObjectOfType<GameController>().gameData; }
		}

		/// <summary>Starts a new game in the given playthrough and lets its last level go to the end screen.</summary>
		void PlayToTheEnd(int playthrough)
		{
			Data.RecurrentNumber = playthrough;
			GameController.ResetGame();
			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			host.Run(2f);
			new GameObject("GameSceneControl").AddComponent<GameSceneControl>().GoToEndScene();
			host.Run(2f);
			Assert.Equal(ScreenName.End, GUIControl.CurrentSceneName);
		}

		/// <summary>Whether a level's RecurrentObject runs its second-playthrough action.</summary>
		static bool RecurrentObjectActs()
		{
			GameObject go = new GameObject("Recurrent");
			// Inactive until twoAction holds its listener; the object acts when it is activated.
			go.SetActive(false);
			RecurrentObject recurrent = go.AddComponent<RecurrentObject>();
			bool acted = false;
			recurrent.twoAction = new UnityEngine.Events.UnityEvent();
			recurrent.twoAction.AddListener(() => acted = true);
			go.SetActive(true);
			UnityEngine.Object.Destroy(go);
			// The event runs during SetActive(true), so acted is already set when it is read.
			return acted;
		}

		[Fact]
		public void TheFirstPlaythroughScrollsTheCreditsSavesTheSecondAndEntersTheEnding()
		{
			Assert.False(RecurrentObjectActs());
			PlayToTheEnd(1);
			string credits = host.Find("EndScene(Clone)/ShowEnd1/Credits").GetComponent<Text>().text;
			Assert.Contains("Thank you for playing!", credits);
			Assert.Contains("Animation", credits);
			Assert.Contains("The sound team", credits);
			Assert.Null(GameObject.Find("ShowEnd2"));
			// Partway down: the credits scroll by themselves.
			Assert.InRange(host.Find("ShowEnd1/Scrollbar").GetComponent<Scrollbar>().value, 0.5f, 0.99f);
			// The second playthrough is saved while the credits still run.
			Assert.Contains("\"RecurrentNumber\":2", SaveDataManager.GetData("GameData", ""));

			// The credits end within 19.5 s and the ending level loads.
			host.Run(19.5f);
			Assert.Equal("LevelccEnding", SceneManager.GetActiveScene().name);
			Assert.Equal(ScreenName.Game, GUIControl.CurrentSceneName);
			Assert.Equal(2, Data.RecurrentNumber);
			Assert.True(RecurrentObjectActs());
		}

		[Fact]
		public void TheSecondPlaythroughShowsTheDevelopersAndReturnsToTheMenu()
		{
			PlayToTheEnd(2);
			Assert.Null(GameObject.Find("ShowEnd1"));
			Assert.Contains("Thank you for playing again!", host.Find("ShowEnd2/Title").GetComponent<Text>().text);
			EndDeveloperItemUI[] items = host.Find("ShowEnd2/Developers").GetComponentsInChildren<EndDeveloperItemUI>();
			Assert.Equal(5, items.Length);
			// The second playthrough leaves out the Arts row.
			Assert.StartsWith("<size=55>Animation", items[1].label.CurrentText);
			Assert.All(items, item => Assert.NotNull(item.images[1].sprite));

			// 21 s is enough for the developers screen to finish and the game to return to the
			// menu with the camera no longer faded.
			host.Run(21f);
			Assert.Equal(ScreenName.Menu, GUIControl.CurrentSceneName);
			Assert.False(EgoManager.Current.IsCameraFadeDark);
		}
	}
}
