// Stand-in for the Unity player loop (headless engine stub): boot, frame stepping, quit and focus.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Headless
{
	public static class Player
	{
		public static event Action FrameStarted;
		public static bool QuitRequested { get; private set; }

		public static void Boot(string resourcesRoot = null)
		{
			string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
			Resources.SetRoot(resourcesRoot ?? (string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env));
			// A second boot (tests) first tears down what the previous one left, with the usual messages.
			foreach (GameObject go in RootObjects()) Runtime.DestroyNow(go);
			Runtime.Reset();
			Scenes.Reset();
			Time.Reset();
			QuitRequested = false;
			Scenes.Active = Scenes.Create("Main");
		}

		public static void Step()
		{
			Time.BeginFrame();
			try { FrameStarted?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
			Input.Internal_NewFrame();
			Runtime.RunStarts();
			Runtime.RunMessage(m => m.FixedUpdate);
			Coroutines.RunPhase(Coroutines.Fixed);
			Runtime.RunMessage(m => m.Update);
			Coroutines.RunPhase(Coroutines.Normal);
			Runtime.RunInvokes();
			Runtime.RunMessage(m => m.LateUpdate);
			HeadlessGUI.BeginPass();
			Runtime.RunMessage(m => m.OnGUI);
			HeadlessGUI.EndPass();
			Coroutines.RunPhase(Coroutines.EndOfFrame);
			Runtime.ProcessDestroyQueue();
			Scenes.ApplyPending();
			Runtime.Compact();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.Frame);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		// Application.Quit: the host ends the player after the current frame (End).
		public static void RequestQuit() { QuitRequested = true; }

		// The player's end, as Unity quits: OnApplicationQuit to every behaviour, then every live object is disabled and destroyed (OnDisable, OnDestroy).
		public static void End()
		{
			QuitRequested = true;
			Runtime.Broadcast(m => m.OnApplicationQuit, false);
			foreach (GameObject go in RootObjects()) Runtime.DestroyNow(go);
		}

		public static void RaiseApplicationFocus(bool focus) { Runtime.Broadcast(m => m.OnApplicationFocus, true, focus); }

		// Live root objects of every loaded scene, then those kept with DontDestroyOnLoad.
		public static IEnumerable<GameObject> RootObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (SceneData s in Scenes.AllWithDontDestroy()) list.AddRange(s.roots);
			return list;
		}
	}
}
