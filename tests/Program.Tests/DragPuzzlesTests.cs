using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Headless;
using Xunit;

namespace Program.Tests
{
	/// <summary>Each test builds what a level would hold under the fixture's inactive root, wakes it and plays the
	/// puzzle with pointer drags in world units (the camera shows 100 px per unit around the origin).</summary>
	[Collection("Game")]
	public class DragPuzzlesTests : LevelFixture
	{
		public DragPuzzlesTests(GameHost host) : base(host, "DragPuzzles", "DragLevel")
		{
		}

		T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component
		{
			var go = new GameObject(name);
			go.transform.SetParent((parent ?? root).transform, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go.AddComponent<T>();
		}

		static T Box<T>(T c, float w, float h) where T : Component
		{
			c.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
			return c;
		}

		void Wake()
		{
			root.SetActive(true);
			host.Run(0.1f);
		}

		static Vector2 Screen(Vector2 world)
		{
			var p = Camera.main.WorldToScreenPoint(world);
			return new Vector2(p.x, p.y);
		}

		/// <summary>Press at the first world point, move through the others one frame each, release at the last.</summary>
		void Gesture(IList<Vector2> points)
		{
			var s = Screen(points[0]);
			HeadlessInput.PointerDown(s.x, s.y);
			for (int i = 1; i < points.Count; i++)
			{
				s = Screen(points[i]);
				HeadlessInput.PointerMove(s.x, s.y);
			}
			HeadlessInput.PointerUp(s.x, s.y);
			host.Run(0.5f);
		}

		/// <summary>Straight moves from point to point in steps of at most a fifth of a unit.</summary>
		void Drag(params float[] xy)
		{
			var points = new List<Vector2> { new Vector2(xy[0], xy[1]) };
			for (int i = 2; i < xy.Length; i += 2)
			{
				Vector2 from = points[points.Count - 1], to = new Vector2(xy[i], xy[i + 1]);
				int steps = Mathf.CeilToInt((to - from).magnitude * 5);
				for (int k = 1; k <= steps; k++) points.Add(Vector2.Lerp(from, to, (float)k / steps));
			}
			Gesture(points);
		}

		CheckUpDynamicData Check(string needName, string need, string name, string value)
		{
			var check = Add<CheckUpDynamicData>("Check_" + name);
			check.checkUpList = new List<DynamicData> { new DynamicData { name = needName, condition = need } };
			check.conditionChange = new DynamicData { name = name, condition = value };
			return check;
		}

		/// <summary>A clock at the origin: turning round it clockwise by degrees from 12 o'clock (after a short outward
		/// move that starts the drag) moves the minute hand, each whole turn an hour; releasing stores the time.</summary>
		[Theory]
		[InlineData(3 * 360 + 93, "03:15", "open")]
		[InlineData(2 * 360 + 93, "02:15", "")]
		public void ClockStoresTheTimeTurnedAroundIt(float degrees, string time, string solved)
		{
			var clock = Box(Add<Clock_cc13_1>("Clock"), 4, 4);
			clock.label = clock.gameObject.AddComponent<TextMesh>();
			clock.check = Check("cc13_1", "03:15", "cc13.door", "open");
			var control = clock.gameObject.AddComponent<ClockDragControl>();
			control.clock = clock;
			control.hourStick = Add<Transform>("Hour", 0, 0, clock.gameObject);
			control.mimutesStick = Add<Transform>("Minutes", 0, 0, clock.gameObject);
			control.play = Add<EffectAudio>("Play");
			control.draging = Loop("Draging");
			Wake();
			var points = new List<Vector2> { new Vector2(0, 1), new Vector2(0, 1.5f) };
			for (float a = 10; a < degrees + 10; a += 10)
			{
				float r = Mathf.Min(a, degrees) * Mathf.Deg2Rad;
				points.Add(1.5f * new Vector2(Mathf.Sin(r), Mathf.Cos(r)));
			}
			Gesture(points);
			Assert.Equal(time, GameController.GetDynamicCondition("cc13_1"));
			Assert.Equal(solved, GameController.GetDynamicCondition("cc13.door"));
		}

		DynamicObject Dynamic(Component c, string name)
		{
			var dynamic = c.gameObject.AddComponent<DynamicObject>();
			dynamic.objectName = name;
			dynamic.dynamicDataList = new List<DynamicObjectData> { new DynamicObjectData { condition = "1", levelExitChange = "" } };
			return dynamic;
		}

		LoopAudio Loop(string name)
		{
			var loop = Add<LoopAudio>(name);
			loop.id = "063";
			loop.gameObject.AddComponent<AudioSource>();
			return loop;
		}

		/// <summary>Ten digits a unit apart: dragging down by 5 cells brings digit 7 to the centre, up by 3 wraps to 9.</summary>
		[Theory]
		[InlineData(-5.3f, "7", "open")]
		[InlineData(2.7f, "9", "")]
		[InlineData(-0.9f, "3", "")]
		public void DigitWheelSnapsAndStoresTheDigitWrappingRound(float dy, string digit, string solved)
		{
			var wheel = Box(Add<Digi_21_1>("Wheel"), 1, 6);
			wheel.size = 1;
			wheel.digiParent = Add<Transform>("Digits", 0, 0, wheel.gameObject);
			for (int i = 0; i < 10; i++) Add<Transform>("Digit" + i, 0, 0, wheel.digiParent.gameObject);
			Dynamic(wheel, "c21.digit").checkUp = Check("c21.digit", "7", "c21.box", "open");
			Wake();
			Drag(0, 0, 0, dy);
			Assert.Equal(digit, GameController.GetDynamicCondition("c21.digit"));
			Assert.Equal(solved, GameController.GetDynamicCondition("c21.box"));
		}

		/// <summary>Slots 1..4 lie one unit apart from y = 2 down; a drag past the last slot holds it. A press on the
		/// knob where SetIndex put it keeps that slot.</summary>
		[Theory]
		[InlineData(-0.5f, "3", "open", 0)]
		[InlineData(-4f, "4", "", 0)]
		[InlineData(0f, "2", "", 2)]
		public void SliderSnapsToSlotsAndStoresTheSlotOnRelease(float y, string slot, string solved, int set)
		{
			var slider = Box(Add<MoveToLock_2_1>("Slider"), 1, 6);
			slider.size = 1;
			slider.maxGrid = 4;
			slider.digiParent = Add<Transform>("Knob", 0, 0, slider.gameObject);
			slider.loopAudio = Loop("Moving");
			Dynamic(slider, "c2.slot").checkUp = Check("c2.slot", "3", "c2.lock", "open");
			Wake();
			float from = 1.5f;
			if (set > 0)
			{
				slider.SetIndex(set);
				from = y = slider.digiParent.position.y;
			}
			Drag(0, from, 0, y);
			Assert.Equal(slot, GameController.GetDynamicCondition("c2.slot"));
			Assert.Equal(solved, GameController.GetDynamicCondition("c2.lock"));
		}

		RollObject Strip(float x, UnityAction next, UnityAction last)
		{
			var drag = Box(Add<DragRollObject_22_1>("Strip" + x, x), 1, 2);
			drag.rollObject = drag.gameObject.AddComponent<RollObject>();
			drag.nextAction.AddListener(next);
			drag.lastAction.AddListener(last);
			return drag.rollObject;
		}

		/// <summary>The strip at x -2 rolls the chosen roller a digit per unit; the strip at x 2 moves the choice one
		/// roller per two units. Releasing the rolling strip checks all four rollers against the password.</summary>
		[Fact]
		public void RollLockOpensOnceEveryRollerShowsThePassword()
		{
			var game = Add<RollGame_22_1>("Rolls");
			game.conditionChange = new DynamicData { name = "c22.lock", condition = "open" };
			game.password = new List<int> { 2, 0, 0, 9 };
			for (int i = 0; i < 4; i++) game.numberList.Add(Add<Number_22_1>("Number" + i));
			game.slider = Add<UnityEngine.UI.Slider>("Column");
			game.R = Strip(-2, game.RNext, game.RLast);
			Strip(2, game.LNext, game.LLast);
			game.unLock.AddListener(game.CheckInvoke);
			Wake();
			Drag(-2, 0, -2, 2.2f);
			Drag(2, 0, 2, -2.2f);
			Assert.Equal("", GameController.GetDynamicCondition("c22.lock"));
			Drag(-2, 0, -2, -1.2f);
			Assert.Equal(new[] { 2, 0, 0, 9 }, game.numberList.ConvertAll(r => r.index));
			Assert.Equal("open", GameController.GetDynamicCondition("c22.lock"));
		}

		/// <summary>The drum turns a digit per unit dragged on its roll input, or one per swipe of 3 units on its swipe
		/// input; each release stores the digit and checks it.</summary>
		[Fact]
		public void NumberDrumStoresItsDigitOnReleaseAndChecksIt()
		{
			var drum = Add<NumberRoll_15_1>("Drum");
			drum.objectName = "c15.drum";
			drum.checkUp = Check("c15.drum", "3", "c15.box", "open");
			var roll = Box(Add<NumberRollInput>("Roll", -2), 1, 2);
			roll.OnDragChangeAction.AddListener(drum.AddSize);
			roll.OnDragUpAction.AddListener(drum.OnEnd);
			var swipe = Box(Add<Input_15_2>("Swipe", 2), 1, 2);
			swipe.up.AddListener(drum.Next);
			swipe.down.AddListener(drum.Last);
			swipe.resetEvent.AddListener(drum.OnEnd);
			Wake();
			Assert.Equal("0", GameController.GetDynamicCondition("c15.drum"));
			Drag(-2, 0, -2, 2.2f);
			Assert.Equal("2", GameController.GetDynamicCondition("c15.drum"));
			Assert.Equal("", GameController.GetDynamicCondition("c15.box"));
			Drag(2, 0, 2, 3.5f);
			Assert.Equal("3", GameController.GetDynamicCondition("c15.drum"));
			Assert.Equal("open", GameController.GetDynamicCondition("c15.box"));
		}

		/// <summary>A hub (node 0) at the origin and a ring of nodes 1-4 two units out (up, right, down, left); the
		/// password runs 1, 0, 3, 4. A node reaches the hub and its ring neighbours only.</summary>
		[Theory]
		[InlineData(new[] { 0f, 2, 0, 0, 0, -2, -2, 0 }, "act", 3, 0)]
		[InlineData(new[] { 0f, 2, 2, 0 }, "", 0, 2)]
		[InlineData(new[] { 0f, 2, 1.5f, 1, 0, -2 }, "", 0, 1)]
		public void PatternLockOpensOnTheRightPathAndClearsAWrongOne(float[] path, string suitcase, int lines, int effects)
		{
			var lineGame = Add<LineGame_31_1>("Pattern");
			lineGame.password = new List<int> { 1, 0, 3, 4 };
			var main = lineGame.gameObject.AddComponent<Main_C31_1>();
			main.effectPrefab = Add<Transform>("Effect").gameObject;
			main.effectPrefab.SetActive(false);
			main.line_31_1Prefab = Add<Line_31_1>("Line");
			main.actionEvent = Add<ActionEvent>("Opened");
			var spots = new[] { new Vector2(0, 0), new Vector2(0, 2), new Vector2(2, 0), new Vector2(0, -2), new Vector2(-2, 0) };
			foreach (var spot in spots)
			{
				var node = Box(Add<Posi_31_1>("Node", spot.x, spot.y), 1, 1);
				node.sprite = Add<SpriteRenderer>("Lit", 0, 0, node.gameObject);
				lineGame.posiList.Add(node);
			}
			Wake();
			Drag(path);
			Assert.Equal(suitcase, GameController.GetDynamicCondition("c31_suitcase"));
			Assert.Equal(lines, main.lineList.Count);
			int spawned = 0;
			foreach (Transform child in lineGame.transform) spawned += child.gameObject.activeSelf ? 0 : 1;
			Assert.Equal(effects, spawned);
		}

		/// <summary>A 3x3 grid of cells a unit apart around the origin, the head (full) top-left and the centre
		/// disabled: the path takes empty edge neighbours only, pressing a cell on it trims it back, and one line is
		/// drawn per step.</summary>
		[Theory]
		[InlineData(new[] { -1f, 1, 1, 1, 1, -1, -1, -1, -1, 0 }, 0, 0, 8)]
		[InlineData(new[] { -1f, 1, 1, 1, 1, -1, -1, -1, -1, 0 }, 1, 1, 3)]
		[InlineData(new[] { -1f, 1, -1, 0, 1, 0, 1, 1 }, 0, 0, 2)]
		[InlineData(new[] { -1f, 1, 0, 0, 1, -1 }, 0, 0, 1)]
		public void PathGrowsOverEmptyNeighboursAndTrimsBack(float[] path, float pressX, float pressY, int cells)
		{
			var cell = Add<StateF0A>("Cell");
			cell.child = Add<Transform>("Dot", 0, 0, cell.gameObject).gameObject;
			cell.bg = Add<Transform>("Bg", 0, 0, cell.gameObject).gameObject;
			cell.lightItem = Add<Transform>("Light", 0, 0, cell.gameObject).gameObject;
			cell.gameObject.SetActive(false);
			var game = Add<GameF0A>("Game");
			game.itemList = Add<ItemListF0A>("Grid", -1, 1);
			game.itemList.prefab = cell.gameObject;
			game.itemList.columns = game.itemList.rows = 3;
			var e = StateF0A.ItemType.empty;
			game.cfgs = new[] { new GameF0A.Cfg { itemTypes = new[] { StateF0A.ItemType.full, e, e, e, StateF0A.ItemType.disable, e, e, e, e } } };
			game.drawLine = Add<DrawLine>("Lines");
			game.drawLine.parent = game.drawLine.transform;
			game.drawLine.lineInstance = Add<LineRenderer>("LineTemplate").gameObject;
			game.dragArea = Box(Add<DragAreaF0A>("Area"), 3, 3);
			game.dragArea.game = game;
			Wake();
			Drag(path);
			if (pressX != 0) Drag(pressX, pressY);
			Assert.Equal(cells, Array.FindAll(game.itemList.GetComponentsInChildren<StateF0A>(), c => c.IsFull).Length);
			Assert.Equal(cells - 1, game.drawLine.GetComponentsInChildren<LineRenderer>().Length);
		}

		DragAreaSample Area(string name, float x, float y, DragAreaSample.AreaType type)
		{
			var area = Add<DragAreaSample>(name, x, y);
			area.areaType = type;
			area.textMesh = area.gameObject.AddComponent<TextMesh>();
			return area;
		}

		/// <summary>Two planes at the bottom, an airport at (2, 0) and a forbidden area at (-2, 0): the first plane
		/// dropped lands on its target if that takes it, else it flies back; the second finds the airport taken.</summary>
		[Theory]
		[InlineData(2f, 2f, 0f)]
		[InlineData(-2f, 0f, -2f)]
		[InlineData(0f, 0f, -2f)]
		public void PlaneLandsOnAFreeAirportOnly(float dropX, float x, float y)
		{
			Box(Area("Airport", 2, 0, DragAreaSample.AreaType.AirPort), 1.5f, 1.5f);
			Box(Area("Forbidden", -2, 0, DragAreaSample.AreaType.Forbidden), 1.5f, 1.5f);
			var plane = Box(Add<DragItemSample>("Plane", 0, -2), 1, 1);
			var second = Box(Add<DragItemSample>("Second", -2, -2), 1, 1);
			Wake();
			Drag(0, -2, dropX, 0);
			Drag(-2, -2, 2, 0);
			Assert.Equal(new Vector2(x, y), (Vector2)plane.transform.position);
			Assert.Equal(y == 0 ? new Vector2(-2, -2) : new Vector2(2, 0), (Vector2)second.transform.position);
		}

		/// <summary>A row of three areas two units apart from (0, 2), built as the sample grid (airport, forbidden,
		/// airport): the ship takes the cell nearest its drop, and flies back from a forbidden cell or off the grid.</summary>
		[Theory]
		[InlineData(4f, 2f, 4f, 2f)]
		[InlineData(2f, 2f, 0f, -2f)]
		[InlineData(0f, 4f, 0f, -2f)]
		public void ShipTakesTheGridCellUnderItsDrop(float dropX, float dropY, float x, float y)
		{
			var port = Area("Port", 0, 0, DragAreaSample.AreaType.AirPort);
			port.gameObject.SetActive(false);
			var list = Add<ShipInstaceList>("Ports", 0, 2);
			list.prefab = port.gameObject;
			list.columns = 3;
			list.spacing = new Vector2(2, 1);
			list.typeList = new[] { DragAreaSample.AreaType.AirPort, DragAreaSample.AreaType.Forbidden, DragAreaSample.AreaType.AirPort };
			var ship = Box(Add<ShipItemExample>("Ship", 0, -2), 1, 1);
			ship.example = Add<InstanceExample>("Example");
			ship.example.shipInstanceList = list;
			Wake();
			Drag(0, -2, dropX, dropY);
			Assert.Equal(new Vector2(x, y), (Vector2)ship.transform.position);
			Assert.Equal("禁停区", list.GetGameObject(1, 0).textMesh.text);
		}

		/// <summary>Five items, given out of order, in a view that shows three around the list's middle: sorting puts
		/// them top to bottom by y; dragging up past the end wraps the first item below the last, dragging down past
		/// the start wraps the last item above the first.</summary>
		[Fact]
		public void WrapListSortsItsItemsAndWrapsThemAtBothEnds()
		{
			var view = Add<EgoWrapView>("View");
			view.clipCenter = new Vector2(0, -2);
			view.clipSize = new Vector2(2, 3);
			var content = Add<EgoWrapContent>("Content", 0, 0, view.gameObject);
			content.cullContent = false;
			var wrapped = new List<string>();
			content.onInitializeItem = (go, wrapIndex, realIndex) => wrapped.Add(go.name + wrapIndex + ":" + realIndex);
			foreach (int i in new[] { 3, 0, 4, 1, 2 }) Add<Transform>("Item", 0, -i * 1.1f, content.gameObject).name += i;
			var area = Box(Add<EgoWrapDragArea>("Area"), 2, 4);
			area.movement = EgoWrapDragArea.Movement.Vertical;
			area.wrapView = view;
			Wake();
			Assert.Equal(new[] { "Item00:0", "Item11:-1", "Item22:-2", "Item33:-3", "Item44:-4" }, wrapped.GetRange(0, 5));
			Drag(0, 0, 1, 1.2f);
			Assert.Equal("Item00:-5", wrapped[wrapped.Count - 1]);
			Drag(0, 0, 0, -2.4f);
			Assert.Equal(new[] { "Item00:0", "Item44:1" }, wrapped.GetRange(wrapped.Count - 2, 2));
		}
	}
}
