using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Headless;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
	/// <summary>
	/// Each test builds the objects a level would hold for one puzzle under the fixture's inactive root, wakes them
	/// and plays the puzzle with pointer input; Dispose also restores the scene input.
	/// </summary>
	[Collection("Game")]
	public class TapPuzzlesTests : LevelFixture
	{
		readonly List<string> log = new List<string>();

		public TapPuzzlesTests(GameHost host) : base(host, "TapPuzzles", "Puzzle")
		{
		}

		public override void Dispose()
		{
			GameController.OpenSceneInput = true;
			base.Dispose();
		}

		T Add<T>(Component parent, string name, float x = 0, float y = 0) where T : Component
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent != null ? parent.transform : root.transform, false);
			go.transform.localPosition = new Vector3(x, y);
			return go.AddComponent<T>();
		}

		static T Off<T>(T behaviour) where T : Behaviour
		{
			behaviour.enabled = false;
			return behaviour;
		}

		static T Conditions<T>(T dynamic, string name, params string[] conditions) where T : DynamicObject
		{
			dynamic.objectName = name;
			dynamic.dynamicDataList = conditions.Select(c => new DynamicObjectData { condition = c, levelExitChange = "" }).ToList();
			return dynamic;
		}

		static UnityEvent Event(UnityAction action)
		{
			var ev = new UnityEvent();
			ev.AddListener(action);
			return ev;
		}

		/// <summary>A 1x1 collider whose tap (HitDownEvent, a TouchInput) runs the action, as the level wires it.</summary>
		static void OnTap(Component target, UnityAction action)
		{
			target.gameObject.AddComponent<BoxCollider2D>().size = Vector2.one;
			target.gameObject.AddComponent<HitDownEvent>().OnHitEvent = Event(action);
		}

		void Begin()
		{
			root.SetActive(true);
			host.Run(0.1f);
		}

		static void Click(Component target)
		{
			HeadlessInput.Click(target.gameObject);
		}

		/// <summary>Screen pixels per world unit of the main camera.</summary>
		static float Cell
		{
			get { return Camera.main.WorldToScreenPoint(Vector3.right).x - Camera.main.WorldToScreenPoint(Vector3.zero).x; }
		}

		[Fact]
		public void ArrowClickTurnsToTheNextConditionAndTheArrowFollows()
		{
			var arrow = Conditions(Add<CC16_1Arrow>(null, "Arrow"), "tap.arrow", "0", "1", "2");
			arrow.arrow = Off(Add<TweenRotation>(arrow, "Hand"));
			OnTap(arrow, arrow.OnClick);
			Begin();
			Click(arrow);
			Click(arrow);
			Assert.Equal("2", GameController.GetDynamicCondition("tap.arrow"));
			host.Run(1.1f);
			Assert.Equal(360 - 2 * 360 / 11f, arrow.arrow.transform.localEulerAngles.z, 1);
		}

		[Fact]
		public void RoundClicksCycleConditionsFromOne()
		{
			var dial = Conditions(Add<DynamicObject>(null, "Dial"), "tap.round", "0", "1", "2");
			dial.gameObject.AddComponent<BoxCollider2D>();
			dial.gameObject.AddComponent<Round_cc20_1>();
			Begin();
			for (int i = 0; i < 3; i++)
			{
				Click(dial);
				log.Add(GameController.GetDynamicCondition("tap.round"));
			}
			Assert.Equal(new[] { "1", "2", "1" }, log);
		}

		[Fact]
		public void ColorPlanPaintsTheStoredColourUnlessItIsNot()
		{
			var plan = Conditions(Add<DynamicObject>(null, "Plan"), "tap.plan", "w", "r", "g", "b", "y");
			var effect = plan.gameObject.AddComponent<ColorPlan_9_1_Effect>();
			effect.fg = Add<SpriteRenderer>(plan, "Fg");
			effect.bg = Add<SpriteRenderer>(plan, "Bg");
			effect.color = new List<Color> { Color.red, Color.green, Color.blue, Color.yellow };
			var animator = plan.gameObject.AddComponent<Animator>();
			plan.gameObject.AddComponent<BoxCollider2D>();
			var input = plan.gameObject.AddComponent<ColorPlan_9_1>();
			input.dataName = "tap.brush";
			input.action = new StringEvent();
			input.action.AddListener(plan.SetCondition);
			Begin();
			GameController.SetDynamicCondition("tap.brush", "not");
			Click(plan);
			Assert.Equal("w", GameController.GetDynamicCondition("tap.plan"));
			Assert.Empty(animator.Calls);
			GameController.SetDynamicCondition("tap.brush", "g");
			Click(plan);
			Assert.Equal("g", GameController.GetDynamicCondition("tap.plan"));
			Assert.Equal(new object[] { Color.green, Color.black, "Play:painting" }, new object[] { effect.fg.color, effect.bg.color, animator.Calls.Single() });
		}

		/// <summary>The chosen tool ("cc14_1_tool") fills the shape: its colour is stored, the mask grows in that
		/// colour, the tool plays its use, and the scene input stays locked for 1.33 s.</summary>
		[Fact]
		public void FillTakesTheChosenToolsColourAndLocksTheSceneInput()
		{
			var shape = Conditions(Add<SpriteRenderer>(null, "Shape").gameObject.AddComponent<Fill_14_1>(), "tap.fill", "e", "r", "y", "b");
			shape.colors = new List<Color> { Color.red, Color.yellow, Color.blue, Color.clear };
			shape.gameObject.AddComponent<BoxCollider2D>();
			shape.gameObject.AddComponent<Fill_14_1_Input>();
			var fill = shape.fillEffect = shape.gameObject.AddComponent<FillEffect_14_1>();
			fill.spriteMask = Add<Transform>(shape, "Mask");
			fill.maskRenderer = Add<SpriteRenderer>(shape, "MaskSprite");
			shape.toolItem_14_1s = Enumerable.Range(0, 4).Select(i => Add<SkeletonAnimation>(Add<Transform>(null, "Slot" + i, i, -3), "Tool").gameObject.AddComponent<ToolItem_14_1>()).ToList();
			Begin();
			GameController.SetDynamicCondition("cc14_1_tool", "not");
			Click(shape);
			Assert.Equal("e", GameController.GetDynamicCondition("tap.fill"));

			GameController.SetDynamicCondition("cc14_1_tool", "b");
			Click(shape);
			Assert.Equal("b", GameController.GetDynamicCondition("tap.fill"));
			Assert.Equal(new object[] { Color.blue, SpriteMaskInteraction.VisibleInsideMask, "act2" },
				new object[] { fill.maskRenderer.color, fill.maskRenderer.maskInteraction, shape.toolItem_14_1s[2].GetComponent<SkeletonAnimation>().AnimationName });
			GameController.SetDynamicCondition("cc14_1_tool", "r");
			host.Run(1.2f);
			Click(shape);
			Assert.Equal("b", GameController.GetDynamicCondition("tap.fill"));
			host.Run(0.2f);
			Click(shape);
			Assert.Equal("r", GameController.GetDynamicCondition("tap.fill"));
			Assert.Equal(Color.red, shape.GetComponent<SpriteRenderer>().color);
		}

		/// <summary>A hex of seven tiles: a click on the centre turns its six neighbours one place clockwise; an edge
		/// tile lacks neighbours and turns nothing. The light tile must reach (1,1) with a dark one behind it.</summary>
		[Fact]
		public void LightTurnsTheNeighboursOfTheClickedTileUntilTheAnswerHolds()
		{
			var light = Conditions(Add<CC33_1Light>(null, "Light"), "tap.light", "0", "1");
			var points = new[] { new Vector2(0, 0), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(2, 0), new Vector2(1, -1), new Vector2(-1, -1), new Vector2(-2, 0) };
			light.items = points.Select((p, i) => Add<CC33_1LightItem>(light, "Tile" + i)).ToList();
			for (int i = 0; i < points.Length; i++)
			{
				var item = light.items[i];
				item.Point = points[i];
				item.lightItemType = i == 6 ? CC33_1LightItemType.Light : CC33_1LightItemType.Dark;
				item.tweenPosition = Off(item.gameObject.AddComponent<TweenPosition>());
				item.UpdatePosition();
				OnTap(item, item.OnClick);
			}
			light.cc331Answers = new List<CC33_1Answer> { new CC33_1Answer { type = CC33_1LightItemType.Light, point = new Vector2(1, 1) }, new CC33_1Answer { type = CC33_1LightItemType.Dark, point = new Vector2(-1, 1) } };
			Begin();
			Click(light.items[3]);
			Assert.Equal(Vector2.zero, light.items[0].Point);
			Click(light.items[0]);
			Assert.Equal(new object[] { "0", new Vector2(-1, 1) }, new object[] { GameController.GetDynamicCondition("tap.light"), light.items[6].Point });
			Click(light.items[0]);
			Assert.Equal("1", GameController.GetDynamicCondition("tap.light"));
			host.Run(1.1f);
			Assert.Equal(new Vector3(1.03f, 1.8f), light.items[6].transform.localPosition);
		}

		/// <summary>Three points, the first two linked: a click toggles a point and its linked ones; all lit starts
		/// act_Start, later clicks are ignored, and 5 s later act plays the links' and points' end.</summary>
		[Fact]
		public void BoatLightsLinkedPointsAndEndsOnceAllAreLit()
		{
			var boat = Conditions(Add<CC34_Boat>(null, "Boat"), "tap.boat", "empty", "act_Start", "act");
			var link = Add<CC34_PointLink>(boat, "Link");
			link.gameObject.SetActive(false);
			link.lineRenderer = link.gameObject.AddComponent<LineRenderer>();
			link.lineAnimation = Off(link.gameObject.AddComponent<Animator>());
			boat.container = new CC34_BoatLinkContainer { prefab = link, parent = boat.transform };
			boat.cc34PointItems = new List<CC34_PointItem>();
			boat.targetsPoint = new List<Transform>();
			for (int i = 0; i < 3; i++)
			{
				var point = Add<CC34_PointItem>(boat, "Point" + i, i * 2 - 2);
				point.offsetEffect = Add<SpriteRenderer>(point, "Offset").transform;
				point.tweenColor = Off(point.offsetEffect.gameObject.AddComponent<TweenColor>());
				point.tweenScale = Off(point.gameObject.AddComponent<TweenScale>());
				point.pullTween = Off(point.offsetEffect.gameObject.AddComponent<TweenPosition>());
				point.endAnimation = point.gameObject.AddComponent<EgoPlayTween>();
				point.linkObjects = new List<CC34_PointItem>();
				OnTap(point, point.Click);
				boat.cc34PointItems.Add(point);
				boat.targetsPoint.Add(Add<Transform>(boat, "Target" + i, i, 3));
			}
			var p = boat.cc34PointItems;
			boat.linkDatas = new List<CC34_PointLinkData> { new CC34_PointLinkData { A = p[0], B = p[1] } };
			Begin();
			foreach (var i in new[] { 0, 1, 2 })
			{
				Click(p[i]);
			}
			Assert.Equal(new object[] { "empty", false, false, true }, new object[] { GameController.GetDynamicCondition("tap.boat"), p[0].isShine, p[1].isShine, p[2].isShine });
			Click(p[1]);
			Assert.Equal("act_Start", GameController.GetDynamicCondition("tap.boat"));
			Click(p[2]);
			Assert.True(p[2].isShine);
			host.Run(5.1f);
			Assert.Equal(new object[] { "act", true }, new object[] { GameController.GetDynamicCondition("tap.boat"), boat.container.Objects.Single().lineAnimation.enabled });
		}

		T Piece<T>(C16_2Chromatronix board, int x, int y, C16_2PointColorType color, params C16_2PointDirection[] open) where T : C16_2LinkPoint
		{
			var piece = Add<T>(board, typeof(T).Name + x + y, x * board.spacing.x, y * board.spacing.y);
			piece.colorType = color;
			piece.linkPoints = open.ToList();
			return piece;
		}

		C16_2Chromatronix Board(float spacing)
		{
			var board = Conditions(Add<C16_2Chromatronix>(null, "Board", -3, -3), "tap.chroma", "0", "1");
			board.spacing = new Vector2(spacing, spacing);
			var line = Add<C16_2LinkLine>(board, "Line");
			line.gameObject.SetActive(false);
			line.lineRenderer = line.gameObject.AddComponent<LineRenderer>();
			board.lines = new C16_2LinkLines { prefab = line, parent = board.transform };
			board.hornPoints = new List<C16_2HornPoint>();
			return board;
		}

		/// <summary>Records the pieces' cells as the level's UpdatePoint does, and wakes the board.</summary>
		void Lay(C16_2Chromatronix board)
		{
			foreach (var shoot in board.chromatronixShootPoints)
			{
				shoot.gameObject.AddComponent<BoxCollider2D>();
				shoot.touchInput = shoot.gameObject.AddComponent<C16_2ChromatronixTouchInput>();
			}
			board.pointTypes = Enumerable.Repeat(C16_2PointType.None, 49).ToList();
			board.InitPoints(board.chromatronixShootPoints);
			board.InitPoints(board.lockPoints);
			board.InitPoints(board.hornPoints);
			board.points = new List<C16_2Point>(board.chromatronixShootPoints).Concat(board.lockPoints).Concat(board.hornPoints).ToList();
			Begin();
		}

		/// <summary>A red emitter dragged up a cell faces its lock; a green one dragged right reaches its lock through
		/// a reflector. Moves into a piece or off the board are refused; both links drawn set condition 1. Cells lie
		/// spacing apart.</summary>
		[Theory]
		[InlineData(1f)]
		[InlineData(2f)]
		public void ChromatronixLinksEveryEmitterByOneCellDrags(float spacing)
		{
			const C16_2PointDirection up = C16_2PointDirection.Up, left = C16_2PointDirection.Left, right = C16_2PointDirection.Right;
			var board = Board(spacing);
			var red = Piece<C16_2ChromatronixShootPoint>(board, 1, 2, C16_2PointColorType.Red, right);
			var green = Piece<C16_2ChromatronixShootPoint>(board, 5, 0, C16_2PointColorType.Green, up);
			board.chromatronixShootPoints = new List<C16_2ChromatronixShootPoint> { red, green };
			board.lockPoints = new List<C16_2LockPoint> { Piece<C16_2LockPoint>(board, 5, 3, C16_2PointColorType.Red, left), Piece<C16_2LockPoint>(board, 0, 6, C16_2PointColorType.Green, right) };
			var mirror = Add<C16_2HornPoint>(board, "Mirror", 6 * spacing, 6 * spacing);
			mirror.reflexOne = left;
			mirror.reflexTwo = C16_2PointDirection.Donw;
			board.hornPoints = new List<C16_2HornPoint> { mirror, Add<C16_2HornPoint>(board, "Block", spacing, spacing) };
			Lay(board);
			HeadlessInput.Drag(red.gameObject, 0, -Cell * spacing);
			HeadlessInput.Drag(red.gameObject, 0, Cell * spacing);
			Assert.Equal(new object[] { new Vector2(1, 3), "0", 1 }, new object[] { red.point, GameController.GetDynamicCondition("tap.chroma"), board.lines.Objects.Count });
			HeadlessInput.Drag(green.gameObject, Cell * spacing, 0);
			host.Run(0.5f);
			HeadlessInput.Drag(green.gameObject, Cell * spacing, 0);
			Assert.Equal(new object[] { new Vector2(6, 0), "1" }, new object[] { green.point, GameController.GetDynamicCondition("tap.chroma") });
			host.Run(0.1f);
			var drawn = board.lines.Objects[1].lineRenderer;
			Assert.Equal(new object[] { 3, new Vector3(6, 6) * spacing, Color.green.r }, new object[] { drawn.positionCount, drawn.GetPosition(1), drawn.endColor.r });
		}

		/// <summary>A lock open left and up, with an emitter dragged onto each side: it links the first side only,
		/// over the cells between.</summary>
		[Fact]
		public void ChromatronixLockOpenOnTwoSidesLinksOneOfThem()
		{
			var board = Board(1);
			var a = Piece<C16_2ChromatronixShootPoint>(board, 1, 3, C16_2PointColorType.Red, C16_2PointDirection.Right);
			var b = Piece<C16_2ChromatronixShootPoint>(board, 4, 5, C16_2PointColorType.Red, C16_2PointDirection.Donw);
			board.chromatronixShootPoints = new List<C16_2ChromatronixShootPoint> { a, b };
			board.lockPoints = new List<C16_2LockPoint> { Piece<C16_2LockPoint>(board, 5, 3, C16_2PointColorType.Red, C16_2PointDirection.Left, C16_2PointDirection.Up) };
			Lay(board);
			HeadlessInput.Drag(b.gameObject, Cell, 0);
			Assert.Equal(new object[] { new Vector2(5, 5), 1, 3 }, new object[] { b.point, board.lines.Objects.Count, board.linePointDatas.Count });
		}

		static List<Sprite> Digits()
		{
			return Enumerable.Range(0, 10).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToList();
		}

		/// <summary>The count runs down from 30 once a second; the shot (the box's act2) at 16 plays that firework and
		/// its achievement and holds the count 3.9 s; at 0 the digits hide, and the shot then plays the logo's
		/// fireworks, during which a shot is ignored.</summary>
		[Fact]
		public void NumberTimerShotAtSixteenAndAtZero()
		{
			var achievements = Object.FindObjectOfType<GameController>().gameData.completeAchivementList;
			bool had = achievements.Contains("achivement_sixteenYears");
			var timer = Conditions(Add<CC33_NumberTimer>(null, "Timer"), "tap.timer", "on");
			timer.renderers = new List<SpriteRenderer> { Add<SpriteRenderer>(timer, "Tens"), Add<SpriteRenderer>(timer, "Ones") };
			timer.tweenScales = timer.renderers.Select(r => Off(r.gameObject.AddComponent<TweenScale>())).ToList();
			timer.numbersSprite = Digits();
			timer.numbers2Sprite = Digits();
			timer.playTween = timer.gameObject.AddComponent<EgoPlayTween>();
			timer.logoImage = Off(Add<TweenScale>(timer, "Logo"));
			var fireworks = timer.cc33_fireworks = Conditions(Add<DynamicObject>(null, "Fireworks"), "tap.fireworks", "empty", "act", "16", "actNot");
			var box = timer.cc33_Box = Conditions(Add<DynamicObject>(null, "Box"), "tap.box", "empty", "act2");
			box.dynamicDataList[1].action = Event(timer.OnBomb);
			var shoot = Add<Transform>(null, "Shoot", 0, -3);
			OnTap(shoot, timer.ClickShoot);
			try
			{
				Begin();
				Assert.Equal(30, timer.num);
				timer.ReStartRun();
				host.Run(13.5f);
				Click(shoot);
				host.Run(2f);
				Assert.Equal(new object[] { 16, "16", true, timer.numbersSprite[1], timer.numbers2Sprite[6] },
					new object[] { timer.num, GameController.GetDynamicCondition("tap.fireworks"), achievements.Contains("achivement_sixteenYears"), timer.renderers[0].sprite, timer.renderers[1].sprite });

				// The box's and the fireworks' animations end (their own actions in the level).
				box.SetCondition("empty");
				fireworks.SetCondition("empty");
				host.Run(2f + 29.5f);
				Assert.Equal(new object[] { 0, false, true }, new object[] { timer.num, timer.renderers[0].gameObject.activeSelf, timer.logoImage.enabled });
				Click(shoot);
				box.SetCondition("empty");
				Click(shoot);
				Assert.Equal(new[] { "act", "empty" }, new[] { GameController.GetDynamicCondition("tap.fireworks"), GameController.GetDynamicCondition("tap.box") });
			}
			finally
			{
				if (!had) achievements.Remove("achivement_sixteenYears");
			}
		}

		/// <summary>A press under a second pushes a dot, a hold a dash (after a second the long light plays); the
		/// code keeps its last three signs. (A drag of no distance over n frames is a press held that long.)</summary>
		[Fact]
		public void PyramidPressAndHoldPushDotsAndDashes()
		{
			var code = Add<ListDynamicObject>(null, "Code");
			code.dataName = "tap.morse";
			code.dataLength = 3;
			var game = Add<PyramidGame_32>(null, "Key");
			game.dynamicObject = code;
			game.spineEvent = Add<SkeletonAnimation>(null, "Lamp").gameObject.AddComponent<SpineEvent>();
			game.gameObject.AddComponent<BoxCollider2D>();
			var input = game.gameObject.AddComponent<HitInput>();
			input.down = Event(game.Down);
			input.up = Event(game.Up);
			Begin();
			foreach (var frames in new[] { 30, 72, 6, 6 })
			{
				HeadlessInput.Drag(game.gameObject, 0, 0, frames);
				log.Add(game.spineEvent.SkeletonAnimation.AnimationName);
			}
			Assert.Equal(new[] { "on_mini", "on", "on_mini", "on_mini" }, log);
			Assert.Equal("-..", GameController.GetDynamicCondition("tap.morse"));
		}

		/// <summary>Effect_22_1 starts its own material at startSize when shown, then follows the tween to 1.</summary>
		[Fact]
		public void Effect22ShowsAtStartSizeAndTweensItsOwnMaterial()
		{
			var shared = new Material(Shader.Find("Sprites/Default"));
			var sprite = Add<SpriteRenderer>(null, "Effect");
			sprite.sharedMaterial = shared;
			var effect = sprite.gameObject.AddComponent<Effect_22_1>();
			effect.startSize = 2;
			effect.duration = 0.5f;
			root.SetActive(true);
			log.Add(sprite.material.GetFloat("_Size").ToString());
			host.Run(0.6f);
			log.Add(sprite.material.GetFloat("_Size").ToString());
			log.Add(shared.GetFloat("_Size").ToString());
			Assert.Equal(new[] { "2", "1", "0" }, log);
		}

		class Probe : TouchInput
		{
			public List<string> log;
			protected override void OnClick(Vector2 point) { log.Add("click"); }
			protected override void OnDragStart(Vector2 point) { base.OnDragStart(point); log.Add("start " + point); }
			protected override void OnDragChange(Vector2 size) { log.Add("change " + size); }
			protected override void OnDragEnd(Vector2 point) { log.Add("end " + point); }
		}

		/// <summary>TouchInput hands presses and drags on in world units (only vertical change counts) and clicks only
		/// while the scene input is open.</summary>
		[Fact]
		public void TouchInputReportsWorldPointsAndHoldsClicksWhileLocked()
		{
			var probe = Add<Probe>(null, "Probe", 1, 1);
			probe.log = log;
			probe.gameObject.AddComponent<BoxCollider2D>();
			Begin();
			HeadlessInput.Drag(probe.gameObject, Cell, Cell * 2, 2);
			GameController.OpenSceneInput = false;
			Click(probe);
			GameController.OpenSceneInput = true;
			Click(probe);
			Assert.Equal(new[] { "start (1.0, 1.0)", "change (0.0, 1.0)", "change (0.0, 1.0)", "end (2.0, 3.0)", "start (1.0, 1.0)", "start (1.0, 1.0)", "click" }, log);
		}
	}
}
