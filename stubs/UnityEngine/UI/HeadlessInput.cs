// Part of the headless engine stand-in (no Unity counterpart): the input driver that feeds Input and the EventSystem for the player and the tests.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Headless
{
	// Presses and releases are queued and seen from the next frame start; the methods that name a
	// gesture (Click, Drag, Tap, Key, Pointer*, Touch) step the frames themselves.
	public static class HeadlessInput
	{
		// Press on target for one frame and release: it gets down, up and click (through its hierarchy), Input sees the press.
		public static void Click(GameObject target)
		{
			var hit = HitOn(target);
			if (hit == null) return;
			PointerProcessor.s_Forced = hit;
			try { Tap(hit.Value.screenPosition.x, hit.Value.screenPosition.y); }
			finally { PointerProcessor.s_Forced = null; }
		}

		// Press and release at target's place on the screen, through the raycast as Tap: what covers it takes the press.
		public static void TapOn(GameObject target)
		{
			var hit = HitOn(target);
			if (hit != null) Tap(hit.Value.screenPosition.x, hit.Value.screenPosition.y);
		}

		// Press on target, move by (dx, dy) screen pixels over the frames, release (begin-drag after the drag threshold, drag, end-drag).
		public static void Drag(GameObject target, float dx, float dy, int frames = 10)
		{
			var hit = HitOn(target);
			if (hit == null) return;
			var start = hit.Value.screenPosition;
			if (frames < 1) frames = 1;
			PointerProcessor.s_Forced = hit;
			try { PointerDown(start.x, start.y); }
			finally { PointerProcessor.s_Forced = null; }
			for (int i = 1; i <= frames; i++)
			{
				var p = start + new Vector2(dx, dy) * ((float)i / frames);
				PointerMove(p.x, p.y);
			}
			PointerUp(start.x + dx, start.y + dy);
		}

		// Press and release at a screen point; the objects are found by the raycast (UI first, then 2D colliders).
		public static void Tap(float x, float y)
		{
			PointerDown(x, y);
			PointerUp(x, y);
		}

		public static void PointerDown(float x, float y) { Pointer(TouchPhase.Began, x, y); }
		public static void PointerMove(float x, float y) { Pointer(TouchPhase.Moved, x, y); }
		public static void PointerUp(float x, float y) { Pointer(TouchPhase.Ended, x, y); }

		// The pointer is the mouse, and on a touch platform (Android, iPhone) one finger's touch, from which Input simulates the mouse.
		static void Pointer(TouchPhase phase, float x, float y)
		{
			if (Application.isMobilePlatform) { Touch(0, phase, x, y); return; }
			Input.QueueMouseMove(new Vector2(x, y));
			if (phase != TouchPhase.Moved) Input.QueueMouseButton(0, phase == TouchPhase.Began);
			Player.Step();
		}

		// A touch of one finger at a screen point (Began, Moved, Ended ...), one frame.
		public static void Touch(int fingerId, TouchPhase phase, float x, float y) { Input.QueueTouch(fingerId, phase, new Vector2(x, y)); Player.Step(); }

		// Down for one frame, then up.
		public static void Key(KeyCode key)
		{
			Input.QueueKey(key, true);
			Player.Step();
			Input.QueueKey(key, false);
			Player.Step();
		}

		// Held state changes for keys, Input Manager buttons (gamepad: "A", "LB" ...) and axes, from the next frame.
		public static void SetKey(KeyCode key, bool pressed) { Input.QueueKey(key, pressed); }
		public static void SetButton(string buttonName, bool pressed) { Input.QueueButton(buttonName, pressed); }
		public static void SetAxis(string name, float value) { Input.QueueAxis(name, value); }

		// Types text into the InputField on the object (or below it), replacing what it held: onValueChanged per character, then onEndEdit.
		public static void Type(GameObject inputField, string text)
		{
			if (inputField == null) throw new ArgumentNullException("inputField");
			var field = inputField.GetComponent<InputField>() ?? inputField.GetComponentInChildren<InputField>();
			if (field == null) { Debug.LogWarning("Type: no InputField on " + inputField.name); return; }
			if (!field.IsActive() || !field.IsInteractable()) { Debug.LogWarning("Type: " + inputField.name + " is not active or not interactable"); return; }
			field.Internal_Type(text);
		}

		// Clears all input state and pointer tracking (between tests).
		public static void Reset()
		{
			Input.Reset();
			PointerProcessor.s_Forced = null;
			EventSystem.Internal_Reset();
		}

		// Where the pointer goes for target: UI by the centre of its corners, a 2D collider by its bounds, else its position, through Camera.main.
		static RaycastResult? HitOn(GameObject target)
		{
			if (target == null) throw new ArgumentNullException("target");
			if (!target.activeInHierarchy) { Debug.LogWarning("Input: " + target.name + " is not active"); return null; }
			Vector3 world, screen;
			var rt = target.transform as RectTransform;
			if (rt != null)
			{
				var c = new Vector3[4];
				rt.GetWorldCorners(c);
				world = (c[0] + c[2]) * 0.5f;
				Canvas canvas;
				int order;
				PointerProcessor.CanvasOf(rt, out canvas, out order);
				screen = PointerProcessor.ToScreen(world, canvas);
			}
			else
			{
				var col = target.GetComponent<Collider2D>();
				world = col != null ? col.bounds.center : target.transform.position;
				var cam = Camera.main;
				screen = cam != null ? cam.WorldToScreenPoint(world) : world;
			}
			return new RaycastResult { gameObject = target, worldPosition = world, screenPosition = new Vector2(screen.x, screen.y) };
		}
	}
}
