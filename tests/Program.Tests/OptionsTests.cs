/*
 * Checks the language option screen. One test drives a separate player through a command script
 * and compares the tree dumps taken before and after Next. The others work in the shared game
 * between Open and Close. Open shows the option scene and sets the current language and the
 * scene's index together. Close lets timed work run out, puts back English, index 0 and an empty
 * seen list, and returns to the menu. The wrap of Last and Next and the two-second achievement
 * count are read from the scene's fields after stepped frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Tests in this collection share one GameHost, and xUnit runs them one at a time, so each test
	/// must leave the game as it found it.
	/// </summary>
	[Collection("Game")]
	public class OptionsTests
	{
		readonly GameHost host;

		public OptionsTests(GameHost host)
		{
			this.host = host;
		}

		[Fact]
		public void NextShowsTheNextLanguageWithItsTexts()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				string first = player.Run("click AgreeToggle\nclick Agree\nclick Option\ntree\nclick Next\nwait 3\ntree\n");
				// The player echoes each command as "> command". This slice is therefore the first
				// tree dump, ending where "> click Next" begins, and the last "> tree" starts the
				// dump taken after the wait.
				string before = first.Substring(first.IndexOf("> tree"), first.IndexOf("> click Next") - first.IndexOf("> tree"));
				Assert.Contains("Language/Name text \"English\"", before);
				Assert.Contains("The art team", before);
				string after = first.Substring(first.LastIndexOf("> tree"));
				Assert.Contains("Language/Name text \"简体中文\"", after);
				Assert.Contains("美术团队", after);
			}
		}

		OptionScene Open(LanguageId language)
		{
			GUIControl.ChangeSceneUI(ScreenName.Option);
			host.Run(0.5f);
			OptionScene scene = (OptionScene)GUIControl.CurrentScene;
			UserData.CurrentLanguage = language;
			// The index is the id less 1001, so it has to be set with the language; Close resets
			// the pair to English and 0.
			scene.languageIndex = (int)language - 1001;
			return scene;
		}

		void Close(OptionScene scene)
		{
			// The three seconds let anything the last click started finish before the state is
			// reset.
			host.Run(3f);
			UserData.CurrentLanguage = LanguageId.English;
			scene.languageIndex = 0;
			scene.seesLanguageId.Clear();
			GUIControl.ChangeSceneUI(ScreenName.Menu);
			host.Run(0.5f);
		}

		/// <summary>
		/// The rows cover both ends of the wrap (English back to Korean, Korean on to English) and
		/// two steps in the middle. Font "default" is expected for the Latin-script languages.
		/// </summary>
		[Theory]
		[InlineData(LanguageId.English, "Last", LanguageId.Korean, "한국어", "kr", "kr", "모든 진행 상황을 초기화할까요?")]
		[InlineData(LanguageId.Korean, "Next", LanguageId.English, "English", "en", "default", "Reset all game progress?")]
		[InlineData(LanguageId.German, "Next", LanguageId.Traditional, "繁體中文", "zht", "zht", "確定要重置全部遊戲進度嗎? ")]
		[InlineData(LanguageId.Russian, "Last", LanguageId.Spanish, "Español", "es", "default", "¿Restablecer todo el progreso?")]
		public void LastAndNextWrapOverTheTenLanguages(LanguageId from, string button, LanguageId to, string name, string skin, string font, string resetText)
		{
			OptionScene scene = Open(from);
			var show = new GameObject("LanguageShow").AddComponent<LanguageShow>();
			show.languageShowDatas = new List<LanguageShowData> {
				new LanguageShowData { languageId = from, gameObject = new GameObject("From") },
				new LanguageShowData { languageId = to, gameObject = new GameObject("To") } };
			try
			{
				host.Run(0.1f);
				HeadlessInput.Click(host.Find("Language/" + button));
				Assert.Equal(to, UserData.CurrentLanguage);
				Text label = host.Find("Language/Name").GetComponent<Text>();
				Assert.Equal(name, label.text);
				Assert.Equal(font, label.font.name);
				// The language's own dialog file is loaded.
				Assert.Equal(resetText, ConfigManager.GetDialogTextById("1018"));
				Assert.False(show.languageShowDatas[0].gameObject.activeSelf);
				Assert.True(show.languageShowDatas[1].gameObject.activeSelf);
				// Once the lid has closed, the animation and the icons follow the language.
				host.Run(1.5f);
				Assert.Equal(skin, scene.languageAni.initialSkinName);
				Assert.Equal(5, scene.localizationIcons.Objects.Count);
				// The icons are matched on the skin's first two letters, e.g. skin "zht" gives
				// "zh" and "kr" stays "kr".
				Assert.All(scene.localizationIcons.Objects, icon => Assert.StartsWith(skin.Substring(0, 2), icon.sprite.name));
			}
			finally
			{
				// This cleanup is in finally, so a failed assert still removes the objects and
				// resets the scene.
				show.languageShowDatas.ForEach(data => Object.Destroy(data.gameObject));
				Object.Destroy(show.gameObject);
				Close(scene);
			}
		}

		[Fact]
		public void NineLanguagesSeenForTwoSecondsUnlockTheAchievement()
		{
			OptionScene scene = Open(LanguageId.English);
			var achievements = Object.FindObjectOfType<GameController>().gameData.completeAchivementList;
			// had tells whether the achievement was already unlocked, so the finally only removes
			// an entry this test added.
			bool had = achievements.Remove("achivement_language");
			try
			{
				scene.seesLanguageId.Clear();
				GameObject next = host.Find("Language/Next");
				// Less than two seconds on a language does not count it.
				HeadlessInput.Click(next);
				host.Run(1.5f);
				// Ten clicks from English go once round the ten languages and back to English. The
				// language shown for only 1.5 s is never counted, so French is the first entry.
				// Seven more clicks make eight, and the tenth click, which lands on English, makes
				// nine.
				HeadlessInput.Click(next);
				host.Run(2.1f);
				Assert.Equal(new[] { LanguageId.French }, scene.seesLanguageId.ToArray());
				for (int i = 0; i < 7; i++)
				{
					HeadlessInput.Click(next);
					host.Run(2.1f);
				}
				Assert.Equal(8, scene.seesLanguageId.Count);
				Assert.DoesNotContain("achivement_language", achievements);
				HeadlessInput.Click(next);
				host.Run(2.1f);
				Assert.Equal(9, scene.seesLanguageId.Count);
				Assert.Contains("achivement_language", achievements);
			}
			finally
			{
				if (!had)
				{
					achievements.Remove("achivement_language");
				}
				Close(scene);
			}
		}
	}
}
