// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (headless engine stub; fed by HeadlessInput).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, D = 100, I = 105, J = 106, K = 107, L = 108, S = 115, U = 117, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Input
	{
		// Held / pressed-this-frame / released-this-frame sets for one kind of button.
		sealed class States<T>
		{
			internal readonly HashSet<T> held = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>();
			internal void NewFrame() { down.Clear(); up.Clear(); }
			internal void Clear() { held.Clear(); NewFrame(); }
			// False when the change would hide this frame's press or release (applied next frame instead).
			internal bool Apply(T k, bool press)
			{
				if (press)
				{
					if (held.Contains(k)) return true;
					if (up.Contains(k)) return false;
					held.Add(k); down.Add(k);
				}
				else
				{
					if (!held.Contains(k)) return true;
					if (down.Contains(k)) return false;
					held.Remove(k); up.Add(k);
				}
				return true;
			}
		}

		static readonly States<KeyCode> s_Keys = new States<KeyCode>();
		static readonly States<int> s_Mouse = new States<int>();
		static readonly States<string> s_Buttons = new States<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly HashSet<int> s_TouchedThisFrame = new HashSet<int>();
		static readonly List<Func<bool>> s_Queue = new List<Func<bool>>();
		static Vector3 s_MousePosition;

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return s_Mouse.held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return s_Mouse.down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return s_Mouse.up.Contains(button); }
		public static bool GetKey(KeyCode key) { return s_Keys.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Keys.up.Contains(key); }
		// Virtual buttons of the Input Manager (gamepad buttons); an unknown name reads as not pressed.
		public static bool GetButton(string buttonName) { return buttonName != null && s_Buttons.held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonName != null && s_Buttons.down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonName != null && s_Buttons.up.Contains(buttonName); }
		// Axes hold what the driver set (gamepad sticks and triggers); no smoothing headless.
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		/// <summary>
		/// An axis that was never set, or a null name, reads 0 here, just as unknown button names
		/// read as not pressed. Unity throws an ArgumentException for any axis or button not set up
		/// in the Input Manager.
		/// </summary>
		public static float GetAxisRaw(string axisName)
		{
			float v;
			return axisName != null && s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}
		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Count) throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		// Called by the player loop at each frame start.
		internal static void Internal_NewFrame()
		{
			s_Keys.NewFrame(); s_Mouse.NewFrame(); s_Buttons.NewFrame();
			s_TouchedThisFrame.Clear();
			for (int i = s_Touches.Count - 1; i >= 0; i--)
			{
				var t = s_Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { s_Touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
				s_Touches[i] = t;
			}
			int n = 0;
			while (n < s_Queue.Count && s_Queue[n]()) n++;
			s_Queue.RemoveRange(0, n);
			UnityEngine.EventSystems.EventSystem.Internal_ProcessWithoutEventSystem();
		}

		internal static void Enqueue(Func<bool> e) { s_Queue.Add(e); }
		internal static void QueueMouseMove(Vector2 p) { Enqueue(() => { s_MousePosition = new Vector3(p.x, p.y, 0f); return true; }); }
		internal static void QueueMouseButton(int b, bool press) { Enqueue(() => s_Mouse.Apply(b, press)); }
		internal static void QueueKey(KeyCode k, bool press) { Enqueue(() => s_Keys.Apply(k, press)); }
		internal static void QueueButton(string name, bool press) { Enqueue(() => s_Buttons.Apply(name, press)); }
		internal static void QueueAxis(string name, float value) { Enqueue(() => { s_Axes[name] = value; return true; }); }
		internal static void QueueTouch(int fingerId, TouchPhase phase, Vector2 p)
		{
			Enqueue(() =>
			{
				if (s_TouchedThisFrame.Contains(fingerId)) return false;
				s_TouchedThisFrame.Add(fingerId);
				int i = s_Touches.FindIndex(t => t.fingerId == fingerId);
				if (i < 0)
				{
					if (phase != TouchPhase.Began) return true;
					s_Touches.Add(new Touch { fingerId = fingerId, position = p, phase = TouchPhase.Began });
					SimulateMouse(s_Touches[s_Touches.Count - 1]);
					return true;
				}
				var t0 = s_Touches[i];
				t0.deltaPosition = p - t0.position; t0.position = p;
				t0.phase = phase == TouchPhase.Began ? TouchPhase.Moved : phase;
				s_Touches[i] = t0;
				SimulateMouse(t0);
				return true;
			});
		}
		// As Input.simulateMouseWithTouches (on by default): the first touch moves the mouse and holds its left button.
		static void SimulateMouse(Touch t)
		{
			if (s_Touches[0].fingerId != t.fingerId) return;
			s_MousePosition = new Vector3(t.position.x, t.position.y, 0f);
			if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) s_Mouse.Apply(0, t.phase == TouchPhase.Began);
		}
		internal static void Reset()
		{
			s_Keys.Clear(); s_Mouse.Clear(); s_Buttons.Clear(); s_Axes.Clear(); s_Touches.Clear();
			s_TouchedThisFrame.Clear(); s_Queue.Clear(); s_MousePosition = Vector3.zero;
		}
	}
}
