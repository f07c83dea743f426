/*
 * Tests the music and sound effects on the shared host. It covers the cross-fade between
 * GameController's two music sources when a level starts, the story music that some levels force,
 * BGMControl's handling of ids, and LoopAudio taking over from the music while it is active.
 * BGMAudio2 plays the current music and BGMAudio1 fades out the previous one. Tests that change
 * levels first save gameData as JSON. BackToTheMenu restores it, returns to the menu and checks
 * that bgm0 plays, so the next test starts from the menu music.
 */
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class AudioTests
	{
		readonly GameHost host;
		/// <summary>
		/// Looked up each time the test class is built, which is once per test.
		/// </summary>
		readonly GameController controller = Object.FindObjectOfType<GameController>();

		public AudioTests(GameHost host)
		{
			this.host = host;
		}

		void BackToTheMenu(string saved)
		{
			controller.gameData = JsonUtility.FromJson<GameData>(saved);
			if (GUIControl.CurrentSceneName != ScreenName.Menu)
			{
				EgoManager.Current.GotoMainScene();
			}
			// 1.5 s covers the scene change and a whole fade.
			host.Run(1.5f);
			Assert.Equal("bgm0", controller.BGMAudio2.clip.name);
		}

		[Fact]
		public void TheMenuMusicCrossFadesIntoALevelsStoryMusicAndAClickedEffectPlaysAtItsVolume()
		{
			string saved = JsonUtility.ToJson(controller.gameData);
			AudioSource music = controller.BGMAudio2, fading = controller.BGMAudio1;
			Assert.Equal("bgm0", music.clip.name);
			Assert.True(music.isPlaying);
			Assert.Equal(0.8f, music.volume, 3);

			EgoManager.Current.GotoLevel("cc18");
			host.Run(0.5f);
			Assert.Equal("bgm2", music.clip.name);
			Assert.Equal("bgm0", fading.clip.name);
			Assert.True(music.isPlaying && fading.isPlaying);
			// At 0.5 s both sources are mid-fade, one rising towards 0.8 and the other falling.
			Assert.InRange(music.volume, 0.1f, 0.7f);
			Assert.InRange(fading.volume, 0.1f, 0.7f);
			host.Run(0.7f);
			Assert.Equal(0.8f, music.volume, 3);
			// By 1.2 s the fade is over, and the source that faded out has stopped.
			Assert.Equal(0f, fading.volume, 3);
			Assert.False(fading.isPlaying);
			Assert.Equal(2, controller.StoryLevel);

			GameObject button = new GameObject("EffectButton");
			button.AddComponent<EffectAudio>().id = "002";
			button.AddComponent<Button>().onClick.AddListener(button.GetComponent<EffectAudio>().Play);
			int shots = controller.EffectAudio.OneShots.Count;
			HeadlessInput.Click(button);
			// Click invokes the listener at once, so the shot is recorded without running the
			// host.
			Assert.Equal("002", controller.EffectAudio.OneShots[shots].name);
			// Heard at the clip's volume times the setting: the source's volume scaled by the shot's.
			Assert.Equal(1f * 0.8f, controller.EffectAudio.volume * controller.EffectAudio.OneShotVolumes[shots], 3);
			Object.Destroy(button);
			BackToTheMenu(saved);
		}

		[Theory]
		[InlineData("cc18", 0, 2)]
		[InlineData("cc20", 0, 2)]
		[InlineData("cc1", 0, 1)]
		[InlineData("cc4", 0, 1)]
		[InlineData("cc15", 2, 5)]
		[InlineData("cc2", 0, 3)]
		public void SomeLevelsForceTheirStoryMusic(string level, int recurrent, int story)
		{
			string saved = JsonUtility.ToJson(controller.gameData);
			// cc15 with recurrent 2 forces story 5. cc2 gives 3, which is the stored value, so no
			// level forced one there.
			controller.gameData.RecurrentNumber = recurrent;
			// The stored story level (as a BGMControl of an earlier level set it) holds where no level forces one.
			GameController.SetDynamicCondition("StoryBGMLevel", "3");
			EgoManager.Current.GotoLevel(level);
			host.Run(1.5f);
			Assert.Equal(story, controller.StoryLevel);
			Assert.Equal("bgm" + story, controller.BGMAudio2.clip.name);
			BackToTheMenu(saved);
		}

		[Fact]
		public void AnIdPastTheListIsIgnoredMinusOneFadesOutAndTheSameClipGoesOn()
		{
			string saved = JsonUtility.ToJson(controller.gameData);
			BGMControl control = new GameObject("BGMControl").AddComponent<BGMControl>();
			// The music and the story level stay as they were.
			control.ChangeLevelBgm(6);
			host.Run(0.1f);
			Assert.Equal("bgm0", controller.BGMAudio2.clip.name);
			Assert.Equal(0, controller.StoryLevel);

			// Another story level with the same clip does not start it again (no fade from 0).
			controller.StoryLevel = 3;
			control.ChangeLevelBgm(0);
			host.Run(0.1f);
			Assert.Equal(0.8f, controller.BGMAudio2.volume, 3);
			Assert.False(controller.BGMAudio1.isPlaying);

			control.ChangeLevelBgm(-1);
			// The fade-out ends within 1.2 s and clears the clip.
			host.Run(1.2f);
			Assert.Null(controller.BGMAudio2.clip);
			Assert.False(controller.BGMAudio2.isPlaying || controller.BGMAudio1.isPlaying);

			control.ChangeLevelBgm(4);
			host.Run(1.2f);
			Assert.Equal("bgm4", controller.BGMAudio2.clip.name);
			Assert.True(controller.BGMAudio2.isPlaying);
			// Back to the menu clip before the control is destroyed, so BackToTheMenu finds bgm0.
			control.ChangeLevelBgm(0);
			Object.Destroy(control.gameObject);
			BackToTheMenu(saved);
		}

		[Fact]
		public void LoopAudioHoldsTheMusicAndFollowsTheVolumes()
		{
			GameObject go = new GameObject("Beach");
			// Inactive while configured, so OnEnable runs with the id and isStopBgm already set.
			go.SetActive(false);
			AudioSource source = go.AddComponent<AudioSource>();
			source.loop = true;
			LoopAudio loop = go.AddComponent<LoopAudio>();
			loop.id = "003";
			loop.isStopBgm = true;
			go.SetActive(true);
			host.Run(0.5f);
			Assert.Equal("ambient_beach", source.clip.name);
			Assert.True(source.isPlaying);
			// The clip's 0.5 times the effect setting of 0.8; the music stops because isStopBgm is
			// set.
			Assert.Equal(0.5f * 0.8f, source.volume, 3);
			Assert.False(controller.BGMAudio2.isPlaying);

			GameController.EffectAudioVolume = 0.4f;
			GameController.BGMAudioVolume = 0.5f;
			// Changing the static setting updates the loop at once: 0.5 * 0.4 = 0.2.
			Assert.Equal(0.5f * 0.4f, source.volume, 3);
			Assert.Equal(0.5f, controller.BGMAudio2.volume, 3);
			go.SetActive(false);
			// Deactivating the loop starts the music again.
			Assert.True(controller.BGMAudio2.isPlaying);
			// The volumes are static and shared by all tests, so they go back to 0.8.
			GameController.EffectAudioVolume = 0.8f;
			GameController.BGMAudioVolume = 0.8f;
			Object.Destroy(go);
			host.Run(0.1f);
		}
	}
}
