/*
 * Covers the sample screens and the small shared helpers. A separate player booted with the
 * ExampleObject walks the sample menu, game, credit and option screens, and a second run reads
 * back the settings. In the shared game, the tests cover the logo and level redirects, camera and
 * canvas fitting, EgoTool conversions, layer masks and random draws, the debug GUI and exception
 * log, and a set of small components and containers. Tests that change global state (screen
 * resolution, a private static flag, the main canvas) put it back in finally. Dispose returns the
 * game to its starting level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prinebex;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class SamplesTests : IDisposable
	{
		readonly GameHost host;

		public SamplesTests(GameHost host)
		{
			this.host = host;
		}

		public void Dispose()
		{
			LevelsTests.Restore(host);
		}

		[Fact]
		public void TheSamplesBootObjectStartsTheSampleScreens()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				string first = player.Run("tree\nclick Option\nclick Music\ndrag Sound 150 0\nclick Language\nclick Done\n" +
					"click Start\nwait 2\ntree\nclick Back\nwait 2\ntree\nclick Credit\ntree\n", null, "ExampleObject");
				// The text before the first "> tree" is element 0, so trees[1] to trees[4] are the
				// four dumps in script order.
				string[] trees = first.Split("> tree");
				Assert.Contains("Scene ExampleMenuScene(Clone) (ExampleMenuScene)\n  Version text \"1.0.1\"", trees[1]);
				Assert.Contains("当前关卡：Level1", first);
				Assert.Contains("Scene ExampleGameScene(Clone)", trees[2]);
				Assert.DoesNotContain("ExampleMenuScene", trees[2]);
				Assert.Contains("Scene ExampleMenuScene(Clone)", trees[3]);
				Assert.Contains("Scene CreditScene(Clone) (EgoScene)\n  Title text \"Credit\"", trees[4]);
				Assert.DoesNotContain("未找到配置", first);

				string second = player.Run("click Option\ntree\nclick Done\nclick Exit\ntree\n", null, "ExampleObject");
				// The second run reads back the slider values set by the click and drag in the
				// first run, and the language chosen there.
				Assert.Contains("Window ExampleOptionWindow(Clone) (ExampleOptionWindow)\n  Music slider 0.5\n  Sound slider 0.75\n", second);
				Assert.Contains("Language/Label text \"简体中文\"", second);
				// Exit ends the player: the tree after it never runs.
				Assert.Equal(second.IndexOf("> tree"), second.LastIndexOf("> tree"));
				Assert.Contains("Player ended", second);
			}
		}

		[Fact]
		public void TheLogoHoldsMainSceneAndALevelOpenedFirstGoesThere()
		{
			LogoLevel logo = new GameObject("Logo").AddComponent<LogoLevel>();
			host.Run(1f);
			Assert.NotEqual("MainScene", SceneManager.GetActiveScene().name);
			logo.MoveToMainScene();
			host.Run(0.1f);
			Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
			// Destroyed Unity objects compare equal to null, so this shows the logo removed itself
			// after loading MainScene.
			Assert.True(logo == null);

			// A level opened before the game was started.
			FieldInfo inited = typeof(EgoManager).GetField("inited", BindingFlags.NonPublic | BindingFlags.Static);
			EgoManager.GotoScene("Level1");
			host.Run(0.1f);
			GameObject fake = new GameObject("Fake"), level = new GameObject("LevelObject");
			level.SetActive(false);
			level.AddComponent<LevelObject>().fakieObj = fake;
			inited.SetValue(null, false);
			try
			{
				level.SetActive(true);
			}
			finally
			{
				inited.SetValue(null, true);
			}
			Assert.False(fake.activeSelf);
			host.Run(0.1f);
			Assert.Equal("MainScene", SceneManager.GetActiveScene().name);

			// In a started game, its Main button goes back to the menu and the level is cleared.
			EgoManager.Current.GotoLevel("1");
			host.Run(1f);
			LevelObject levelObject = new GameObject("LevelObject").AddComponent<LevelObject>();
			levelObject.ClickMain();
			host.Run(2f);
			Assert.Equal(ScreenName.Menu, GUIControl.CurrentSceneName);
			Assert.True(levelObject == null);
			Assert.False(LogicModule.Instance.IsHoleShow);
		}

		/// <summary>
		/// The design is 1920 × 1080 at 100 pixels per unit, giving half-height 5.4 and half-width
		/// 9.6. Fitting the width gives 9.6 × h / w: for 1600 × 1200 this is 7.2, and for 2400 ×
		/// 1080 it is 4.32. The landscape rows keep the larger of the two fits, while the other
		/// rows fit the width.
		/// </summary>
		[Theory]
		[InlineData(1920, 1080, true, 5.4f)]
		[InlineData(1600, 1200, true, 7.2f)]
		[InlineData(2400, 1080, true, 5.4f)] // a full display swaps to fitting the height
		[InlineData(2400, 1080, false, 4.32f)]
		[InlineData(1920, 1080, false, 5.4f)]
		public void TheCameraFitsTheScreenShape(int width, int height, bool landscape, float size)
		{
			Screen.SetResolution(width, height, true);
			try
			{
				GameObject go = new GameObject("FitCamera");
				go.AddComponent<Camera>();
				CameraAdaption adaption = go.AddComponent<CameraAdaption>();
				adaption.adaptByLandscape = landscape;
				host.Run(0.1f);
				Assert.Equal(size, go.GetComponent<Camera>().orthographicSize, 3);
				Assert.True(adaption.IsInit);
				UnityEngine.Object.Destroy(go);
			}
			finally
			{
				// The resolution is restored here so later tests keep the 1920 × 1080 screen.
				Screen.SetResolution(1920, 1080, true);
			}
		}

		[Fact]
		public void TheCanvasPanelsAndScreenConversionsFitTheDesign()
		{
			CanvasScaler scaler = EgoManager.Current.canvasScaler;
			Assert.Equal(new Vector2(1920, 1080), scaler.referenceResolution);
			// A matchWidthOrHeight of 0 makes the canvas scale by width alone.
			Assert.Equal(0f, scaler.matchWidthOrHeight);

			// Play time takes the orientation from the settings (landscape), not the inspector flag.
			GameObject panel = new GameObject("Panel", typeof(RectTransform));
			UIAutoFix fix = panel.AddComponent<UIAutoFix>();
			// The flag is set to portrait, yet the landscape anchors (0.9, 1) are applied.
			fix.isHorizontal = false;
			fix.horizontalData = new UIAutoFix.AnchorData { anchorMin = new Vector2(0.1f, 0), anchorMax = new Vector2(0.9f, 1) };
			fix.verticalData = new UIAutoFix.AnchorData { anchorMin = Vector2.zero, anchorMax = Vector2.one };
			host.Run(0.1f);
			Assert.Equal(new Vector2(0.9f, 1), ((RectTransform)panel.transform).anchorMax);
			UnityEngine.Object.Destroy(panel);

			// 100 pixels per world unit around the screen centre, on the boot camera (size 5.4).
			Assert.Equal(new Vector3(960, 540, 10), EgoTool.WorldToScreenPos(Vector3.zero));
			// From the centre (960, 540), 100 pixels right is x 1 and 200 pixels down is y −2.
			Vector3 world = EgoTool.ScreenToWorldPos(new Vector2(1060, 340));
			Assert.Equal(1f, world.x, 3);
			Assert.Equal(-2f, world.y, 3);
			// Layer 5 is Unity's built-in UI layer.
			GameObject ui = new GameObject("UILayer") { layer = 5 };
			Assert.True(EgoTool.IsInLayerMask(ui, "UI"));
			Assert.False(EgoTool.IsInLayerMask(ui, "Water"));
			// The masks are bit sets: 5 is 0b101, and adding layer 1 sets bit 2 to give 7. Adding
			// it again or removing it from 5 changes nothing.
			Assert.Equal(7, EgoTool.AddToLayerMask(5, 1));
			Assert.Equal(7, EgoTool.AddToLayerMask(7, 1));
			Assert.Equal(5, EgoTool.RemoveFromLayerMask(7, 1));
			Assert.Equal(5, EgoTool.RemoveFromLayerMask(5, 1));
			UnityEngine.Object.Destroy(ui);
			// Unseeded draws in a row differ; a seed repeats its draw.
			Assert.InRange(Enumerable.Range(0, 1000).Select(i => EgoTool.RandomRange(0, 1000000)).Distinct().Count(), 990, 1000);
			Assert.InRange(Enumerable.Range(0, 1000).Select(i => EgoTool.RandomRange(0f, 1f)).Distinct().Count(), 990, 1000);
			Assert.Equal(EgoTool.RandomRange(0, 1000000, 7), EgoTool.RandomRange(0, 1000000, 7));
		}

		[Serializable]
		public class Names : UnityDictionary<string, int> { }

		[Serializable]
		public class NamesHolder { public Names names = new Names(); }

		static int Popup(int index, params string[] options)
		{
			// Popup is private and static, so it is called through reflection.
			return (int)typeof(GUILayoutEX).GetMethod("Popup", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { index, options });
		}

		[Fact]
		public void DebugToolsDrawOnTheGUIAndCollectTheLog()
		{
			EgoManager.ShowFPS();
			host.Run(1f);
			Assert.Contains("FPS：60.00", HeadlessGUI.Drawn);
			EgoManager.CloseFPS();
			host.Run(0.1f);
			Assert.DoesNotContain("FPS：60.00", HeadlessGUI.Drawn);

			Debug.LogWarning("on-screen line");
			host.Run(0.1f);
			Assert.DoesNotContain("Warning: on-screen line", HeadlessGUI.Drawn);
			EgoLogOutput.instance.logOnGUI = true;
			host.Run(0.1f);
			EgoLogOutput.instance.logOnGUI = false;
			// The warning is drawn only in the frame that ran with logOnGUI on.
			Assert.Contains("Warning: on-screen line", HeadlessGUI.Drawn);

			ExceptionLog.exceptionLog.Clear();
			GameObject logger = new GameObject("ExceptionLog");
			logger.AddComponent<ExceptionLog>();
			Debug.LogError("only an error");
			Debug.LogException(new InvalidOperationException("first"));
			Debug.LogException(new ArgumentException("second"));
			// Only exceptions logged while the component lives are collected, so LogError is
			// skipped. Destroy takes effect at the frame's end, so the step runs before "after" is
			// logged.
			UnityEngine.Object.Destroy(logger);
			host.Run(0.1f);
			Debug.LogException(new Exception("after"));
			ExceptionLog.CopyExceptionLog();
			string copied = GUIUtility.systemCopyBuffer;
			Assert.StartsWith("InvalidOperationException: first \n", copied);
			Assert.Contains("\nArgumentException: second \n", copied);
			Assert.DoesNotContain("only an error", copied);
			Assert.DoesNotContain("after", copied);

			// An accordion item opens on its button; a popup inside it opens, then picks an option.
			int selected = 1;
			GUIContentGroup group = new GUIContentGroup { contentItems = new List<GUIContentItem>() };
			group.contentItems.Add(new GUIContentItem("Tools", () => selected = Popup(selected, "a", "b", "c", "d", "e")));
			group.contentItems.Add(new GUIContentItem("Scenes", null));
			// Clearing the open popups stops state from earlier frames opening one here.
			GUILayoutEX.opens.Clear();
			host.Run(1f / 60);
			HeadlessGUI.Click("Tools");
			group.OnGUI();
			Assert.True(group.contentItems[0].isOpen);
			Assert.Equal(new[] { "Tools", "b", "Scenes" }, HeadlessGUI.Drawn);
			HeadlessGUI.Click("b");
			group.OnGUI();
			host.Run(1f / 60);
			HeadlessGUI.Click("e");
			group.OnGUI();
			// The popup opens as "[b]" with all options, and clicking "e" returns its index 4.
			// Opening Scenes then closes Tools, so only one item stays open.
			Assert.Equal(new[] { "Tools", "[b]", "a", "b", "c", "d", "e", "Scenes" }, HeadlessGUI.Drawn);
			Assert.Equal(4, selected);
			HeadlessGUI.Click("Scenes");
			group.OnGUI();
			Assert.False(group.contentItems[0].isOpen);
			Assert.True(group.contentItems[1].isOpen);
		}

		[Fact]
		public void SmallHelpersKeepTheirData()
		{
			GameObject label = new GameObject("Ver");
			Text text = label.AddComponent<Text>();
			label.AddComponent<LocalizationLabel>();
			label.AddComponent<BuildVer>().verShow = label.GetComponent<LocalizationLabel>();
			PrineBex.ButtonLabel button = label.AddComponent<PrineBex.ButtonLabel>();
			button.text = text;
			button.disableColor = Color.gray;
			host.Run(0.1f);
			Assert.Equal("Ver: 20210202a\nbuild: " + Application.version, text.text);
			button.UpdateLabelState(true);
			Assert.Equal(Color.gray, text.color);
			button.UpdateLabelState(false);
			Assert.Equal(Color.white, text.color);

			// Four shifted copies, then the text itself.
			ToJOutline outline = label.AddComponent<ToJOutline>();
			outline.effectDistance = new Vector2(2, 3);
			VertexHelper vh = new VertexHelper();
			foreach (float x in new[] { 0f, 10f, 0f })
			{
				vh.AddVert(new UIVertex { position = new Vector3(x, x, 0), color = Color.white });
			}
			vh.AddTriangle(0, 1, 2);
			outline.ModifyMesh(vh);
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			// The triangle's three vertices come out as five copies, giving 15. Element 1 of each
			// copy is the vertex (10, 10) moved by (±2, ±3), and the last copy is the text
			// unmoved.
			Assert.Equal(15, verts.Count);
			Assert.Equal(new[] { new Vector3(12, 13, 0), new Vector3(12, 7, 0), new Vector3(8, 13, 0), new Vector3(8, 7, 0), new Vector3(10, 10, 0) },
				new[] { 1, 4, 7, 10, 13 }.Select(i => verts[i].position));
			UnityEngine.Object.Destroy(label);

			NamesHolder holder = new NamesHolder();
			holder.names.Add("a", 1);
			holder.names["b"] = 2;
			string json = JsonUtility.ToJson(holder);
			Assert.Contains("\"_keys\":[\"a\",\"b\"]", json);
			Names back = JsonUtility.FromJson<NamesHolder>(json).names;
			Assert.Equal(2, back.Count);
			Assert.Equal(2, back["b"]);
			// A missing key reads as 0 instead of throwing.
			Assert.Equal(0, back["c"]);

			BetterList<int> list = new BetterList<int>();
			foreach (int i in new[] { 5, 3, 9, 1 })
			{
				list.Add(i);
			}
			// 5 3 9 1 becomes 5 7 3 9 1. The insert past the end appends 8, and removing 9 and
			// then index 0 leaves 7 3 1 8. Sorting gives 1 3 7 8, Pop takes 8, and 7 is then at
			// index 2.
			list.Insert(1, 7);
			list.Insert(10, 8);
			Assert.True(list.Remove(9));
			list.RemoveAt(0);
			list.Sort((a, b) => a - b);
			Assert.Equal(new[] { 1, 3, 7, 8 }, list.ToArray());
			Assert.Equal(8, list.Pop());
			Assert.Equal(2, list.IndexOf(7));
		}

		/// <summary>
		/// A build 40 days old is expired, and 28.5 days shows the two-days-left note. forceExpire
		/// expires even a 1-day build, and with protection off nothing expires.
		/// </summary>
		[Theory]
		[InlineData(40, false, false, true)]
		[InlineData(28.5, false, false, false)]
		[InlineData(1, true, false, true)]
		[InlineData(40, false, true, false)]
		public void ABetaBuildExpiresAfterItsDays(double daysAgo, bool forceExpire, bool protectionOff, bool expired)
		{
			GameObject canvas = host.Find("MainObject/Canvas");
			GameObject go = new GameObject("Copyright");
			CopyrightProtection protection = go.AddComponent<CopyrightProtection>();
			protection.protectionMode = !protectionOff;
			protection.forceExpire = forceExpire;
			protection.isShowDesc = true;
			// The private build time is written in round-trip "o" form, which is how the component
			// reads it.
			typeof(CopyrightProtection).GetField("buildTime", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(protection, DateTime.Now.AddDays(-daysAgo).ToString("o"));
			try
			{
				host.Run(0.1f);
				Assert.Equal(!expired, canvas.activeSelf);
				Assert.Equal(expired, HeadlessGUI.Drawn.Contains("Beta版本已过期~"));
				Assert.Equal(daysAgo == 28.5, HeadlessGUI.Drawn.Contains("Copyright©prinebex(Beta version)\nExpires in 2 days~"));
			}
			finally
			{
				UnityEngine.Object.Destroy(go);
				canvas.SetActive(true);
				host.Run(0.1f);
			}
		}
	}
}
