/*
 * Drives the Spine animation components of the game inside the shared headless host and checks
 * what they play, which events they raise and what objects they switch on or off. Each test builds
 * its objects in code and sets fields while the root is inactive, then advances game time with
 * host.Run. The Spine helper builds an actor, Playing reads the animation name on a track, and
 * Fire raises a named event as if the animation had reached it. Tests that change the current
 * level or the saved game data set them back before they end, because every test here shares one
 * host.
 */
using System.Collections.Generic;
using Jacovone;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Headless;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Every test class in the Game collection gets the same GameHost, and xUnit runs a
	/// collection's tests one after another, so one test's leftover objects and settings are seen
	/// by the next.
	/// </summary>
	[Collection("Game")]
	public class SpineTests
	{
		readonly GameHost host;

		public SpineTests(GameHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Adds the SkeletonAnimation before the SpineEvent, so the skeleton component already
		/// exists when the SpineEvent arrives. A null parent leaves the actor at the scene root.
		/// </summary>
		static SpineEvent Spine(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent);
			go.AddComponent<SkeletonAnimation>();
			return go.AddComponent<SpineEvent>();
		}

		static string Playing(SpineEvent s, int track = 0)
		{
			// Returns null when the track is empty, so an assertion can tell that nothing plays
			// there from a wrong animation name.
			TrackEntry entry = s.SkeletonAnimation.AnimationState.GetCurrent(track);
			return entry == null ? null : entry.Animation.Name;
		}

		// Raises a keyed event on the current entry, as the runtime does when the animation passes it.
		static void Fire(Spine.AnimationState state, string name, string audioPath = null)
		{
			// The event is always raised on track 0's current entry and has time 0. A null
			// audioPath gives an event with no sound.
			state.RaiseEvent(state.GetCurrent(0), new Spine.Event(0, new EventData(name) { AudioPath = audioPath }));
		}

		[Fact]
		public void SpineEventPlaysLoopsStopsAndRaisesOneShotCustomEvents()
		{
			SpineEvent s = Spine("Actor", null);
			// completes counts CompleteEvent calls, and the assertions below follow it step by
			// step: one for Play, two more while looping, none after Stop, one for the replay.
			int completes = 0;
			List<string> heard = new List<string>();
			s.animationNmae = "act";
			s.CompleteEvent = new UnityEvent();
			s.CompleteEvent.AddListener(() => completes++);
			host.Run(0.1f);

			// A higher track in use leaves the slots below it empty.
			s.SkeletonAnimation.AnimationState.SetAnimation(2, "blink", false);
			s.Play("act");
			host.Run(2.5f);
			Assert.Equal(1, completes);
			s.LoopPlay("act");
			host.Run(2.1f);
			Assert.Equal(3, completes);
			s.Stop();
			host.Run(2f);
			Assert.Equal(3, completes);
			// Play with no argument plays the stored animationNmae, "act", once more.
			s.Play();
			host.Run(1f);
			Assert.Equal(4, completes);

			// "hit" is fired twice but heard only once, so a listener added this way is called for
			// one event only.
			s.AddCustomEvent(heard.Add);
			Fire(s.SkeletonAnimation.AnimationState, "hit");
			Fire(s.SkeletonAnimation.AnimationState, "hit");
			Assert.Equal(new[] { "hit" }, heard);

			// PlayEndStop leaves "rest" playing after 1.5 s and raises no CompleteEvent, since
			// completes stays at 4.
			s.PlayEndStop("rest");
			host.Run(1.5f);
			Assert.Equal("rest", Playing(s));
			Assert.Equal(4, completes);
			// SetZIndex(5) gives a local z of -5, and SetColorA writes the skeleton's alpha.
			s.SetZIndex(5);
			s.SetColorA(0.25f);
			Assert.Equal(-5f, s.transform.localPosition.z);
			Assert.Equal(0.25f, s.SkeletonAnimation.skeleton.A);
			s.Destroy();
			host.Run(0.1f);
			// Unity's overloaded == reports a destroyed component as null once the frame has run.
			Assert.True(s == null);
		}

		[Fact]
		public void SpineEventUGUIAndSpineEventCustomAnswerTheirEvents()
		{
			GameObject go = new GameObject("Lid");
			SkeletonGraphic graphic = go.AddComponent<SkeletonGraphic>();
			SpineEventUGUI lid = go.AddComponent<SpineEventUGUI>();
			int closed = 0, custom = 0;
			List<string> heard = new List<string>();
			lid.animationNmae = "act_close";
			lid.CompleteEvent = new UnityEvent();
			lid.CompleteEvent.AddListener(() => closed++);
			GameObject actor = new GameObject("Custom");
			actor.AddComponent<SkeletonAnimation>().AnimationName = "idle";
			SpineEventCustom spineCustom = actor.AddComponent<SpineEventCustom>();
			// Only the event named "ring" is listed, so firing "other" must leave custom at 1.
			spineCustom.spineEventDatas = new List<SpineEventData> { new SpineEventData { name = "ring", Event = new UnityEvent() } };
			spineCustom.spineEventDatas[0].Event.AddListener(() => custom++);
			host.Run(0.1f);

			// Track 2 is taken before lid plays on track 0, as in the first test, so tracks 0 and
			// 1 stay empty until then.
			graphic.AnimationState.SetAnimation(2, "blink", false);
			lid.Play("act_close");
			lid.AddCustomEvent(heard.Add);
			Fire(graphic.AnimationState, "open");
			Fire(graphic.AnimationState, "open");
			Fire(spineCustom.SkeletonAnimation.AnimationState, "ring");
			Fire(spineCustom.SkeletonAnimation.AnimationState, "other");
			host.Run(1.5f);
			Assert.Equal("act_close", lid.PlayingAni);
			Assert.Equal(1, closed);
			Assert.Equal(new[] { "open" }, heard);
			Assert.Equal(1, custom);
			Object.Destroy(go);
			Object.Destroy(actor);
			host.Run(0.1f);
		}

		[Fact]
		public void SpineHelpersPlayTheirAnimationsOnTheClock()
		{
			GameObject root = new GameObject("Helpers");
			GameController controller = Object.FindObjectOfType<GameController>();
			// Takes the count of one-shots first, because earlier tests may already have played
			// sounds through the same controller.
			int shots = controller.EffectAudio.OneShots.Count;

			// SpineLoopPlay goes through every animation of the data in turn.
			SkeletonAnimation loopSkeleton = Spine("Loop", root.transform).SkeletonAnimation;
			// The cycle checked below expects the data to hold exactly these three animations, in
			// this order.
			foreach (string n in new[] { "a", "b", "c" }) loopSkeleton.Skeleton.Data.FindAnimation(n);
			SpineLoopPlay loop = loopSkeleton.gameObject.AddComponent<SpineLoopPlay>();
			loop.Play();
			List<string> seen = new List<string> { loopSkeleton.AnimationName };
			for (int i = 0; i < 3; i++)
			{
				// Complete is called directly rather than waiting for each animation to end. After
				// three calls the name wraps back to "a".
				loop.Complete();
				seen.Add(loopSkeleton.AnimationName);
			}
			Assert.Equal(new[] { "a", "b", "c", "a" }, seen);

			// SpinePlayRandom plays a group, and its next group when the animation completes.
			SpineEvent randomActor = Spine("Random", root.transform);
			SpinePlayRandom random = randomActor.gameObject.AddComponent<SpinePlayRandom>();
			int idleDone = 0;
			random.skeletonAnimation = randomActor.SkeletonAnimation;
			random.randomTime = false;
			// Group 0 names group 1 as its next group and group 1 names -1. The test expects
			// idle's end to call group 0's Complete once and then play "walk".
			random.animationGroups = new List<AnimationGroup>
			{
				new AnimationGroup { aniamtionNames = new List<string> { "idle" }, nextGroup = 1, Complete = new UnityEvent() },
				new AnimationGroup { aniamtionNames = new List<string> { "walk" }, nextGroup = -1, Complete = new UnityEvent() },
			};
			random.animationGroups[0].Complete.AddListener(() => idleDone++);
			random.Play(0);
			Assert.Equal("idle", Playing(randomActor));

			// Blend play and blend random layer on track 1; Kid_SpineAnimation switches at its probability.
			SpineEvent blend = Spine("Blend", root.transform);
			SpineBlendPlay blendPlay = blend.gameObject.AddComponent<SpineBlendPlay>();
			blendPlay.animationName = "blink";
			blendPlay.index = 1;
			blendPlay.startPlay = true;
			SpineEvent blendRandomActor = Spine("BlendRandom", root.transform);
			SpineBlendRandom blendRandom = blendRandomActor.gameObject.AddComponent<SpineBlendRandom>();
			blendRandom.mainName = "stand";
			blendRandom.blendName = "wave";
			// With probability 1 and interval 0, the blend is expected on the first check: "stand"
			// on track 0 and "wave" on track 1.
			blendRandom.probability = 1;
			blendRandom.interval = 0;
			SpineEvent kid = Spine("Kid", root.transform);
			Kid_SpineAnimation kidAnimation = kid.gameObject.AddComponent<Kid_SpineAnimation>();
			kidAnimation.changeAct = "jump";
			kidAnimation.probability = 1;
			SpineEvent picker = Spine("Picker", root.transform);
			picker.SkeletonAnimation.Skeleton.Data.FindAnimation("only");
			picker.gameObject.AddComponent<StartRandomPlay>();
			SpineEvent faded = Spine("Faded", root.transform);
			SpineColor color = faded.gameObject.AddComponent<SpineColor>();
			// The curve falls from 1 at time 0 to 0 at time 1. By the end of the 1.5 s run the
			// alpha is expected to be 0 within two decimal places.
			color.animationCurve = AnimationCurve.Linear(0, 1, 1, 0);
			color.speed = 2;

			// SpineAudioListener plays the sound of an event that has an audio path.
			SpineEvent voiced = Spine("Voiced", root.transform);
			// Only "call" has an audio path. Firing it plays one one-shot whose name is the path
			// without ".ogg". Firing "quiet" plays none, so the count grows by exactly one.
			voiced.SkeletonAnimation.Skeleton.Data.Events.Add(new EventData("call") { AudioPath = "bird_call.ogg" });
			SpineAudioListener.CheckAudioListener(voiced.SkeletonAnimation);
			voiced.Play("sing");

			// One short run lets the new components start before Play and StartEffect are called
			// on them.
			host.Run(0.1f);
			kidAnimation.Play();
			color.StartEffect();
			Fire(voiced.SkeletonAnimation.AnimationState, "call", "bird_call.ogg");
			Fire(voiced.SkeletonAnimation.AnimationState, "quiet");
			host.Run(1.5f);
			Assert.Equal(1, idleDone);
			Assert.Equal("walk", Playing(randomActor));
			Assert.Equal("blink", Playing(blend, 1));
			Assert.Equal("stand", Playing(blendRandomActor));
			Assert.Equal("wave", Playing(blendRandomActor, 1));
			Assert.Equal("jump", Playing(kid));
			Assert.Equal("only", Playing(picker));
			Assert.Equal(0f, faded.SkeletonAnimation.skeleton.A, 2);
			Assert.Equal(shots + 1, controller.EffectAudio.OneShots.Count);
			Assert.Equal("bird_call", controller.EffectAudio.OneShots[shots].name);
			Object.Destroy(root);
			host.Run(0.1f);
		}

		[Fact]
		public void MenuBirdCyclesStandbyFliesOutOnClickAndComesBack()
		{
			GameObject go = new GameObject("Bird");
			// Unity does not wake components on an inactive object, so MenuBird only starts once
			// all its fields are set.
			go.SetActive(false);
			SkeletonGraphic graphic = go.AddComponent<SkeletonGraphic>();
			GameObject button = new GameObject("BirdButton");
			button.transform.SetParent(go.transform);
			MenuBird bird = go.AddComponent<MenuBird>();
			bird.birdAni = graphic;
			bird.standby = new List<string> { "idle1", "idle2" };
			bird.flyOut = "fly_out";
			bird.flyIn = "fly_in";
			bird.button = button;
			go.SetActive(true);
			// Standby goes from "idle1" at 0.5 s to "idle2" at 1.5 s.
			host.Run(0.5f);
			Assert.Equal("idle1", bird.ani);
			host.Run(1f);
			Assert.Equal("idle2", bird.ani);

			// The click hides the button and starts "fly_out" on track 0 at once, without waiting
			// for a frame.
			bird.OnClick();
			Assert.False(button.activeSelf);
			Assert.Equal("fly_out", graphic.AnimationState.GetCurrent(0).Animation.Name);
			// It stays away for 0.5 to 5 s after the fly-out completes, then flies in and stands by again.
			host.Run(1.2f);
			Assert.Equal("fly_out", bird.ani);
			// 5.5 s covers the longest absence plus the flight back. Because the wait is random,
			// the bird may still be flying in or may already be standing by.
			host.Run(5.5f);
			Assert.True(button.activeSelf);
			Assert.Contains(bird.ani, new[] { "fly_in", "idle1", "idle2" });
			Object.Destroy(go);
			host.Run(0.1f);
		}

		[Fact]
		public void IntroAdvancesThroughItsFourStates()
		{
			// The volume is turned off while the intro exists and turned back on once it is
			// destroyed.
			PostProcessVolume post = Camera.main.GetComponent<PostProcessVolume>();
			GameObject go = new GameObject("Intro");
			go.SetActive(false);
			DynamicObject dynamic = go.AddComponent<DynamicObject>();
			dynamic.objectName = "ccIntro_test";
			dynamic.dynamicDataList = new List<DynamicObjectData>();
			foreach (string c in new[] { "1", "2", "3", "4" })
			{
				// Conditions "1" to "4" are the intro's four states. Their actions are empty, so
				// any effect seen comes from Intro itself.
				dynamic.dynamicDataList.Add(new DynamicObjectData { condition = c, action = new UnityEvent(), levelExitChange = "" });
			}
			Intro intro = go.AddComponent<Intro>();
			intro.highlight = Spine("highlight", go.transform);
			intro.lighthouse = Spine("lighthouse", go.transform);
			intro.envelope = Spine("envelope", go.transform);
			intro.knife = Spine("knife", go.transform);
			intro.table = Spine("table", go.transform);
			intro.cameraEffect = new GameObject("CameraEffect");
			intro.useItem = new GameObject("UseItem");
			intro.nextLevel = new GameObject("NextLevel");
			intro.maskEffect = new GameObject("Mask").AddComponent<ActionEvent>();
			int masked = 0;
			intro.maskEffect.Action = new UnityEvent();
			intro.maskEffect.Action.AddListener(() => masked++);
			// Each of these objects starts hidden, so any of them seen active later was switched
			// on by Intro.
			foreach (GameObject o in new[] { intro.cameraEffect, intro.useItem, intro.nextLevel, intro.maskEffect.gameObject })
			{
				o.transform.SetParent(go.transform);
				o.SetActive(false);
			}
			go.SetActive(true);
			host.Run(0.5f);
			Assert.False(post.enabled);
			Assert.Equal(new[] { "lighting1", "lighting2", "normal1", "normal1", "normal1" },
				new[] { Playing(intro.lighthouse), Playing(intro.highlight), Playing(intro.envelope), Playing(intro.knife), Playing(intro.table) });

			// State 2 plays "act1" on the knife and shows the use-item object. The "getKnife"
			// event then returns the knife to "normal2".
			dynamic.SetCondition("2");
			Assert.Equal("act1", Playing(intro.knife));
			Assert.True(intro.useItem.activeSelf);
			Fire(intro.knife.SkeletonAnimation.AnimationState, "getKnife");
			Assert.Equal("normal2", Playing(intro.knife));

			// State 3 hides the use-item again. After "lightOn" and 1.2 s, the next-level object
			// shows, the envelope is back at "normal2" and the knife has been destroyed.
			dynamic.SetCondition("3");
			Assert.Equal("act2", Playing(intro.envelope));
			Assert.Equal("act2", Playing(intro.knife));
			Assert.False(intro.useItem.activeSelf);
			Fire(intro.highlight.SkeletonAnimation.AnimationState, "lightOn");
			host.Run(1.2f);
			Assert.True(intro.nextLevel.activeSelf);
			Assert.Equal("normal2", Playing(intro.envelope));
			Assert.True(intro.knife == null);

			// State 4 shows the camera effect. "lightOff" starts "act3" on the envelope and the
			// table and puts the envelope at z -5, and "zoomIn" runs the mask action once.
			dynamic.SetCondition("4");
			Assert.True(intro.cameraEffect.activeSelf);
			Fire(intro.highlight.SkeletonAnimation.AnimationState, "lightOff");
			Assert.Equal("act3", Playing(intro.envelope));
			Assert.Equal("act3", Playing(intro.table));
			Assert.Equal(-5f, intro.envelope.transform.localPosition.z);
			Fire(intro.envelope.SkeletonAnimation.AnimationState, "zoomIn");
			Assert.Equal(1, masked);

			Object.Destroy(go);
			host.Run(0.1f);
			Assert.True(post.enabled);
		}

		[Fact]
		public void ADragonflyCaughtFiveTimesUnlocksTheNet()
		{
			GameController controller = Object.FindObjectOfType<GameController>();
			// The game data is saved as JSON so the catches made here can be undone at the end.
			string saved = JsonUtility.ToJson(controller.gameData);
			// One was caught in cc1 already, so it does not come back there; after five none comes.
			string[] levels = { "cc1", "cc1", "cc2", "cc3", "cc4", "cc5", "cc6" };
			// Dragonflies appear in cc1, cc2, cc3, cc4 and cc5: five catches. By cc6 the net is
			// unlocked and none comes.
			bool[] appears = { true, false, true, true, true, true, false };
			for (int i = 0; i < levels.Length; i++)
			{
				EgoManager.Current.CurrentLevel = levels[i];
				GameObject go = new GameObject("Dragonfly");
				go.SetActive(false);
				Dragonfly fly = go.AddComponent<Dragonfly>();
				// Probability 1 makes the appearance depend only on the level and the catches so
				// far.
				fly.probability = 1;
				fly.spineEvent = Spine("Body", go.transform);
				fly.inPath = Path("In", go.transform, fly.spineEvent.transform);
				// The fly-in path reports each waypoint it reaches to the dragonfly.
				fly.inPath.waypointChanged.AddListener(fly.FlyInChangPoint);
				fly.outPath = Path("Out", go.transform, fly.spineEvent.transform);
				fly.ClickFlay = new GameObject("ClickFly");
				fly.ClickFlay.transform.SetParent(go.transform);
				// A click on ClickFly calls the dragonfly's FlyOut method, which is found by name.
				fly.ClickFlay.AddComponent<ClickArea>().clickHandles.Add(new EventDelegate(fly, "FlyOut"));
				fly.shadow = new GameObject("Shadow").AddComponent<EgoPlayTween>();
				fly.shadow.transform.SetParent(go.transform);
				go.SetActive(true);
				host.Run(3f);

				Assert.Equal(appears[i], fly.spineEvent.gameObject.activeSelf);
				Assert.Equal(appears[i], fly.ClickFlay.activeSelf);
				if (appears[i])
				{
					Assert.Equal("landing", Playing(fly.spineEvent));
					Assert.DoesNotContain("achivement_net", controller.gameData.completeAchivementList);
					// One click catches the dragonfly: "takeoff" plays, the out path runs and the
					// click area hides.
					HeadlessInput.Click(fly.ClickFlay);
					Assert.Equal("takeoff", Playing(fly.spineEvent));
					Assert.True(fly.outPath.isPlaying);
					Assert.False(fly.ClickFlay.activeSelf);
				}
				Object.Destroy(go);
				host.Run(0.1f);
			}
			Assert.Contains("achivement_net", controller.gameData.completeAchivementList);
			EgoManager.Current.CurrentLevel = "";
			// Putting the saved data back removes the catches and the achievement before the next
			// test.
			controller.gameData = JsonUtility.FromJson<GameData>(saved);
		}

		static PathMagic Path(string name, Transform parent, Transform target)
		{
			PathMagic path = new GameObject(name).AddComponent<PathMagic>();
			path.transform.SetParent(parent);
			path.target = target;
			// Two waypoints, at the origin and one unit to the right, both with velocity 2. Each
			// path moves the body it targets.
			path.Waypoints = new[] { new Waypoint { position = Vector3.zero, velocity = 2 }, new Waypoint { position = Vector3.right, velocity = 2 } };
			return path;
		}

		[Fact]
		public void CaptionsOfTheLevelAdvanceOnTapsAndFollowTheLanguage()
		{
			// A level without captions shows none, and a language change has none to reload.
			EgoManager.Current.CurrentLevel = "cc2";
			GameObject none = new GameObject("NoCaptions");
			// This controller is left in place until the end, while the level changes to cc1.
			none.AddComponent<SceneTextController>().dialogIds = new List<DialogId>();
			host.Run(0.1f);
			EgoManager.Current.CurrentLevel = "cc1";
			GameObject go = new GameObject("Captions");
			go.SetActive(false);
			GameObject template = new GameObject("Caption");
			template.SetActive(false);
			template.transform.SetParent(go.transform);
			SceneText caption = template.AddComponent<SceneText>();
			caption.text = template.AddComponent<Text>();
			caption.startMaterial = new Material((Shader)null);
			caption.endMaterial = new Material((Shader)null);
			SceneTextController controller = go.AddComponent<SceneTextController>();
			controller.sceneText = caption;
			controller.dialogIds = new List<DialogId>();
			go.SetActive(true);
			host.Run(0.2f);
			// The expected texts are read from the config, so the asserts hold in any language.
			string first = ConfigManager.GetDialogText(DialogId.caption_1_1);
			string second = ConfigManager.GetDialogText(DialogId.caption_1_2);
			// In level cc1 the controller fills its list with the two cc1 captions, in order.
			Assert.Equal(new[] { DialogId.caption_1_1, DialogId.caption_1_2 }, controller.dialogIds);

			// A tap while the caption still fades in is ignored.
			HeadlessInput.Click(go);
			host.Run(1.5f);
			Assert.Equal(first, Shown(go));
			HeadlessInput.Click(go);
			host.Run(1.5f);
			// A second tap, made after the fade, moves on to the second caption.
			Assert.Equal(second, Shown(go));

			ConfigManager.ChangeLanguage(LanguageId.Chinese);
			// A language change reloads the caption now on screen, with no tap needed.
			Assert.Equal(ConfigManager.GetDialogText(DialogId.caption_1_2), Shown(go));
			Assert.NotEqual(second, Shown(go));
			ConfigManager.ChangeLanguage(LanguageId.English);
			host.Run(1f);
			// A tap on the last caption wraps around to the first.
			HeadlessInput.Click(go);
			host.Run(1.5f);
			Assert.Equal(first, Shown(go));

			EgoManager.Current.CurrentLevel = "";
			Object.Destroy(go);
			Object.Destroy(none);
			host.Run(0.1f);
		}

		[Theory]
		[InlineData(typeof(SceneText_Grid))]
		[InlineData(typeof(SceneText_fly))]
		public void ACaptionOfCharactersSetAgainShowsOnlyTheNewText(System.Type type)
		{
			GameObject go = new GameObject("Caption");
			go.SetActive(false);
			// Both types are SceneText subclasses. Each also has a public lineTextGroup field,
			// which is set through reflection because the test only holds a SceneText.
			SceneText caption = (SceneText)go.AddComponent(type);
			GameObject row = new GameObject("Row"), letter = new GameObject("Letter");
			row.SetActive(false);
			letter.SetActive(false);
			row.transform.SetParent(go.transform);
			letter.transform.SetParent(go.transform);
			caption.text = letter.AddComponent<Text>();
			caption.startMaterial = new Material((Shader)null);
			type.GetField("lineTextGroup").SetValue(caption, row.transform);
			go.SetActive(true);
			caption.SetDialogId(DialogId.caption_1_1);
			// The second SetDialogId comes before any frame runs. Only the second text's
			// characters may remain, joined together and with the line breaks removed.
			caption.SetDialogId(DialogId.caption_1_2);
			host.Run(0.1f);
			string shown = string.Concat(System.Array.ConvertAll(go.GetComponentsInChildren<Text>(), t => t.text));
			Assert.Equal(ConfigManager.GetDialogText(DialogId.caption_1_2).Replace("\n", ""), shown);
			Object.Destroy(go);
			host.Run(0.1f);
		}

		static string Shown(GameObject captions)
		{
			SceneText[] shown = captions.GetComponentsInChildren<SceneText>();
			// GetComponentsInChildren skips inactive objects, so the hidden template is not
			// counted and exactly one caption must be showing.
			Assert.Single(shown);
			return shown[0].text.text;
		}
	}
}
