/*
 * Checks the drawing pad. A separate player draws in a level, and its saved page is read back from
 * the PNG under its data path. A second run loads the page again and erases part of it. In the
 * shared game, the pad locks scene input and drives the menu's effect, and Delete clears the page
 * only after OK. Brush falloff and stroke erasing are tested on bare objects. Dispose returns the
 * shared game to its starting level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class PaintingTests : IDisposable
	{
		readonly GameHost host;

		public PaintingTests(GameHost host)
		{
			this.host = host;
		}

		public void Dispose()
		{
			LevelsTests.Restore(host);
		}

		/// <summary>
		/// LoadImage replaces the texture's size and contents with the PNG's, so x and y are the
		/// saved image's pixels, with y counted from the bottom.
		/// </summary>
		static Color Pixel(string file, int x, int y)
		{
			Texture2D tex = new Texture2D(2, 2);
			tex.LoadImage(File.ReadAllBytes(file));
			return tex.GetPixel(x, y);
		}

		[Fact]
		public void APageDrawnInALevelIsSavedAndLoadedBackAndTheMapMarksTheLevel()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				string file = Path.Combine(player.DataPath, "Image_0.png");
				// The pad's page is screen-sized: a drag from its centre paints at those screen pixels.
				string first = player.Run("click AgreeToggle\nclick Agree\nclick Start\nwait 2\nclick PaintingButton\nclick Colors/Red\n" +
					"drag Page0 300 0\nclick Painting/Close\nclick MapButton\nwait 1\nclick Map/Close\nwait 1\ntree\n");
				// The map logs the level whose position it marks.
				Assert.Contains("> click MapButton\nccIntro\n", first);
				string tree = first.Substring(first.LastIndexOf("> tree"));
				Assert.Contains("MenuList/MapButton button", tree);
				Assert.DoesNotContain("Window Map", tree);
				Assert.DoesNotContain("Window Painting", tree);
				// The drag runs 300 pixels right from the page centre along row 540, so x 1200 is
				// inside the stroke and row 550 is outside it.
				Assert.Equal(Color.red, Pixel(file, 1200, 540));
				Assert.Equal(Color.clear, Pixel(file, 1200, 550));

				// Next time the page is loaded back; the eraser clears part of it and the rest is saved again.
				string second = player.Run("click Start\nclick OK\nwait 2\nclick PaintingButton\nclick Eraser\ndrag Page0 100 0\nclick Painting/Close\n");
				Assert.Contains("当前关卡：LevelccIntro", second);
				// The 100-pixel eraser drag clears x 1000, but x 1200 beyond its reach keeps the
				// red saved in the first run.
				Assert.Equal(Color.red, Pixel(file, 1200, 540));
				Assert.Equal(Color.clear, Pixel(file, 1000, 540));
			}
		}

		[Fact]
		public void ThePadLocksTheSceneAndSlidesTheMenuAwayAndDeleteAllClearsOnlyOnOk()
		{
			GameController.ResetGame();
			HeadlessInput.Click(host.Find("MainScene(Clone)/Start"));
			host.Run(2f);
			Transform origin = host.Find("MenuList/Menu").transform;
			Transform item = host.Find("MenuList/MapButton").transform;
			GameUI.This.OpenMenuList();
			HeadlessInput.Click(origin.gameObject);
			host.Run(0.5f);
			// After OpenMenuList, the first click on Menu gathers the items onto it, and the
			// second spreads them, leaving MapButton 2 × 128 = 256 left of Menu.
			Assert.Equal(origin.position.x, item.position.x);
			HeadlessInput.Click(origin.gameObject);
			host.Run(0.5f);
			Assert.Equal(origin.position.x - 2 * 128, item.position.x);

			HeadlessInput.Click(host.Find("MenuList/PaintingButton"));
			host.Run(0.5f);
			// While the pad is open, scene input is off and the first effect's size is 1; closing
			// puts back true and 0.
			Assert.False(GameController.OpenSceneInput);
			Assert.Equal(1f, GameUI.This.efList[0].size);
			GraphicLine pad = host.Find("Painting/Pad").GetComponent<GraphicLine>();
			HeadlessInput.Click(host.Find("Painting/Pen"));
			HeadlessInput.Click(host.Find("Painting/Colors/Black"));
			HeadlessInput.Drag(host.Find("Painting/Pad/Page0"), 100, 0);
			Assert.Equal(Color.black, pad.Texture2.GetPixel(1030, 540));
			// Closed (saved) and opened again: a page cleared without a new stroke is saved cleared.
			HeadlessInput.Click(host.Find("Painting/Close"));
			host.Run(0.5f);
			HeadlessInput.Click(host.Find("MenuList/PaintingButton"));
			host.Run(0.5f);

			foreach (string answer in new[] { "Cancel", "OK" })
			{
				HeadlessInput.Click(host.Find("Painting/Delete"));
				host.Run(0.5f);
				Assert.Equal("Clear the drawing?", host.Find("AlertWindow(Clone)/Message").GetComponent<Text>().text);
				Assert.Equal(Color.black, pad.Texture2.GetPixel(1030, 540));
				HeadlessInput.Click(host.Find("AlertWindow(Clone)/Alert/" + answer));
				host.Run(0.5f);
			}
			Assert.Equal(Color.clear, pad.Texture2.GetPixel(1030, 540));

			HeadlessInput.Click(host.Find("Painting/Close"));
			host.Run(0.5f);
			Assert.True(GameController.OpenSceneInput);
			Assert.False(pad.gameObject.activeInHierarchy);
			Assert.Equal(0f, GameUI.This.efList[0].size);
			Assert.Equal(Color.clear, Pixel(PhotographWindow.RootURL + "Image_0.png", 1030, 540));
		}

		/// <summary>
		/// The stroke runs along y 10 from x 10 to 30 with width 4. At full hardness, points 3
		/// pixels off the line or beyond an end are painted and points 5 pixels off are not. At
		/// hardness 1, half strength 2 pixels out means the fade ends at 4.
		/// </summary>
		[Theory]
		[InlineData(20, 13, 100f, 1f)]
		[InlineData(33, 10, 100f, 1f)]
		[InlineData(20, 15, 100f, 0f)]
		[InlineData(35, 10, 100f, 0f)]
		[InlineData(5, 10, 100f, 0f)]
		// A soft brush (hardness 1) fades with the distance: half way out is half strength.
		[InlineData(20, 12, 1f, 0.5f)]
		public void TheBrushPaintsOnlyWithinItsRadiusOfTheStroke(int x, int y, float hardness, float alpha)
		{
			Texture2D tex = new Texture2D(40, 20);
			Drawing.PaintLine(new Vector2(10, 10), new Vector2(30, 10), 4, Color.black, hardness, tex);
			Assert.Equal(alpha, tex.GetPixel(x, y).a, 2);
		}

		[Theory]
		// A cut in the middle leaves the two ends; the erased points (denser near the cut) go.
		[InlineData(5f, 0f, "0 1 2 3 4|6 7 8 9 10")]
		// Near an end the short rest is dropped.
		[InlineData(9f, 0f, "0 1 2 3 4 5 6 7 8")]
		// A point off the line leaves it whole.
		[InlineData(5f, 3f, "0 1 2 3 4 5 6 7 8 9 10")]
		public void ErasingAStrokeCutsItIntoTheRemainingPieces(float x, float y, string expected)
		{
			GameObject go = new GameObject("Line");
			Line line = go.AddComponent<Line>();
			line.lineRenderer = go.AddComponent<LineRenderer>();
			line.edgeCollider = go.AddComponent<EdgeCollider2D>();
			Vector3[] points = Enumerable.Range(0, 11).Select(i => new Vector3(i, 0, 0)).ToArray();
			line.lineRenderer.positionCount = points.Length;
			line.lineRenderer.SetPositions(points);
			List<Line> pieces = null;
			// This is radius 1 over points one unit apart. A cut at 5 removes only point 5, and a
			// cut at 9 also drops the lone point 10. The pieces are handed to the callback after
			// frames run, hence the step.
			line.Erase(new Vector3(x, y, 0), 1, result => pieces = result);
			host.Run(0.2f);

			Assert.Equal(expected, string.Join("|", pieces.Select(piece =>
			{
				Vector3[] p = new Vector3[piece.lineRenderer.positionCount];
				piece.lineRenderer.GetPositions(p);
				Assert.Equal(p.Select(v => (Vector2)v), piece.edgeCollider.points);
				return string.Join(" ", p.Select(v => v.x));
			})));
			// A stroke that was cut is destroyed (Unity's null), and one left whole survives.
			Assert.Equal(y == 0f, go == null);
			foreach (Line piece in pieces)
			{
				UnityEngine.Object.Destroy(piece.gameObject);
			}
		}
	}
}
