/*
 * Tests the UI motion, tween and effect components by driving a shared game host forward in time
 * and checking positions, scales, colours and finish callbacks at chosen moments. Each test builds
 * objects under the canvas window layer through Make, often inactive so that fields are set before
 * Awake runs. It then starts a motion or tween, calls host.Run to advance the game, and compares
 * the state with tolerant Near checks. Dispose destroys every top-level object a test made and
 * runs the host briefly so the next test starts from a clean canvas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Tests in the "Game" collection run one at a time and receive the same GameHost, so each test
	/// must leave the scene as it found it.
	/// </summary>
	[Collection("Game")]
	public class MotionsTests : IDisposable
	{
		readonly GameHost host;
		/// <summary>
		/// Only objects made without a parent go in this list; destroying them also destroys their
		/// children.
		/// </summary>
		readonly List<GameObject> made = new List<GameObject>();

		public MotionsTests(GameHost host)
		{
			this.host = host;
		}

		public void Dispose()
		{
			// Unity's Destroy only takes effect at the end of a frame, so the short host.Run
			// afterwards is what actually removes the objects before the next test.
			foreach (GameObject go in made)
			{
				UnityEngine.Object.Destroy(go);
			}
			host.Run(0.1f);
		}

		/// <summary>A new object under the canvas (or parent), inactive when its fields must be set before Awake.</summary>
		GameObject Make(string name, GameObject parent = null, bool active = true)
		{
			// A RectTransform is needed so the object lays out like the canvas UI it is parented
			// to, and worldPositionStays false keeps its local placement under that parent.
			var go = new GameObject(name, typeof(RectTransform));
			go.SetActive(active);
			go.transform.SetParent((parent ?? host.Find("Canvas/WindowLayer")).transform, false);
			if (parent == null) made.Add(go);
			return go;
		}

		/// <summary>
		/// The holder starts inactive so tweenTarget and the setup values are in place before the
		/// motion's Awake and OnEnable run on SetActive(true). The holder is made without a parent,
		/// so Dispose removes it.
		/// </summary>
		T Motion<T>(GameObject target, Action<T> setup = null) where T : BaseTweenMotion
		{
			GameObject holder = Make(typeof(T).Name, null, false);
			T motion = holder.AddComponent<T>();
			motion.tweenTarget = target;
			setup?.Invoke(motion);
			holder.SetActive(true);
			return motion;
		}

		/// <summary>
		/// Floats may differ by 0.02, which absorbs the error of frame-stepped time.
		/// </summary>
		static void Near(float expected, float actual)
		{
			Assert.InRange(actual, expected - 0.02f, expected + 0.02f);
		}

		/// <summary>
		/// Vectors may be 0.5 apart, a loose bound suited to pixel-sized positions; the message
		/// shows both values when the check fails.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual)
		{
			Assert.True(Vector3.Distance(expected, actual) < 0.5f, "expected " + expected + " got " + actual);
		}

		/// <summary>
		/// Each side's start point lies one screen width or height off the centre, so the target
		/// enters from beyond the screen edge.
		/// </summary>
		[Theory]
		[InlineData(EgoDirection.left, -1920f, 540f)]
		[InlineData(EgoDirection.right, 1920f, 540f)]
		[InlineData(EgoDirection.up, 960f, 1080f)]
		[InlineData(EgoDirection.down, 960f, -1080f)]
		public void PullMotionComesInFromItsSideToWhereTheTargetWas(EgoDirection side, float x, float y)
		{
			GameObject target = Make("Pulled");
			Vector3 home = target.transform.position;
			var pull = Motion<PullMotion>(target, m => { m.motionType = BaseTweenMotion.MotionType.MoveIn; m.fromDirection = side; });
			int finished = 0;
			pull.On_FinishedHandle += () => finished++;

			pull.Play(true);
			// Play(true) places the target at its side and at 1.5 scale straight away, before any
			// time passes.
			Near(new Vector3(x, y, 0f), target.transform.position);
			Near(1.5f, target.transform.localScale.x);
			host.Run(0.5f);
			// After 0.5 s the target is at the midpoint of start and home, so the move runs
			// linearly over about one second; at 1.1 s it is home at scale 1.
			Near((new Vector3(x, y, 0f) + home) / 2f, target.transform.position);
			host.Run(0.6f);
			Near(home, target.transform.position);
			Near(1f, target.transform.localScale.x);
			host.Run(0.5f);
			// The extra 0.5 s checks that the finish handler fires once and does not repeat.
			Assert.Equal(1, finished);
		}

		/// <summary>
		/// The six motions share one target and play one after another, each starting from where
		/// the previous one left it.
		/// </summary>
		[Fact]
		public void MotionsRunAllTheirTweensAndFinishOnceAtTheEnd()
		{
			GameObject target = Make("Target");
			Image image = target.AddComponent<Image>();
			Vector3 home = target.transform.position;
			var fall = Motion<FallMotion>(target, m => m.motionType = BaseTweenMotion.MotionType.MoveIn);
			var jump = Motion<JumpMotion>(target, m => m.motionType = BaseTweenMotion.MotionType.MoveOut);
			var popup = Motion<PopupMotion>(target, m => m.motionType = BaseTweenMotion.MotionType.MoveIn);
			var fade = Motion<FadeMotion>(target, m => { m.from = 0f; m.to = 1f; m.duration = 2f; m.delay = 0.5f; });
			var scale = Motion<ScaleMotion>(target, m => m.toScale = new Vector3(3f, 2f, 1f));
			// TweensMotion plays the tweeners set up in its own group.
			var grouped = target.AddComponent<TweenScale>();
			grouped.enabled = false;
			grouped.tweenGroup = 5;
			grouped.to = new Vector3(2f, 2f, 1f);
			var tweens = Motion<TweensMotion>(target, m => m.tweenGroup = 5);
			var finishes = new List<string>();
			// Each motion adds its type name when it finishes, so the final list records both the
			// order of finishes and how many there were.
			foreach (BaseMotion motion in new BaseMotion[] { fall, jump, popup, fade, scale, tweens })
			{
				motion.AddOnFinished(() => finishes.Add(motion.GetType().Name));
			}

			// Falls from the top of the screen while fading in over 0.4 s; done only when both tweens are.
			fall.Play(true);
			Near(new Vector3(960f, 1080f, 0f), target.transform.position);
			host.Run(0.5f);
			Near(1f, image.color.a);
			// 810 is halfway from 1080 down to the home height of 540, so the fall runs linearly
			// over about one second while the fade is already done.
			Near(new Vector3(960f, 810f, 0f), target.transform.position);
			Assert.Empty(finishes);
			host.Run(0.6f);
			Near(home, target.transform.position);
			Assert.Equal(new[] { "FallMotion" }, finishes);

			// Jumps out to the top, stretched to 1.5 across; reversed it comes back.
			jump.Play(true);
			host.Run(1.1f);
			Near(new Vector3(960f, 1080f, 0f), target.transform.position);
			Near(new Vector3(1.5f, 1f, 1f), target.transform.localScale);
			// Playing in reverse counts as a second finish, which is why "JumpMotion" appears
			// twice in the final list.
			jump.Play(false);
			host.Run(1.1f);
			Near(home, target.transform.position);
			Near(Vector3.one, target.transform.localScale);

			popup.Play(true);
			// Popup starts from a flat scale of (0, 0, 1) and zero alpha, then grows linearly to
			// one over about a second.
			Near(Vector3.zero + Vector3.forward, target.transform.localScale);
			Near(0f, image.color.a);
			host.Run(0.5f);
			Near(new Vector3(0.5f, 0.5f, 1f), target.transform.localScale);
			host.Run(0.6f);
			Near(Vector3.one, target.transform.localScale);

			// The delay holds the start value; the duration comes from the motion.
			fade.Play(true);
			host.Run(0.5f);
			Near(0f, image.color.a);
			host.Run(1f);
			// Worked through: 0.5 s of delay plus 1 s of a 2 s fade is halfway, so the alpha goes
			// from 0 to 0.5.
			Near(0.5f, image.color.a);
			host.Run(1.1f);
			Near(1f, image.color.a);

			scale.Play(true);
			host.Run(1.1f);
			Near(new Vector3(3f, 2f, 1f), target.transform.localScale);
			tweens.Play(true);
			host.Run(0.5f);
			// 0.5 s into the grouped tween, both x and y read 1.5, halfway to its target of 2.
			Near(new Vector3(1.5f, 1.5f, 1f), target.transform.localScale);
			host.Run(1f);
			Assert.Equal(new[] { "FallMotion", "JumpMotion", "JumpMotion", "PopupMotion", "FadeMotion", "ScaleMotion", "TweensMotion" }, finishes);
		}

		/// <summary>
		/// Covers a single tweener through delay, custom curve, reverse, a partial restart, the
		/// static Begin helpers, and tweeners that start when added.
		/// </summary>
		[Fact]
		public void TweenersFollowDelayCurveAndDirectionAndFinishOnce()
		{
			GameObject go = Make("Tweened");
			var move = go.AddComponent<TweenPosition>();
			move.enabled = false;
			move.to = new Vector3(100f, 0f, 0f);
			move.delay = 0.5f;
			move.duration = 2f;
			// Eases in and out: a quarter of the way in time is 15.6% of the way in value.
			move.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
			int finished = 0;
			move.SetOnFinished(() => finished++);

			// ResetToBeginning puts the factor at the start so PlayForward runs the full span and
			// the delay applies.
			move.ResetToBeginning();
			move.PlayForward();
			host.Run(0.5f);
			Near(Vector3.zero, go.transform.localPosition);
			host.Run(0.5f);
			// At 1 s the delay has used 0.5 s, so 0.5 s of the 2 s duration gives t = 0.25. The
			// flat-tangent curve gives 3t² − 2t³ = 0.1875 − 0.03125 = 0.15625, and 0.15625 × 100 =
			// 15.625.
			Near(new Vector3(15.625f, 0f, 0f), go.transform.localPosition);
			host.Run(1.6f);
			Near(move.to, go.transform.localPosition);
			// On reaching its end the tweener disables itself and calls the finish handler once.
			Assert.False(move.enabled);
			Assert.Equal(1, finished);

			// Back from the end; then forward from the middle, which takes half the time.
			move.delay = 0f;
			move.PlayReverse();
			host.Run(2.1f);
			Near(Vector3.zero, go.transform.localPosition);
			// Starting at a factor of 0.5 leaves half of the 2 s duration, so 1.1 s is enough to
			// reach the end; the reverse and this forward run bring finished to 3.
			move.tweenFactor = 0.5f;
			move.PlayForward();
			host.Run(1.1f);
			Near(move.to, go.transform.localPosition);
			Assert.Equal(3, finished);

			// Begin runs from the current value with a curve of its own; a zero time jumps at once.
			var fade = TweenAlpha.Begin(go.AddComponent<Image>().gameObject, 0f, 0.25f);
			// With a duration of zero, Begin sets the alpha at once and leaves the tweener
			// disabled.
			Assert.Equal(0.25f, go.GetComponent<Image>().color.a);
			Assert.False(fade.enabled);
			TweenPosition.Begin(go, 1f, new Vector3(1000f, 540f, 0f), true);
			host.Run(0.5f);
			// 1030 is halfway from the object's current world x of 1060 to 1000, so Begin starts
			// from where the object is and moves linearly.
			Near(new Vector3(1030f, 540f, 0f), go.transform.position);
			host.Run(0.6f);
			Near(new Vector3(1000f, 540f, 0f), go.transform.position);

			// These tweeners are added enabled and start on their own. After 0.5 s green has
			// fallen from 1 to 0.5 on the way to red, and the z angle is 45 of 90.
			var color = go.AddComponent<TweenColor>();
			color.to = Color.red;
			var turn = go.AddComponent<TweenRotation>();
			turn.to = new Vector3(0f, 0f, 90f);
			host.Run(0.5f);
			Near(0.5f, go.GetComponent<Image>().color.g);
			Near(45f, go.transform.localEulerAngles.z);
		}

		/// <summary>
		/// An inactive holder keeps EgoPlayTween and HoleEffect from waking until the manager plays
		/// the effect.
		/// </summary>
		[Fact]
		public void PlayTweenPlaysItsGroupAndHoleEffectHidesAfterTheReverse()
		{
			GameObject go = Make("Hole", null, false);
			GameObject target = Make("Target", go, false);
			var grow = target.AddComponent<TweenScale>();
			grow.from = Vector3.zero;
			grow.enabled = false;
			var other = target.AddComponent<TweenScale>();
			// The tweener in group 7 is outside the group that the play drives, so it must stay
			// disabled throughout.
			other.tweenGroup = 7;
			other.enabled = false;
			var play = go.AddComponent<EgoPlayTween>();
			play.tweenTarget = target;
			var hole = go.AddComponent<HoleEffect>();
			hole.playTween = play;
			hole.isForward = true;

			// An inactive target is left alone unless the play may enable it.
			play.Play(true);
			// With the default conditions an inactive target is not turned on, so the play has no
			// effect.
			Assert.False(target.activeSelf);
			play.ifDisabledOnPlay = EgoPlayTween.EnableCondition.EnableThenPlay;
			play.onActivation = EgoPlayTween.ResetOnPlay.Restart;
			play.disableWhenFinished = EgoPlayTween.DisableCondition.DisableAfterReverse;
			int finished = 0;
			// Restart puts the grow tween back to zero scale at once, and the manager activates
			// the holder and marks the hole as shown.
			EgoEffectManager.Play(hole, false, () => finished++);
			Assert.True(go.activeSelf);
			Assert.True(hole.IsShow);
			Assert.Equal(Vector3.zero, target.transform.localScale);
			Assert.False(other.enabled);
			host.Run(0.5f);
			// Another effect is ignored while one runs.
			EgoEffectManager.Play(hole, false, () => finished += 10);
			host.Run(0.6f);
			Assert.Equal(Vector3.one, target.transform.localScale);
			// Only the first callback ran, so the request made while the effect was running, which
			// would have added 10, was dropped.
			Assert.Equal(1, finished);
			Assert.True(hole.IsShow);

			hole.isForward = false;
			EgoEffectManager.Play(hole, false, () => finished++);
			host.Run(0.5f);
			// A strong request stops the running one (put back at its start) and drops its callback.
			EgoEffectManager.Play(hole, true, () => finished += 100);
			// Reversing from the end puts the scale at one, the start of the reverse run.
			Assert.Equal(Vector3.one, target.transform.localScale);
			host.Run(1.1f);
			Assert.Equal(Vector3.zero, target.transform.localScale);
			Assert.False(hole.IsShow);
			// 101 is the strong request's 100 plus the first forward run's 1. The dropped reverse
			// callback adds nothing, and the manager is idle once the strong run ends.
			Assert.Equal(101, finished);
			Assert.False(EgoEffectManager.IsRunning);
		}

		/// <summary>
		/// Relies on the scene having a "Canvas/CameraFade" image and a LogicModule instance.
		/// </summary>
		[Fact]
		public void SceneSwitchEffectFadesTheCameraDarkAndBack()
		{
			Image fade = host.Find("Canvas/CameraFade").GetComponent<Image>();
			int finished = 0;
			LogicModule.Instance.ShowSceneSwitchEffect(0.5f, true, () => finished++);
			host.Run(0.25f);
			// Halfway through the 0.5 s fade to dark, alpha is 0.5 and the fade image is enabled.
			Near(0.5f, fade.color.a);
			Assert.True(fade.enabled);
			host.Run(0.3f);
			Assert.Equal(1f, fade.color.a);
			Assert.True(EgoManager.Current.IsCameraFadeDark);
			Assert.Equal(1, finished);

			LogicModule.Instance.ShowSceneSwitchEffect(0.5f, false, () => finished++);
			host.Run(0.6f);
			Assert.Equal(0f, fade.color.a);
			Assert.False(fade.enabled);
			// Fading back leaves alpha at zero, disables the image and clears the dark flag, and
			// every call fires its callback once.
			Assert.False(EgoManager.Current.IsCameraFadeDark);
			Assert.Equal(2, finished);
		}

		[Fact]
		public void TweenersDriveTheirTargetsAndTheCameraComesBack()
		{
			Transform cam = Camera.main.transform;
			Vector3 camHome = cam.position;
			float size = Camera.main.orthographicSize;
			// The holder stays inactive until every tweener has its target and offset, since they
			// start together on SetActive.
			GameObject go = Make("Tweeners", null, false);
			GameObject moved = Make("Moved", go);
			moved.transform.position = new Vector3(10f, 20f, 0f);
			var position = go.AddComponent<PositionTweener>();
			position.target = moved.transform;
			position.offset = new Vector3(100f, 0f, 0f);
			var sized = go.AddComponent<SizeTweener>();
			sized.target = moved.transform;
			GameObject turned = Make("Turned", go);
			turned.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
			var rote = go.AddComponent<RoteTweener>();
			rote.target = turned.transform;
			rote.offset = new Vector3(0f, 0f, 90f);
			turned.AddComponent<SinPositionFloatTweener>();
			go.AddComponent<CameraPositionTweener>().offset = new Vector3(0f, 4f, 0f);
			go.AddComponent<CameraRotateTweener>().offsetRotate = new Vector3(0f, 0f, 20f);
			go.AddComponent<CameraZoomTweener>().size = 2f;
			var sprite = go.AddComponent<SpriteRenderer>();
			go.AddComponent<Effect_22_1>();
			go.SetActive(true);
			// Effect_22_1 writes _Size = 2 to the sprite's material when it wakes and then changes
			// it over time.
			Assert.Equal(2f, sprite.material.GetFloat("_Size"));

			host.Run(0.5f);
			// Half a second in, every tweener is halfway: x is 10 + 100 × 0.5 = 60, and the z
			// angle is 30 + 90 × 0.5 = 75.
			Near(new Vector3(60f, 20f, 0f), moved.transform.position);
			Near(0.5f, moved.transform.localScale.x);
			Near(75f, turned.transform.localEulerAngles.z);
			Near(5f, turned.transform.localPosition.y);
			Near(camHome + new Vector3(0f, 2f, 0f), cam.position);
			// The camera tweeners are also halfway: 2 of a 4 unit lift, 10 of 20 degrees, and
			// orthographic size plus 1 for a zoom of 2.
			Near(10f, cam.eulerAngles.z);
			Near(size + 1f, Camera.main.orthographicSize);
			Near(0.5f, sprite.material.GetFloat("_Size"));
			host.Run(0.6f);
			Near(new Vector3(110f, 20f, 0f), moved.transform.position);
			// The camera moves back once its tween ends, and turns and zooms back when the tweens go.
			Near(camHome, cam.position);
			// Rotation stays at its end value of 20 until the holder is destroyed, and only then
			// returns to 0 along with the zoom.
			Near(20f, cam.eulerAngles.z);
			UnityEngine.Object.Destroy(go);
			host.Run(0.1f);
			Near(0f, cam.eulerAngles.z);
			Assert.Equal(size, Camera.main.orthographicSize);
		}

		/// <summary>
		/// Builds a straight line from (from, from) to (1, 1); with the default from = 0 the value
		/// equals the time.
		/// </summary>
		static AnimationCurve Line(float from = 0f)
		{
			return AnimationCurve.Linear(from, from, 1f, 1f);
		}

		/// <summary>
		/// Curve effects run as coroutines, so the test times them from the StartEffect call rather
		/// than from activation.
		/// </summary>
		[Fact]
		public void CurveEffectsRunTheirCurveOverTime()
		{
			GameObject go = Make("Effects", null, false);
			go.transform.position = new Vector3(10f, 0f, 0f);
			var move = go.AddComponent<PositionAnimation>();
			move.animationCurve = Line();
			move.offset = new Vector3(100f, 0f, 0f);
			int moved = 0;
			move.Action.AddListener(() => moved++);
			GameObject sized = Make("Sized", go);
			var size = sized.AddComponent<SizeAnimation>();
			size.animationCurve = Line();
			GameObject shown = Make("Shown", go);
			var color = shown.AddComponent<EnableColor>();
			color.animationCurve = Line();
			color.speed = 1f;
			var rotate = shown.AddComponent<EnableRotate>();
			rotate.animationCurve = Line();
			rotate.speed = 1f;
			rotate.axisSize = 90f;
			var grow = shown.AddComponent<EnableSize>();
			grow.animationCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 3f));
			grow.speed = 1f;
			SpriteRenderer sprite = shown.AddComponent<SpriteRenderer>();
			// Activating the holder starts the Enable effects on the "Shown" child, which then run
			// at speed 1 on their own.
			go.SetActive(true);

			// A coroutine takes its first step at once.
			move.StartEffect();
			size.StartEffect();
			host.Run(14f / 60f);
			// After 14/60 s the start effects are halfway: 10 + 100 × 0.5 = 60 on x, and scale y
			// 0.5.
			Near(new Vector3(60f, 0f, 0f), go.transform.position);
			Near(0.5f, sized.transform.localScale.y);
			Near(0.25f, sprite.color.a);
			// The Enable effects are about a quarter through: alpha 0.25, and rotation 67.5, a
			// quarter of the way from 90 down to 0.
			Near(67.5f, shown.transform.localEulerAngles.z);
			Assert.InRange(shown.transform.localScale.x, 1.1f, 1.5f);
			host.Run(1f);
			Near(new Vector3(110f, 0f, 0f), go.transform.position);
			// The listener fires once at the end of StartEffect, and BackEffect does not fire it
			// again.
			Assert.Equal(1, moved);
			Near(1f, sprite.color.a);
			Near(0f, shown.transform.localEulerAngles.z);
			Near(3f, shown.transform.localScale.x);
			move.BackEffect();
			size.BackEffect();
			host.Run(0.6f);
			Near(new Vector3(10f, 0f, 0f), go.transform.position);
			// BackEffect runs the curve back, returning the position to its start of 10 and the
			// size to zero.
			Near(0f, sized.transform.localScale.x);
			Assert.Equal(1, moved);

			// The camera sways with the sine while played, runs the curve once on StartEffect and comes back.
			Transform cam = Camera.main.transform;
			Vector3 home = cam.position;
			var sway = go.AddComponent<CameraPositionEffect>();
			sway.animationCurve = Line(-1f);
			sway.offset = new Vector3(0f, 2f, 0f);
			sway.speed = 2f;
			host.Run(0.1f);
			sway.Play = true;
			host.Run(0.5f);
			// While Play is true the camera follows offset × sin(2 × Time.time) around its home
			// position.
			Near(home + sway.offset * Mathf.Sin(Time.time * 2f), cam.position);
			sway.Play = false;
			host.Run(0.1f);
			// Turning Play off puts the camera exactly back at home within a frame.
			Assert.Equal(home, cam.position);
			sway.StartEffect();
			host.Run(14f / 60f);
			// StartEffect runs the −1 to 1 curve once; at the checked time the camera is at half
			// the offset, and afterwards it returns home exactly.
			Near(home + sway.offset * 0.5f, cam.position);
			host.Run(0.5f);
			Assert.Equal(home, cam.position);
		}

		/// <summary>
		/// The mover and follower have no link to a and b other than the assigned transforms.
		/// </summary>
		[Fact]
		public void PositionEffectBlendsBetweenItsPointsAndFollowTargetCatchesUp()
		{
			GameObject go = Make("Blend");
			GameObject a = Make("A", go);
			GameObject b = Make("B", go);
			a.transform.position = Vector3.zero;
			b.transform.position = new Vector3(100f, 50f, 0f);
			GameObject mover = Make("Mover");
			var effect = mover.AddComponent<PositionEffect>();
			effect.posi1 = a.transform;
			effect.posi2 = b.transform;
			effect.speed = 2f;
			effect.effectDelay = 0.25f;
			int complete = 0;
			effect.CompleteEvent.AddListener(() => complete++);

			effect.MoveTo(true);
			// For the first 0.25 s the effect delay holds the mover at the first point.
			host.Run(0.25f);
			Near(Vector3.zero, mover.transform.position);
			host.Run(0.25f);
			// At speed 2 the blend takes 0.5 s, so 0.25 s in it is halfway: (50, 25).
			Near(new Vector3(50f, 25f, 0f), mover.transform.position);
			host.Run(0.3f);
			Assert.Equal(1f, effect.size);
			Near(b.transform.position, mover.transform.position);
			Assert.Equal(1, complete);
			// MoveTo1 blends back to the first point without the delay and raises the complete
			// event a second time.
			effect.MoveTo1();
			host.Run(0.8f);
			Near(Vector3.zero, mover.transform.position);
			Assert.Equal(2, complete);

			var follow = Make("Follower").AddComponent<FollowTarget>();
			follow.target = b;
			follow.followY = false;
			follow.offset = new Vector3(20f, 0f, 0f);
			follow.transform.position = new Vector3(0f, 7f, 0f);
			host.Run(1f / 60f);
			// With followY off, y stays at 7 and only x moves toward b's x plus the 20 offset.
			// After one frame x is 20, and it reaches 120 after two seconds.
			Near(new Vector3(20f, 7f, 0f), follow.transform.position);
			host.Run(2f);
			Near(new Vector3(120f, 7f, 0f), follow.transform.position);

			// BgMask puts a copy of its mask above and one below itself.
			GameObject mask = Make("Mask");
			GameObject bg = Make("Bg", null, false);
			bg.transform.position = new Vector3(5f, 0f, 0f);
			bg.AddComponent<BgMask>().bgMsk = mask.transform;
			bg.SetActive(true);
			host.Run(0.1f);
			// BgMask adds exactly two copies as children, at y ±10.4 and z 1 around its own x of
			// 5.
			Assert.Equal(2, bg.transform.childCount);
			Near(new Vector3(5f, 10.4f, 1f), bg.transform.GetChild(0).position);
			Near(new Vector3(5f, -10.4f, 1f), bg.transform.GetChild(1).position);
		}

		[Fact]
		public void TimedTextAndTogglesPlayTheirTweens()
		{
			GameObject go = Make("TextUI", null, false);
			Text label = go.AddComponent<Text>();
			var fade = go.AddComponent<TweenAlpha>();
			fade.from = 0f;
			fade.duration = 0.5f;
			fade.enabled = false;
			var play = go.AddComponent<EgoPlayTween>();
			play.ifDisabledOnPlay = EgoPlayTween.EnableCondition.EnableThenPlay;
			var text = go.AddComponent<TextUI>();
			text.text = label;
			text.playTween = play;
			// PlayEnd is hooked to the play's finish so TextUI can act when the fade-out ends.
			play.onFinished.Add(new EventDelegate(text, "PlayEnd"));

			// SetText activates the object, sets the label, and fades it in over the tween's 0.5
			// s.
			text.SetText("hello", 1f);
			Assert.True(go.activeSelf);
			Assert.Equal("hello", label.text);
			host.Run(0.6f);
			Assert.Equal(1f, label.color.a);
			// The timed text fades out after its time and the object goes off.
			host.Run(0.5f);
			Assert.True(go.activeSelf);
			// Partway through the fade-out the alpha is strictly between 0 and 1 and the object is
			// still active.
			Assert.InRange(label.color.a, 0.01f, 0.99f);
			host.Run(0.5f);
			Assert.False(go.activeSelf);
			Assert.Equal(0f, label.color.a);
			// New timed text puts the timer back to its full time.
			text.SetText("one", 1f);
			host.Run(0.8f);
			// The second SetText comes 0.8 s after the first, before its 1 s ran out. At 1.6 s the
			// label is still fully shown, so the timer was reset.
			text.SetText("two", 1f);
			host.Run(0.8f);
			Assert.Equal(1f, label.color.a);
			Assert.Equal("two", label.text);

			GameObject panel = Make("Panel", null, false);
			var grow = panel.AddComponent<TweenScale>();
			grow.from = Vector3.zero;
			grow.duration = 0.5f;
			grow.enabled = false;
			// With startState true, the toggle plays the grow tween forward when the panel
			// activates; ChangeIsShow then plays it in reverse back to zero.
			var toggle = panel.AddComponent<ChangePlay>();
			toggle.tween = panel.AddComponent<EgoPlayTween>();
			toggle.startState = true;
			GameObject obj = Make("Obj", panel);
			var show = panel.AddComponent<ChangeObjectShow>();
			show.obj = obj;
			var image = panel.AddComponent<Image>();
			var sprites = panel.AddComponent<ImageEffect>();
			sprites.sprites = new List<Sprite> { null, Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero) };
			panel.SetActive(true);
			host.Run(0.6f);
			Assert.Equal(Vector3.one, panel.transform.localScale);
			// ChangeObjectShow hid its object at start even though the object was made active, and
			// the later toggle shows it again.
			Assert.False(obj.activeSelf);
			toggle.ChangeIsShow();
			show.ChangeIsShow();
			sprites.SetImageIndex(1);
			host.Run(0.6f);
			Assert.Equal(Vector3.zero, panel.transform.localScale);
			Assert.True(obj.activeSelf);
			// SetImageIndex(1) assigns the second sprite; index 0 holds null and is not used.
			Assert.Same(sprites.sprites[1], image.sprite);
		}

		[Fact]
		public void CurveEffectBendsTheMeshAlongItsAnimatedCurve()
		{
			GameObject go = Make("Curved", null, false);
			go.AddComponent<Image>();
			var curve = go.AddComponent<CurveEffect>();
			curve.curve = Line();
			go.SetActive(true);
			var vh = new VertexHelper();
			// Three vertices at x 0, 100, 0 make one triangle with its middle vertex at the far
			// right edge.
			foreach (float x in new[] { 0f, 100f, 0f })
			{
				vh.AddVert(new UIVertex { position = new Vector3(x, 0f, 0f) });
			}
			vh.AddTriangle(0, 1, 2);
			curve.ModifyMesh(vh);
			var verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			// With the linear curve, the vertex at x 100 is lifted by 10 and the two at x 0 are
			// not moved.
			Assert.Equal(new[] { 0f, 10f, 0f }, verts.ConvertAll(v => v.position.y));

			go.AddComponent<CurveEffectAniamtion>();
			host.Run(0.1f);
			// CurveEffectAniamtion adds sin(Time.time) × 10 to every vertex, so it is read
			// straight after the run to match.
			float lift = Mathf.Sin(Time.time) * 10f;
			curve.ModifyMesh(vh);
			vh.GetUIVertexStream(verts);
			Near(10f + lift, verts[1].position.y);
			Near(lift, verts[0].position.y);
		}

		/// <summary>
		/// Counts OnShowed and OnClosed calls to check when the window raises them relative to its
		/// motions.
		/// </summary>
		class ProbeWindow : EgoWindow
		{
			public int showed;
			public int closed;

			protected override void OnShowed()
			{
				showed++;
			}

			protected override void OnClosed()
			{
				closed++;
			}
		}

		[Fact]
		public void AWindowShownWithAMotionIsShownOnlyWhenTheMotionEnds()
		{
			// The Alert window belongs to the shared scene, so the finally block strips the added
			// tweeners and puts its scale back for later tests.
			EgoWindow alert = GUIControl.GetWindow(ScreenName.Alert);
			var popIn = Motion<PopupMotion>(alert.gameObject, m => m.motionType = BaseTweenMotion.MotionType.MoveIn);
			var popOut = Motion<PopupMotion>(alert.gameObject, m => m.motionType = BaseTweenMotion.MotionType.MoveOut);
			try
			{
				GUIControl.OpenWindow(ScreenName.Alert, false, popIn, "motion", null);
				// A MoveIn popup starts the window flat at (0, 0, 1) as soon as it opens.
				Assert.Equal(Vector3.forward, alert.transform.localScale);
				// The dark backdrop of the modal window sits right below it.
				GameObject dark = host.Find("WindowLayer/DarkModal");
				Assert.NotNull(dark);
				// The modal backdrop's sibling index is one less than the alert's, so it draws
				// right below it.
				Assert.Equal(alert.transform.GetSiblingIndex() - 1, dark.transform.GetSiblingIndex());
				host.Run(1.1f);
				Assert.Equal(Vector3.one, alert.transform.localScale);

				GUIControl.CloseWindow(ScreenName.Alert, popOut);
				host.Run(0.5f);
				// While the close motion runs, the window stays active and still counts as shown.
				Assert.True(alert.gameObject.activeSelf);
				Assert.True(GUIControl.IsWindowShow(ScreenName.Alert));
				host.Run(0.6f);
				Assert.False(alert.gameObject.activeSelf);
				Assert.False(GUIControl.IsWindowShow(ScreenName.Alert));
				// The backdrop goes back below the window now on top, if that one is modal.
				EgoWindow top = GUIControl.CurrentWindow;
				// With no modal window left on top, the backdrop must be hidden, which the test
				// compares as −1 on both sides.
				Assert.Equal(top != null && top.modal ? top.transform.GetSiblingIndex() - 1 : -1,
					dark.activeSelf ? dark.transform.GetSiblingIndex() : -1);
			}
			finally
			{
				foreach (EgoTweener tweener in alert.GetComponents<EgoTweener>())
				{
					UnityEngine.Object.Destroy(tweener);
				}
				alert.transform.localScale = Vector3.one;
			}

			// OnShowed and OnClosed come after the motion that GUIControl hands to the screen.
			GameObject go = Make("ProbeWindow", null, false);
			var probe = go.AddComponent<ProbeWindow>();
			var show = Motion<PopupMotion>(go, m => m.motionType = BaseTweenMotion.MotionType.MoveIn);
			probe.showMotion = show;
			probe.ShowScreen();
			// The popup takes about a second, so OnShowed has not run at 0.9 s and has run once by
			// 1.1 s; closing follows the same timing with its fade.
			host.Run(0.9f);
			Assert.Equal(0, probe.showed);
			host.Run(0.2f);
			Assert.Equal(1, probe.showed);
			probe.closeMotion = Motion<FadeMotion>(go, m => m.to = 0f);
			probe.CloseScreen();
			host.Run(0.9f);
			Assert.Equal(0, probe.closed);
			host.Run(0.2f);
			Assert.Equal(1, probe.closed);
			Assert.Equal(1, probe.showed);
		}
	}
}
