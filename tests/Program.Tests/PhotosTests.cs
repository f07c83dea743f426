/*
 * Checks in-game photos. The camera button opens the photograph window. The level's head is
 * visible as the capture starts and hidden after, and ccIntro.png is written on a worker thread
 * and shown full size. The gallery in the achievements scene lists the photo and shares it. The
 * second test seeds files to check which names count and that the tenth photo unlocks the
 * achievement. Dispose locks the camera menu again, closes the window, restores the level and
 * deletes the cc files so counts do not carry between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class PhotosTests : IDisposable
	{
		readonly GameHost host;

		public PhotosTests(GameHost host)
		{
			this.host = host;
		}

		public void Dispose()
		{
			GameController.SetIsUnlockCameraMenu(false);
			GUIControl.CloseWindow(ScreenName.Photograph);
			LevelsTests.Restore(host);
			foreach (string file in Directory.GetFiles(host.DataPath, "cc*"))
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void TheCameraWritesTheLevelPhotoAndTheGalleryListsAndSharesIt()
		{
			GameController.ResetGame();
			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			host.Run(2f);
			Assert.False(GameUI.This.cameraUI.gameObject.activeSelf);
			GameUI.This.SetCameraMenuIsShow(true);
			// A head of the level, shown only while the photo is taken.
			GameObject headShow = new GameObject("HeadShow");
			// AddComponent on an inactive object defers Awake and OnEnable, so the fields are set
			// before the component first runs.
			headShow.SetActive(false);
			HeadShow head = headShow.AddComponent<HeadShow>();
			head.headImage = new GameObject("Head").AddComponent<SpriteRenderer>();
			head.sprites = new List<Sprite> { Resources.Load<Sprite>("Achivement/open") };
			headShow.SetActive(true);
			bool headShown = false;
			// The handler reads the head's state at the moment the photo starts. It is removed in
			// finally so the static event keeps no closure for later tests.
			Action onStart = () => headShown = head.headImage.gameObject.activeSelf;
			PhotographWindow.OnPhotographStart += onStart;
			try
			{
				host.Run(0.1f);
				HeadlessInput.Click(host.Find("GameUI(Clone)/CameraMenu"));
				host.Run(1f);
			}
			finally
			{
				PhotographWindow.OnPhotographStart -= onStart;
			}
			Assert.Equal(ScreenName.Photograph, GUIControl.currentWindow);
			Assert.True(headShown);
			Assert.False(head.headImage.gameObject.activeSelf);
			Assert.Equal("Take a photo in every scene.<color=#E58900>(1/10)</color>", UnityEngine.Object.FindObjectOfType<AchievementUI>().explainText.text);
			string file = Path.Combine(host.DataPath, "ccIntro.png");
			// The file is written on a worker thread, which the stepped frames do not wait for.
			Texture2D png = new Texture2D(2, 2);
			// LoadImage fails on a file still being written, so the loop retries until the whole
			// PNG decodes.
			Until(() => File.Exists(file) && png.LoadImage(File.ReadAllBytes(file)));
			Assert.Equal(new[] { 1920, 1080 }, new[] { png.width, png.height });
			RawImage shown = host.Find("PhotographWindow(Clone)/Photo").GetComponent<RawImage>();
			Assert.True(shown.enabled);
			Assert.Equal(1920, shown.texture.width);

			// Closing takes between half a second and a second: the window is still current after
			// 0.5 s and gone after 1 s.
			HeadlessInput.Click(host.Find("PhotographWindow(Clone)/Close"));
			host.Run(0.5f);
			Assert.Equal(ScreenName.Photograph, GUIControl.currentWindow);
			host.Run(0.5f);
			Assert.Equal(ScreenName.None, GUIControl.currentWindow);
			HeadlessInput.Click(host.Find("GameUI(Clone)/Back"));
			host.Run(6f);
			Assert.Contains("\"IsUnlockCameraMenu\":true", SaveDataManager.GetData("GameData", ""));

			HeadlessInput.Click(host.Find("MainScene(Clone)/Achievements"));
			host.Run(0.5f);
			HeadlessInput.Click(host.Find("AchivementScene(Clone)/PhotosTab"));
			AchivementScene scene = (AchivementScene)GUIControl.CurrentScene;
			Until(() => scene.photoImages.Objects.Count > 0);
			Assert.False(scene.loading.activeSelf);
			PhotoImageItem photo = Assert.Single(scene.photoImages.Objects);
			Assert.Equal(1920, photo.rawImage.texture.width);
			HeadlessInput.Click(photo.gameObject);
			Assert.Equal(new[] { file.Replace('\\', '/') }, NativeShare.LastShared.Files);
			Assert.Equal("Game Photo Share", NativeShare.LastShared.Subject);
		}

		/// <summary>Steps frames until the condition holds (files load and save on worker threads).</summary>
		void Until(Func<bool> condition)
		{
			// The loop makes at most 500 tries, each a 10 ms sleep plus one 1/60 s frame, about 5
			// s of wall time. The final assert fails if the condition never held.
			for (int i = 0; i < 500 && !condition(); i++)
			{
				Thread.Sleep(10);
				host.Run(1 / 60f);
			}
			Assert.True(condition());
		}

		[Fact]
		public void OnlyConfiguredPngPhotosCountAndTheLastOneUnlocksTheAchievement()
		{
			// Only cc3.png and ccIntro.png count. cc12 is outside the ten levels used below,
			// cc5.jpg is not a png, and xcc6 lacks the cc prefix.
			foreach (string name in new[] { "cc3.png", "cc12.png", "cc5.jpg", "ccIntro.png", "xcc6.png" })
			{
				File.WriteAllBytes(Path.Combine(host.DataPath, name), new byte[] { 1 });
			}
			Assert.Equal(2, GameController.GetPhotoNumber());
			Assert.Equal(10, GameController.GetMaxPhotoNumber());
			Assert.Equal("Take a photo in every scene.<color=#4a8e50>(2/10)</color>", AchievementsTests.Row(host, "Photographer").explainText.text);

			List<string> seen = new List<string>();
			List<AchivementItem> unlocked = new List<AchivementItem>();
			Action<AchivementItem, string> onSee = (item, text) => seen.Add(text);
			Action<AchivementItem> onUnlock = unlocked.Add;
			GameController.OnSeeAchievement += onSee;
			GameController.OnUnLockAchievement += onUnlock;
			try
			{
				// A level that has its photo gives no hint; another counts the photo being taken.
				EgoManager.Current.GotoLevelAsync("cc3");
				host.Run(2f);
				GameController.ShowHead();
				Assert.Empty(seen);
				EgoManager.Current.GotoLevelAsync("cc6");
				host.Run(2f);
				// cc6 has no file, so showing its head hints at the photo about to be taken: 2 + 1
				// = 3.
				GameController.ShowHead();
				Assert.Equal(new[] { "Take a photo in every scene.<color=#E58900>(3/10)</color>" }, seen);

				foreach (string level in new[] { "cc5", "cc14", "cc15", "cc16", "cc17", "cc19", "cc22" })
				{
					File.WriteAllBytes(Path.Combine(host.DataPath, level + ".png"), new byte[] { 1 });
				}
				Assert.Empty(unlocked);
				// Now nine files exist, and the current level cc6 makes ten of ten, so this
				// ShowHead unlocks the achievement exactly once.
				GameController.ShowHead();
				Assert.Equal(DialogId.achivement_photo, Assert.Single(unlocked).nameID);
			}
			finally
			{
				GameController.OnSeeAchievement -= onSee;
				GameController.OnUnLockAchievement -= onUnlock;
			}
		}
	}
}
