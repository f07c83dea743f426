// Stand-in for UnityEngine.SceneManagement (headless engine stub): level scenes are empty scenes of that name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Headless;

namespace UnityEngine.Headless
{
	internal sealed class SceneData
	{
		internal readonly string name;
		internal readonly int handle;
		internal bool loaded = true;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal SceneData(string name, int handle) { this.name = name; this.handle = handle; }
	}

	internal static class Scenes
	{
		sealed class Op { internal string name; internal UnityEngine.SceneManagement.LoadSceneMode mode; internal bool unload; internal AsyncOperation async; internal int frame; }

		internal static readonly List<SceneData> s_Loaded = new List<SceneData>();
		static readonly List<Op> s_Ops = new List<Op>();
		static SceneData s_Active, s_DontDestroy;
		static int s_NextHandle;

		internal static void Reset() { s_Loaded.Clear(); s_Ops.Clear(); s_Active = null; s_DontDestroy = null; }

		internal static SceneData Active
		{
			get
			{
				if (s_Active == null || !s_Active.loaded) s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : Create("Main");
				return s_Active;
			}
			set { s_Active = value; }
		}
		internal static SceneData DontDestroy { get { return s_DontDestroy ?? (s_DontDestroy = new SceneData("DontDestroyOnLoad", ++s_NextHandle)); } }

		internal static SceneData Create(string name)
		{
			SceneData s = new SceneData(name, ++s_NextHandle);
			s_Loaded.Add(s);
			return s;
		}
		internal static void AddRoot(GameObject go, SceneData s) { go.m_Scene = s; s.roots.Add(go); }
		internal static void MoveRoot(GameObject go, SceneData s)
		{
			if (go.m_Scene == s) return;
			go.m_Scene?.roots.Remove(go);
			AddRoot(go, s);
		}
		internal static IEnumerable<SceneData> AllWithDontDestroy()
		{
			foreach (SceneData s in s_Loaded.ToArray()) yield return s;
			if (s_DontDestroy != null) yield return s_DontDestroy;
		}
		internal static SceneData ByName(string name)
		{
			for (int i = s_Loaded.Count - 1; i >= 0; i--) if (s_Loaded[i].name == name) return s_Loaded[i];
			return null;
		}

		internal static AsyncOperation Queue(string name, UnityEngine.SceneManagement.LoadSceneMode mode, bool unload, bool async)
		{
			Op op = new Op { name = name, mode = mode, unload = unload, async = async ? new AsyncOperation() : null, frame = Time.s_Frame };
			s_Ops.Add(op);
			return op.async;
		}

		// End of frame: apply scene loads/unloads. Async loads take at least one frame, run one after another and
		// stop at 90% while allowSceneActivation is false.
		internal static void ApplyPending()
		{
			bool blocked = false;
			foreach (Op op in s_Ops.ToArray())
			{
				if (op.async != null)
				{
					if (blocked || Time.s_Frame <= op.frame) { blocked = true; continue; }
					op.async.m_Progress = 0.9f;
					if (!op.unload && !op.async.allowSceneActivation) { blocked = true; continue; }
				}
				s_Ops.Remove(op);
				if (op.unload) { SceneData s = ByName(op.name); if (s != null) Unload(s); }
				else Load(op.name, op.mode);
				op.async?.Complete();
			}
		}

		static void Load(string name, UnityEngine.SceneManagement.LoadSceneMode mode)
		{
			SceneData scene = Create(name);
			if (mode == UnityEngine.SceneManagement.LoadSceneMode.Single)
			{
				s_Active = scene;
				foreach (SceneData s in s_Loaded.ToArray()) if (s != scene) Unload(s);
			}
			UnityEngine.SceneManagement.SceneManager.RaiseLoaded(scene, mode);
		}

		static void Unload(SceneData s)
		{
			foreach (GameObject go in s.roots.ToArray()) Runtime.DestroyNow(go);
			s.loaded = false;
			s.roots.Clear();
			s_Loaded.Remove(s);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal readonly SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }

		public string name { get { return m_Data?.name; } }
		public int handle { get { return m_Data?.handle ?? 0; } }
		public bool isLoaded { get { return m_Data != null && m_Data.loaded; } }
		public bool IsValid() { return m_Data != null; }
		public override int GetHashCode() { return handle; }
		/// <summary>
		/// Unity's Scene also defines == and != operators, but this stub has only Equals, so scenes
		/// can be compared here only with Equals.
		/// </summary>
		public override bool Equals(object other) { return other is Scene s && s.m_Data == m_Data; }
	}

	public class SceneManager
	{
		/// <summary>
		/// Only sceneLoaded exists in this stub. Unity's SceneManager also raises sceneUnloaded and
		/// activeSceneChanged, and nothing here declares or fires them.
		/// </summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseLoaded(SceneData s, LoadSceneMode mode)
		{
			UnityAction<Scene, LoadSceneMode> h = sceneLoaded;
			if (h == null) return;
			foreach (Delegate d in h.GetInvocationList())
				try { ((UnityAction<Scene, LoadSceneMode>)d)(new Scene(s), mode); } catch (Exception e) { Debug.LogException(e); }
		}

		public static Scene GetActiveScene() { return new Scene(Scenes.Active); }
		public static bool SetActiveScene(Scene scene)
		{
			if (scene.m_Data == null || !scene.m_Data.loaded || !Scenes.s_Loaded.Contains(scene.m_Data)) return false;
			Scenes.Active = scene.m_Data;
			return true;
		}
		public static Scene GetSceneByName(string name) { return new Scene(Scenes.ByName(name)); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// Any name is queued here and loads as an empty scene. Unity loads only scenes added to
		/// the build settings and logs an error for any other name.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Scenes.Queue(sceneName, mode, false, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Scenes.Queue(sceneName, mode, false, true); }
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			// Any loaded scene name is queued, even that of the last loaded scene. Unity refuses
			// to unload the last loaded scene and reports it as not supported.
			return Scenes.ByName(sceneName) == null ? null : Scenes.Queue(sceneName, LoadSceneMode.Additive, true, true);
		}
	}
}
