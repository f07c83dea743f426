/*
 * Tests the level logic components: DynamicObject conditions stored by name in GameController,
 * triggers with delays and multi flags, sequences, check-ups that set a condition once all their
 * needs hold, input locks, action events and the event and frame managers. Objects are built in
 * code with Add and wired with UnityEvents from Log, so every action appends its text to one log
 * and the expected list shows both which actions ran and their order. Tests that change stored
 * conditions copy GameController's list first and refill it in finally, and built objects are
 * destroyed, so later tests in the shared boot see the same state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Headless;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class LogicTests
	{
		readonly GameHost host;
		readonly List<string> log = new List<string>();

		public LogicTests(GameHost host)
		{
			this.host = host;
		}

		T Add<T>(GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			// A null parent leaves the object at the scene root.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go.AddComponent<T>();
		}

		/// <summary>
		/// An event whose only listener appends the given text to the log.
		/// </summary>
		UnityEvent Log(string text)
		{
			var ev = new UnityEvent();
			ev.AddListener(() => log.Add(text));
			return ev;
		}

		DynamicObjectData Entry(string condition, UnityEvent action, string exit = "")
		{
			return new DynamicObjectData { condition = condition, action = action, levelExitChange = exit };
		}

		/// <summary>The objects a small level would hold: a lamp, a door whose check-up opens it once the lamp is on, and
		/// a switch whose click turns the lamp on and, a second later, makes the door look at its check-up.</summary>
		void BuildLevel()
		{
			var root = new GameObject("LevelObject");
			var lamp = Add<DynamicObject>(root, "Lamp");
			lamp.objectName = "logic.lamp";
			// The lamp's "on" entry has exit "off": leaving the level while the lamp is on stores
			// "off".
			lamp.dynamicDataList = new List<DynamicObjectData> { Entry("off", Log("lamp off")), Entry("on", Log("lamp on"), "off") };

			var creak = Add<ActionEvent>(root, "Creak");
			creak.delay = 0.5f;
			creak.Action = Log("creak");
			var check = Add<CheckUpDynamicData>(root, "DoorCheck");
			// Passes only while logic.lamp reads "on"; then it sets logic.door to "open" and runs
			// creak after its 0.5 s delay.
			check.checkUpList = new List<DynamicData> { new DynamicData { name = "logic.lamp", condition = "on" } };
			check.conditionChange = new DynamicData { name = "logic.door", condition = "open" };
			check.other = new List<ActionEvent> { creak };
			var door = Add<DynamicObject>(root, "Door");
			door.objectName = "logic.door";
			door.checkUp = check;
			door.dynamicDataList = new List<DynamicObjectData> { Entry("closed", Log("door closed")), Entry("open", Log("door open")) };

			var message = Add<EgoMessage>(root, "Look");
			// EventDelegate calls the method by name on the given component.
			message.handles.Add(new EventDelegate(door, "UpdateCondition"));
			var wait = Add<WaitTrigger>(root, "Wait");
			wait.triggers = new TriggerObject[] { message };
			var click = Add<ClickArea>(root, "Switch");
			click.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
			click.clickHandles.Add(new EventDelegate(lamp, "NextCondition"));
			click.clickHandles.Add(new EventDelegate(wait, "TurnOn"));
		}

		[Fact]
		public void LevelObjectsStoreConditionsRunActionsInOrderAndKeepThemAcrossLevels()
		{
			// A copy, since the list itself is cleared and refilled in finally.
			var saved = new List<DynamicData>(GameController.GetAllDynamicCondition());
			try
			{
				EgoManager.Current.GotoLevel("Logic_1");
				host.Run(0.2f);
				BuildLevel();
				host.Run(0.1f);
				// On start each object runs the action of its current condition, the first entry
				// when nothing is stored.
				Assert.Equal(new[] { "lamp off", "door closed" }, log);
				// Only the lamp and the door are DynamicObjects, so only they register.
				Assert.Equal(2, GameController.SceneDynamicObjects.Count);

				HeadlessInput.Click(host.Find("LevelObject/Switch"));
				Assert.Equal("on", GameController.GetDynamicCondition("logic.lamp"));
				// The click moves the lamp on at once; the door waits for the delayed look at its
				// check-up.
				Assert.Equal("closed", GameController.GetDynamicCondition("logic.door"));
				host.Run(1.1f);
				// By 1.1 s the wait has made the door look, and creak follows 0.5 s later.
				Assert.Equal("open", GameController.GetDynamicCondition("logic.door"));
				host.Run(0.5f);
				Assert.Equal(new[] { "lamp off", "door closed", "lamp on", "door open", "creak" }, log);

				// Leaving the level stores the lamp's exit condition; the door keeps "open" though its check no longer passes.
				EgoManager.Current.GotoLevel("Logic_2");
				host.Run(0.2f);
				Assert.Equal("off", GameController.GetDynamicCondition("logic.lamp"));
				// Leaving the level empties the registry.
				Assert.Empty(GameController.SceneDynamicObjects);
				log.Clear();
				EgoManager.Current.GotoLevel("Logic_1");
				host.Run(0.2f);
				BuildLevel();
				host.Run(1f);
				// The lamp starts from its stored exit "off", while the door keeps "open".
				Assert.Equal(new[] { "lamp off", "door open" }, log);
				// The door was loaded open: setting it back to the first entry closes it.
				host.Find("LevelObject/Door").GetComponent<DynamicObject>().ConditionIndex = 0;
				Assert.Equal("closed", GameController.GetDynamicCondition("logic.door"));
			}
			finally
			{
				EgoManager.Current.GotoMainScene();
				host.Run(0.2f);
				GameController.GetAllDynamicCondition().Clear();
				GameController.GetAllDynamicCondition().AddRange(saved);
			}
		}

		/// <summary>
		/// An EgoMessage whose handle logs its name, so the log counts how often it fired.
		/// </summary>
		EgoMessage Message(GameObject root, string text)
		{
			var message = Add<EgoMessage>(root, text);
			message.handles.Add(new EventDelegate(() => log.Add(text)));
			return message;
		}

		/// <summary>Script steps: on, off, flip, wait (0.6 s); the count is how often TurnOnHandle ran.</summary>
		[Theory]
		[InlineData(1f, 0f, false, "on wait off wait wait", 0)]
		[InlineData(1f, 0f, false, "on wait wait", 1)]
		[InlineData(0f, 0f, false, "on on", 1)]
		[InlineData(0f, 0f, true, "on on", 2)]
		[InlineData(0f, 1f, false, "on off on", 1)]
		[InlineData(0f, 1f, false, "on off wait wait on", 2)]
		[InlineData(0f, 0f, false, "flip flip flip", 2)]
		public void TriggerDelaysCancelAndRepeatsFollowTheMultiFlags(float onDelay, float offDelay, bool multiOn, string script, int count)
		{
			var root = new GameObject("Triggers");
			try
			{
				var trigger = Message(root, "on");
				trigger.turnOnDelay = onDelay;
				trigger.turnOffDelay = offDelay;
				trigger.multiTurnOn = multiOn;
				// multiTurnOff is false in every row.
				trigger.multiTurnOff = false;
				// With a 1 s on delay, an off at 0.6 s cancels the on (0) and two waits let it
				// fire (1); without multiTurnOn a second on is ignored (1), with it both fire (2);
				// with a 1 s off delay, an on before the off lands is ignored (1), but after 1.2 s
				// it fires again (2); three flips are on, off, on (2).
				foreach (var step in script.Split(' '))
				{
					if (step == "on") trigger.TurnOn();
					if (step == "off") trigger.TurnOff();
					if (step == "flip") trigger.Flip();
					if (step == "wait") host.Run(0.6f);
				}
				Assert.Equal(count, log.Count);
			}
			finally
			{
				Object.DestroyImmediate(root);
			}
		}

		[Fact]
		public void SequenceFiresOneTriggerPerRoundUntilReset()
		{
			var root = new GameObject("Triggers");
			try
			{
				var sequence = Add<SequenceTrigger>(root, "Sequence");
				sequence.triggers = new TriggerObject[] { Message(root, "0"), Message(root, "1"), Message(root, "2") };
				sequence.TurnOn();
				// A second TurnOn before Finish fires nothing.
				sequence.TurnOn();
				for (int i = 0; i < 3; i++)
				{
					sequence.Finish();
					sequence.TurnOn();
				}
				// After "2" the last round found no trigger left; ResetData starts again from "0".
				sequence.ResetData();
				sequence.Finish();
				sequence.TurnOn();
				Assert.Equal(new[] { "0", "1", "2", "0" }, log);
			}
			finally
			{
				Object.DestroyImmediate(root);
			}
		}

		/// <summary>TurnOn applies and TurnOff undoes: show false hides, enable flips, only the overridden sorting is
		/// restored; PlayTriggers with reverse turns its triggers off; TriggerByTriggers fires only while no condition is on.</summary>
		[Fact]
		public void TriggerFamilyAppliesOnTurnOnAndUndoesOnTurnOff()
		{
			var root = new GameObject("Triggers");
			try
			{
				var target = new GameObject("Target");
				target.transform.SetParent(root.transform, false);
				var sprite = target.AddComponent<SpriteRenderer>();
				// The layer is set so the test can show it survives, since only the order is
				// overridden.
				sprite.sortingLayerName = "Back";
				var active = Add<ActiveTrigger>(root, "Hide");
				active.show = false;
				active.target = target;
				var enable = Add<EnableTrigger>(root, "Enable");
				// EnableTrigger's script is the ActiveTrigger itself, so its enabled flag shows
				// each flip.
				enable.scripts = new Behaviour[] { active };
				var sorting = Add<ChangeSortingTrigger>(root, "Sorting");
				sorting.targetRender = sprite;
				sorting.overrideOrder = true;
				sorting.sortingOrder = 5;
				var all = new TriggerObject[] { active, enable, sorting };

				EgoTool.TurnTriggers(all, true);
				// Turned on: target hidden, ActiveTrigger disabled, layer kept, order 5.
				Assert.Equal(new object[] { false, false, "Back", 5 }, new object[] { target.activeSelf, active.enabled, sprite.sortingLayerName, sprite.sortingOrder });
				var play = Add<PlayTriggers>(root, "Play");
				play.triggers = all;
				play.reverse = true;
				play.TurnOn();
				// Turned off: target shown, ActiveTrigger enabled, order back to the sprite's
				// default 0, layer untouched.
				Assert.Equal(new object[] { true, true, "Back", 0 }, new object[] { target.activeSelf, active.enabled, sprite.sortingLayerName, sprite.sortingOrder });

				var byTriggers = Add<TriggerByTriggers>(root, "ByTriggers");
				byTriggers.conditions = new TriggerObject[] { Message(root, "condition") };
				byTriggers.triggers = new TriggerObject[] { Message(root, "fired") };
				byTriggers.conditions[0].TurnOn();
				// With its condition on, TurnOn fires nothing; once the condition is off, the
				// second TurnOn fires.
				byTriggers.TurnOn();
				byTriggers.conditions[0].TurnOff();
				byTriggers.TurnOff();
				byTriggers.TurnOn();
				Assert.Equal(new[] { "condition", "fired" }, log);
			}
			finally
			{
				Object.DestroyImmediate(root);
			}
		}

		CheckUpDynamicData Check(GameObject root, string name, string target, string text, params string[] needs)
		{
			var action = Add<ActionEvent>(root, text);
			action.Action = Log(text);
			var check = Add<CheckUpDynamicData>(root, name);
			check.checkUpList = new List<DynamicData>();
			// Needs are read in name, condition pairs; an odd count throws
			// IndexOutOfRangeException at needs[i + 1].
			for (int i = 0; i < needs.Length; i += 2)
			{
				check.checkUpList.Add(new DynamicData { name = needs[i], condition = needs[i + 1] });
			}
			// A passing check sets the target to "done" and runs the action that logs text.
			check.conditionChange = new DynamicData { name = target, condition = "done" };
			check.other = new List<ActionEvent> { action };
			return check;
		}

		/// <summary>A code lock: the last three digits pushed must read 123 and the door must be shut; the chained
		/// check runs first whatever the outcome. Unlocking by id runs every registered, enabled check-up with it.</summary>
		[Fact]
		public void CheckUpChainAndUnlockById()
		{
			var saved = new List<DynamicData>(GameController.GetAllDynamicCondition());
			var root = new GameObject("Checks");
			try
			{
				var check = Check(root, "Check", "logic.safe", "safe", "logic.code", "123", "logic.door", "shut");
				// The chained check has no needs, so it always passes and logs "ex".
				check.exCheck = Check(root, "ExCheck", "logic.ex", "ex");
				var list = Add<ListDynamicObject>(root, "Code");
				list.dataName = "logic.code";
				// Only the last three characters are kept: pushes 9, 1, 2, 3 give 9, 91, 912, 123.
				list.dataLength = 3;
				list.checkUp = check;
				var doorShut = Add<SetDynamicDataList>(root, "Shut");
				doorShut.dynamicDatas = new List<DynamicData> { new DynamicData { name = "logic.door", condition = "open" }, new DynamicData { name = "logic.door", condition = "shut" } };

				foreach (var digit in new[] { "9", "1", "2", "3" }) list.PustDynamicCondition(digit);
				Assert.Equal("123", GameController.GetDynamicCondition("logic.code"));
				// Four pushes, four "ex": the chained check runs on every push, though the safe
				// fails while the door is not shut.
				Assert.Equal(new[] { "ex", "ex", "ex", "ex" }, log);
				// Writes both entries in order, leaving logic.door at "shut".
				doorShut.SetOn();
				// The code now reads 234, so the safe stays unset, read as "".
				list.PustDynamicCondition("4");
				Assert.Equal("", GameController.GetDynamicCondition("logic.safe"));
				// Pushed whole, "123" leaves the last three reading 123, and both needs now hold.
				list.PustDynamicCondition("123");
				Assert.Equal("done", GameController.GetDynamicCondition("logic.safe"));
				Assert.Equal(new[] { "ex", "ex", "ex", "ex", "ex", "ex", "safe" }, log);

				log.Clear();
				var first = Check(root, "First", "logic.first", "first");
				var second = Check(root, "Second", "logic.second", "second", "logic.never", "x");
				first.unLockObjectId = second.unLockObjectId = "logic.game";
				foreach (var item in new[] { first, second })
				{
					item.enabled = false;
					// Each check goes through OnDisable and OnEnable after its unLockObjectId is
					// set.
					item.enabled = true;
				}
				// Both checks run, and second passes though logic.never was never set.
				GameController.UnlockGame("logic.game");
				second.enabled = false;
				// The disabled check is skipped; an unknown id runs nothing.
				GameController.UnlockGame("logic.game");
				GameController.UnlockGame("logic.other");
				Assert.Equal(new[] { "first", "second", "first" }, log);
				Assert.Equal("done", GameController.GetDynamicCondition("logic.second"));
			}
			finally
			{
				Object.DestroyImmediate(root);
				GameController.GetAllDynamicCondition().Clear();
				GameController.GetAllDynamicCondition().AddRange(saved);
			}
		}

		/// <summary>A HitDownEvent's tap is dropped while a SceneInputLock is enabled and passes again once it is
		/// disabled; HitInput's press and release are not gated.</summary>
		[Fact]
		public void SceneInputLockHoldsTapsWhileEnabled()
		{
			var root = new GameObject("Inputs");
			try
			{
				var hit = Add<HitDownEvent>(root, "Hit");
				hit.gameObject.AddComponent<BoxCollider2D>().size = Vector2.one;
				hit.OnHitEvent = Log("hit");
				var press = hit.gameObject.AddComponent<HitInput>();
				press.down = Log("down");
				press.up = new UnityEvent();
				var inputLock = Add<SceneInputLock>(root, "Lock");
				// Adding a SceneInputLock closes scene input at once.
				Assert.True(GameController.IsSceneLocked);
				// While locked, HitInput's press still logs "down" but the HitDownEvent tap is
				// dropped.
				HeadlessInput.Click(hit.gameObject);
				inputLock.enabled = false;
				// A frame after disabling the lock lets taps pass again.
				host.Run(0.1f);
				HeadlessInput.Click(hit.gameObject);
				Assert.Equal(new[] { "down", "down", "hit" }, log);
			}
			finally
			{
				Object.DestroyImmediate(root);
				// Reopened here as well, since a failed assertion could leave the lock's state
				// behind.
				GameController.OpenSceneInput = true;
			}
		}

		/// <summary>A weighted pick never takes a zero weight and nothing while stopped; a delayed action activates its
		/// object and waits; NumberEvent reports every change and, above its maximum, the max action.</summary>
		[Fact]
		public void ActionEventsPickWaitAndCount()
		{
			var root = new GameObject("Actions");
			// Inactive so the components start only once their fields are set.
			root.SetActive(false);
			try
			{
				var random = Add<RandomActionEvent>(root, "Random");
				// The zero weight entry is never picked, so every pick logs "picked".
				random.Actions = new List<RandomActionItem> { new RandomActionItem { weight = 0, Action = Log("never") }, new RandomActionItem { weight = 2, Action = Log("picked") } };
				var number = Add<NumberEvent>(root, "Number");
				// With a maximum of 1, the second Add reaches 2 and also raises the max action
				// with 2.
				number.maxNumberAction = 1;
				number.changeAction = new IntEvent();
				number.changeAction.AddListener(v => log.Add("number " + v));
				number.maxAction = new IntEvent();
				number.maxAction.AddListener(v => log.Add("max " + v));
				root.SetActive(true);
				random.gameObject.SetActive(false);
				random.delay = 0.5f;
				// Invoke activates the inactive object and waits the 0.5 s delay, so nothing is
				// logged until the 0.6 s run.
				random.Invoke();
				Assert.True(random.gameObject.activeSelf);
				Assert.Empty(log);
				host.Run(0.6f);
				// Four more picks make five in all.
				for (int i = 0; i < 4; i++) random.OnAction();
				random.SetStop(true);
				// While stopped, OnAction picks nothing.
				random.OnAction();
				number.Add();
				number.Add();
				Assert.Equal(new[] { "picked", "picked", "picked", "picked", "picked", "number 1", "number 2", "max 2" }, log);
			}
			finally
			{
				Object.DestroyImmediate(root);
			}
		}

		/// <summary>Named events reach each added handler and stop once it is removed; the thread manager runs a
		/// queued callback once on the next frame, and the frame manager calls its updates every frame.</summary>
		[Fact]
		public void EventCenterAndFrameManagersCallBackOnTheMainLoop()
		{
			// Kept in a variable so the same delegate can be removed.
			EgoEventCenter.EventHandle handle = value => log.Add("event " + value);
			System.Action frame = () => log.Add("frame");
			EgoEventCenter.AddListener("logic.test", handle);
			EgoEventCenter.SendEvent("logic.test", 1);
			EgoEventCenter.RemoveHandle("logic.test", handle);
			EgoEventCenter.SendEvent("logic.test", 2);
			UnityThreadManager.Instance.RunAction(() => log.Add("main thread"));
			EgoFrameManager.AddFrameUpdate(frame);
			// Two frames give two "frame" entries; after removal the third frame adds none.
			host.Run(2f / 60);
			EgoFrameManager.RemoveFrameUpdate(frame);
			host.Run(1f / 60);
			// Sorted so the order between the sources does not matter; the missing "event 2" shows
			// the handler was removed.
			log.Sort(System.StringComparer.Ordinal);
			Assert.Equal(new[] { "event 1", "frame", "frame", "main thread" }, log);
		}

		/// <summary>On a replay the RecurrentObject runs its action on Awake; StartAction and TriggerOnStart fire at
		/// start, TriggerOnAwake on Awake.</summary>
		[Theory]
		[InlineData(1, "awake,start,started")]
		[InlineData(2, "replay,awake,start,started")]
		public void StartHooksAndReplayActions(int recurrent, string expected)
		{
			var data = Object.FindObjectOfType<GameController>().gameData;
			// Saved and put back in finally, since the replay count is part of shared game data.
			int before = data.RecurrentNumber;
			var root = new GameObject("Starts");
			// Inactive so all four components wake together at SetActive(true).
			root.SetActive(false);
			try
			{
				GameController.SetRecurrentNumber(recurrent);
				Add<RecurrentObject>(root, "Replay").twoAction = Log("replay");
				Add<TriggerOnAwake>(root, "OnAwake").triggers = new TriggerObject[] { Message(root, "awake") };
				Add<StartAction>(root, "Start").startAction = Log("start");
				Add<TriggerOnStart>(root, "OnStart").triggers = new TriggerObject[] { Message(root, "started") };
				root.SetActive(true);
				host.Run(0.1f);
				// With RecurrentNumber 2 the replay action runs first; Awake work comes before
				// Start work in both rows.
				Assert.Equal(expected, string.Join(",", log));
			}
			finally
			{
				Object.DestroyImmediate(root);
				GameController.SetRecurrentNumber(before);
			}
		}
	}
}
