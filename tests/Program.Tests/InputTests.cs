/*
 * Drives the input layer through the headless runtime and checks what a player would see: the
 * virtual cursor moved by pad keys, stick and trigger edges reported to static handlers, mouse and
 * touch presses, and keyboard navigation between EgoNavigationItem objects. Every test works on
 * the GameHost shared by the xUnit "Game" collection, so each one puts back the singletons it
 * touches in a finally block: the cursor is hidden, static handlers are nulled, the hover is
 * cleared and created objects are destroyed. Time passes only through host.Run, so each expected
 * distance or event count follows from the seconds run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class InputTests
	{
		/// <summary>
		/// The same GameHost reaches every class in the "Game" collection, and xUnit runs that
		/// collection's tests one at a time, which the static state used here relies on.
		/// </summary>
		readonly GameHost host;
		/// <summary>
		/// Collects handler calls in order; xUnit builds a new instance for each test, so every
		/// test starts with an empty log.
		/// </summary>
		readonly List<string> log = new List<string>();

		public InputTests(GameHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// The virtual cursor owned by the manager singleton; tests start it at the screen centre
		/// (960, 540).
		/// </summary>
		static Mouse Cursor0 { get { return MouseModelManager.INSTANCE.mouse; } }

		// A UI image on top of the boot canvas, centred at the given screen point.
		static GameObject OnTop(string name, float x, float y, float size)
		{
			var go = new GameObject(name, typeof(RectTransform), typeof(Image));
			// Parented to the manager's parent, so the image lies on the same canvas as the
			// virtual cursor.
			go.transform.SetParent(MouseModelManager.INSTANCE.transform.parent, false);
			var rt = (RectTransform)go.transform;
			// Turns a screen point into an offset from the canvas centre at (960, 540): the point
			// (1260, 540) becomes (300, 0).
			rt.anchoredPosition = new Vector2(x - 960, y - 540);
			rt.sizeDelta = new Vector2(size, size);
			return go;
		}

		static string Flags(bool left, bool right, bool up, bool down)
		{
			// Builds the direction text in L, R, U, D order, so up alone gives "U" and no flag
			// gives "", which is what the expected logs hold.
			return (left ? "L" : "") + (right ? "R" : "") + (up ? "U" : "") + (down ? "D" : "");
		}

		[Fact]
		public void PadKeysMoveTheCursorOverAButtonAndJClicksIt()
		{
			Cursor0.SetPosition(new Vector3(960, 540, 0));
			var target = OnTop("PadTarget", 1260, 540, 100);
			int clicks = 0;
			target.AddComponent<Button>().onClick.AddListener(() => clicks++);
			try
			{
				// Held for 2 s at the slow rate of 150 px/s shown by the next test, D moves the
				// cursor 300 px, from 960 to 1260, the button's centre; the asserted range is the
				// button's 100 px width.
				HeadlessInput.SetKey(KeyCode.D, true);
				host.Run(2f);
				HeadlessInput.SetKey(KeyCode.D, false);
				host.Run(0.1f);
				Assert.True(Cursor0.IsShow);
				// While the virtual cursor shows, the system cursor stays hidden.
				Assert.False(Cursor.visible);
				Assert.InRange(MouseModelManager.MousePosition(Vector3.zero).x, 1210f, 1310f);
				Assert.Equal(0, clicks);

				// J clicks whatever lies under the virtual cursor, without any pointer event.
				HeadlessInput.Key(KeyCode.J);
				Assert.Equal(1, clicks);

				// A real mouse press takes over: the virtual cursor hides, the system one shows.
				HeadlessInput.Click(target);
				Assert.Equal(2, clicks);
				Assert.False(Cursor0.IsShow);
				Assert.True(Cursor.visible);
			}
			finally
			{
				Object.DestroyImmediate(target);
				// Hiding the virtual cursor brings the system cursor back, as the next test
				// asserts after the same call, so later tests start with the real mouse.
				MouseModelManager.HiddenMouse();
			}
		}

		/// <summary>
		/// Rows: slow 150 px/s for 0.5 s gives 75 px, so x = 1035; with K the rate is 500 px/s, so
		/// 250 px and x = 1210; W with K for 2 s would reach 1540 but stops at the top edge 1080; A
		/// for 10 s would go 1500 px left but stops at 0.
		/// </summary>
		[Theory]
		[InlineData(KeyCode.D, false, 0.5f, 1035f, 540f)]
		[InlineData(KeyCode.D, true, 0.5f, 1210f, 540f)]
		[InlineData(KeyCode.W, true, 2f, 960f, 1080f)]
		[InlineData(KeyCode.A, false, 10f, 0f, 540f)]
		public void StickMovesAtSlowOrShoulderSpeedWithinLimits(KeyCode key, bool shoulder, float seconds, float x, float y)
		{
			Cursor0.SetPosition(new Vector3(960, 540, 0));
			try
			{
				HeadlessInput.SetKey(key, true);
				// K is set to the row's value every time, so a false row keeps the slow rate.
				HeadlessInput.SetKey(KeyCode.K, shoulder);
				host.Run(seconds);
			}
			finally
			{
				HeadlessInput.SetKey(key, false);
				HeadlessInput.SetKey(KeyCode.K, false);
				// Keys are released before the position is read, and the extra 0.1 s must not move
				// the cursor, since positions are compared to two decimals.
				host.Run(0.1f);
			}
			Vector3 pos = MouseModelManager.MousePosition(Vector3.zero);
			Assert.Equal(x, pos.x, 2);
			Assert.Equal(y, pos.y, 2);
			MouseModelManager.HiddenMouse();
			// After HiddenMouse the system cursor is visible again.
			Assert.True(Cursor.visible);
		}

		[Fact]
		public void StickPressAndReleaseReachTheStaticHandlersOnce()
		{
			// Each handler receives the four direction flags; logging them by name checks both
			// which edge fired and which directions it reported.
			MouseModelManager.OnLeftAxisDownHandle = (l, r, u, d) => log.Add("Ldown " + Flags(l, r, u, d));
			MouseModelManager.OnLeftAxisUpHandle = (l, r, u, d) => log.Add("Lup " + Flags(l, r, u, d));
			MouseModelManager.OnRightAxisDownHandle = (l, r, u, d) => log.Add("Rdown " + Flags(l, r, u, d));
			MouseModelManager.OnRightAxisUpHandle = (l, r, u, d) => log.Add("Rup " + Flags(l, r, u, d));
			var right = new List<Vector2>();
			// Collects every vector given to OnRightAxisHandle, so the last entry is the right
			// stick's current value.
			MouseModelManager.OnRightAxisHandle = v => right.Add(v);
			try
			{
				HeadlessInput.SetKey(KeyCode.W, true);
				host.Run(0.1f);
				// Turning while held is no new press.
				HeadlessInput.SetKey(KeyCode.D, true);
				host.Run(0.1f);
				// Releasing both keys gives one "Lup" that reports only U, the direction the press
				// began with.
				HeadlessInput.SetKey(KeyCode.W, false);
				HeadlessInput.SetKey(KeyCode.D, false);
				host.Run(0.1f);
				// A part-way stick presses with no exact direction; its release reports the last one.
				HeadlessInput.SetAxis("Horizontal", 0.5f);
				host.Run(0.1f);
				HeadlessInput.SetAxis("Horizontal", 0f);
				host.Run(0.1f);
				// The arrow keys drive the right stick: its value reaches OnRightAxisHandle as
				// Vector2.up while held and Vector2.zero after release, with its own down and up
				// edges.
				HeadlessInput.SetKey(KeyCode.UpArrow, true);
				host.Run(0.1f);
				Assert.Equal(Vector2.up, right[right.Count - 1]);
				HeadlessInput.SetKey(KeyCode.UpArrow, false);
				host.Run(0.1f);
				Assert.Equal(Vector2.zero, right[right.Count - 1]);
				// One down and one up per press on each stick; D while W was held added no edge.
				Assert.Equal(new[] { "Ldown U", "Lup U", "Ldown ", "Lup U", "Rdown U", "Rup U" }, log);
			}
			finally
			{
				// Static handlers outlive the test; left set, later tests would write into this
				// instance's log.
				MouseModelManager.OnLeftAxisDownHandle = null;
				MouseModelManager.OnLeftAxisUpHandle = null;
				MouseModelManager.OnRightAxisDownHandle = null;
				MouseModelManager.OnRightAxisUpHandle = null;
				MouseModelManager.OnRightAxisHandle = null;
				MouseModelManager.HiddenMouse();
			}
		}

		[Theory]
		[InlineData(PlatformButton.L2, "LT")]
		[InlineData(PlatformButton.R2, "RT")]
		public void TriggerLatchesReportOnePressAndOneRelease(PlatformButton trigger, string axis)
		{
			var pad = new MouseControlPC();
			try
			{
				// 0.8 on the trigger axis counts as pressed, and one frame at 60 fps is enough for
				// the latch to see it.
				HeadlessInput.SetAxis(axis, 0.8f);
				host.Run(1f / 60);
				Assert.True(pad.isButtonDown(trigger));
				// A second read in the same frame returns false: each edge is reported to one read
				// only.
				Assert.False(pad.isButtonDown(trigger));
				Assert.False(pad.isButtonUp(trigger));
				HeadlessInput.SetAxis(axis, 0f);
				host.Run(1f / 60);
				Assert.False(pad.isButtonDown(trigger));
				Assert.True(pad.isButtonUp(trigger));
				Assert.False(pad.isButtonUp(trigger));
			}
			finally
			{
				// The axis is zeroed and a frame run so the latch starts clear for the next row.
				HeadlessInput.SetAxis(axis, 0f);
				host.Run(1f / 60);
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void PressReportsItsDownOnceAndThePosition(bool touch)
		{
			// The same steps run against mouse and touch input through the shared BaseInput
			// members.
			BaseInput input = touch ? (BaseInput)new EgoTouchInput() : new EgoMouseInput();
			var presses = new List<Vector2>();
			// Records InputPosition at the moment onPressDown fires, so the list holds where each
			// press began.
			input.onPressDown += () => presses.Add(input.InputPosition);
			// A 2000 px square centred on screen covers the whole 1920 by 1080 view.
			var shield = OnTop("Shield", 960, 540, 2000);
			try
			{
				if (touch) HeadlessInput.Touch(0, TouchPhase.Began, 300, 200); else HeadlessInput.PointerDown(300, 200);
				// Update is called directly rather than through host.Run, so each pointer step is
				// read exactly once.
				input.Update();
				if (touch) HeadlessInput.Touch(0, TouchPhase.Moved, 320, 220); else HeadlessInput.PointerMove(320, 220);
				input.Update();
				Assert.Equal(new Vector2(320, 220), input.InputPosition);
				if (touch) HeadlessInput.Touch(0, TouchPhase.Ended, 320, 220); else HeadlessInput.PointerUp(320, 220);
				input.Update();
				// The move and the release add no press: exactly one, at its start (300, 200), not
				// at (320, 220).
				Assert.Equal(new[] { new Vector2(300, 200) }, presses);
			}
			finally
			{
				Object.DestroyImmediate(shield);
				host.Run(0.1f);
			}
		}

		/// <summary>
		/// Builds a navigation item at a local position under root; group defaults to 0, the start
		/// item's group.
		/// </summary>
		EgoNavigationItem Item(Transform root, string name, float x, float y, EgoNavigationItem.Constraint constraint, int group = 0)
		{
			var go = new GameObject(name);
			go.transform.SetParent(root, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			var item = go.AddComponent<EgoNavigationItem>();
			item.constraint = constraint;
			item.group = group;
			return item;
		}

		/// <summary>
		/// With no constraint, right takes R at 100 over the nearer X and G, down finds nothing it
		/// may take and stays on S, and left follows the start's link; an Explicit start moves only
		/// by its links, Vertical stays put on right and Horizontal on up.
		/// </summary>
		[Theory]
		[InlineData(EgoNavigationItem.Constraint.None, EgoDirection.right, "R")]
		[InlineData(EgoNavigationItem.Constraint.None, EgoDirection.up, "U")]
		[InlineData(EgoNavigationItem.Constraint.None, EgoDirection.down, "S")]
		[InlineData(EgoNavigationItem.Constraint.None, EgoDirection.left, "Linked")]
		[InlineData(EgoNavigationItem.Constraint.Explicit, EgoDirection.left, "Linked")]
		[InlineData(EgoNavigationItem.Constraint.Explicit, EgoDirection.right, "S")]
		[InlineData(EgoNavigationItem.Constraint.Vertical, EgoDirection.right, "S")]
		[InlineData(EgoNavigationItem.Constraint.Vertical, EgoDirection.up, "U")]
		[InlineData(EgoNavigationItem.Constraint.Horizontal, EgoDirection.up, "S")]
		[InlineData(EgoNavigationItem.Constraint.Horizontal, EgoDirection.right, "R")]
		public void MoveGoesToTheLinkOrTheNearestItemInItsGroupAndConstraint(EgoNavigationItem.Constraint constraint, EgoDirection dir, string expected)
		{
			var root = new GameObject("NavRoot").transform;
			try
			{
				const EgoNavigationItem.Constraint none = EgoNavigationItem.Constraint.None;
				var start = Item(root, "S", 0, 0, constraint);
				Item(root, "R", 100, 0, none);
				// Far lies beyond R on the same line, so picking R shows the nearest item wins.
				Item(root, "Far", 300, 0, none);
				// Nearer than R by plain distance, farther once the vertical offset weighs double.
				Item(root, "Diag", 80, 50, none);
				Item(root, "U", 0, 100, none);
				// X lies between S and R but is Explicit, and G at 40 is nearer still but in group
				// 1; neither is taken by a plain move.
				Item(root, "X", 50, 0, EgoNavigationItem.Constraint.Explicit);
				Item(root, "G", 40, 0, none, 1);
				// Linked lies straight below at 300, yet it is reached only as the start's left
				// neighbour.
				start.left = Item(root, "Linked", 0, -300, EgoNavigationItem.Constraint.Explicit);
				EgoNavigationControl.SetHover(start);
				EgoNavigationControl.Move(dir);
				Assert.Equal(expected, EgoNavigationControl.CurrentHoverItem.name);
			}
			finally
			{
				Object.DestroyImmediate(root.gameObject);
				// The hover is static, so it is cleared for later tests.
				EgoNavigationControl.CleanHover();
			}
		}

		[Fact]
		public void HoverChangesRaiseTheItemAndListEventsAndADisabledItemLeaves()
		{
			var root = new GameObject("NavRoot").transform;
			EgoNavigationControl.OnNavigationChanged = () => log.Add("list");
			try
			{
				var a = Item(root, "a", 0, 0, EgoNavigationItem.Constraint.None);
				var b = Item(root, "b", 100, 0, EgoNavigationItem.Constraint.None);
				a.OnNavigationChanged += () => log.Add("a");
				b.OnNavigationChanged += () => log.Add("b");
				EgoNavigationControl.SetHover(a);
				EgoNavigationControl.SetHover(a);
				// Across both calls with the same item, the item event fires once while the list
				// event fires twice.
				Assert.Equal(new[] { "list", "a", "list" }, log);
				log.Clear();
				EgoNavigationControl.MoveRight();
				// A move raises the leaving item's event, then the list's, then the entering
				// item's and the list's again.
				Assert.Equal(new[] { "a", "list", "b", "list" }, log);
				log.Clear();
				// Disabling the hovered item clears the hover with only the list event; b's own
				// event does not fire.
				b.gameObject.SetActive(false);
				Assert.Equal(new[] { "list" }, log);
				Assert.Null(EgoNavigationControl.CurrentHoverItem);
			}
			finally
			{
				EgoNavigationControl.OnNavigationChanged = null;
				Object.DestroyImmediate(root.gameObject);
			}
		}
	}
}
