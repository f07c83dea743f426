/*
 * Keeps static bookkeeping for UI scenes and windows keyed by ScreenName. Init must run first: it
 * stores the ScreenProperty, indexes both config arrays into dictionaries and subscribes to
 * EgoWindow's show and hide event. GetScene and GetWindow build an instance on first request, from
 * a config's scene-placed item or from a prefab under Resources, and then cache it. ChangeSceneUI
 * swaps the single current scene, while OpenWindow and CloseWindow only ask a window to show or
 * close; showWindowList and currentWindow change solely in OnWindowStateHandle, driven by that
 * event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 页面管理类：统一管理界面状态
/// </summary>
public class GUIControl
{
	public delegate void SceneChangeHandle(ScreenName oldState, ScreenName newState);
	public static event SceneChangeHandle On_SceneChangeHandle;

	public delegate void WindowChangeHandle();
	public static event WindowChangeHandle On_WindowChangeHandle;

	/// <summary>
	/// Set by Init and read when a screen's prefab must be loaded and parented.
	/// </summary>
	private static ScreenProperty screenProperty;

	public static void Init(ScreenProperty property)
	{
		screenProperty = property;

		CacheCfgs(cacheSceneCfgs, screenProperty.sceneCfgs);
		CacheCfgs(cacheWindowCfgs, screenProperty.windowCfgs);

		// This subscription is the only path that fills and empties showWindowList.
		EgoWindow.On_WindowStateHandle += new EgoWindow.WindowStateHandle(OnWindowStateHandle);
	}

	private static void CacheCfgs(Dictionary<ScreenName, ScreenCfg> cfgDic, ScreenCfg[] cfgs)
	{
		for (int i = 0, imax = cfgs.Length; i < imax; i++)
		{
			ScreenCfg cfg = cfgs[i];

			ScreenName sceneName = cfg.screenName;
			// None is reserved as the "nothing current" value of currentScene and currentWindow,
			// so it is logged as an error, though the entry is still added below.
			if(sceneName.Equals(ScreenName.None))
			{
				Debug.LogError("不能设置ScreenName为None!");
			}
			// A repeated name is logged, then Dictionary.Add throws ArgumentException, so the
			// remaining configs in the array are not cached.
			if(cfgDic.ContainsKey(sceneName))
			{
				Debug.LogError("重复注册ScreenName：" + sceneName);
			}

			if(cfg.refrenceItem != null)
			{
				// Scene-placed items are hidden at registration so nothing shows until its screen
				// is opened.
				cfg.refrenceItem.gameObject.SetActive(false);
			}

			cfgDic.Add(sceneName, cfg);
		}
	}

	private static ScreenCfg GetSceneCfg(ScreenName screenName)
	{
		return GetCfg(cacheSceneCfgs, screenName);
	}

	private static ScreenCfg GetWindowCfg(ScreenName screenName)
	{
		return GetCfg(cacheWindowCfgs, screenName);
	}

	/// <summary>
	/// An unknown name logs an error and returns null, which GetScene and GetWindow pass on as
	/// null.
	/// </summary>
	private static ScreenCfg GetCfg(Dictionary<ScreenName, ScreenCfg> cfgDic, ScreenName screenName)
	{
		if(!cfgDic.ContainsKey(screenName))
		{
			Debug.LogError("未找到配置：" + screenName);
			return null;
		}

		return cfgDic[screenName];
	}

	#region 获取

	/// <summary>
	/// 当前场景
	/// </summary>
	public static ScreenName currentScene = ScreenName.None;
	/// <summary>
	/// 当前界面
	/// </summary>
	public static ScreenName currentWindow = ScreenName.None;
	/// <summary>
	/// 当前开启的界面名称(处理特殊回退用)
	/// </summary>
	static List<ScreenName> showWindowList = new List<ScreenName>();

	/// <summary>
	/// 已实例化过的
	/// </summary>
	static Dictionary<ScreenName, EgoScene> cacheScenes = new Dictionary<ScreenName, EgoScene>();
	/// <summary>
	/// Entries are never removed here, so a closed screen keeps its object and the same instance is
	/// reused on the next open.
	/// </summary>
	static Dictionary<ScreenName, EgoWindow> cacheWindows = new Dictionary<ScreenName, EgoWindow>();

	/// <summary>
	/// 已注册过的
	/// </summary>
	static Dictionary<ScreenName, ScreenCfg> cacheSceneCfgs = new Dictionary<ScreenName, ScreenCfg>();
	static Dictionary<ScreenName, ScreenCfg> cacheWindowCfgs = new Dictionary<ScreenName, ScreenCfg>();

	/// <summary>
	/// Checks the cache, then the config; a scene-placed item is used as is, otherwise the prefab
	/// at sceneFolder/resourceName is loaded and instanced under sceneLayerParent, e.g. folder
	/// "UI/Scenes" and name "Main" give the Resources path "UI/Scenes/Main".
	/// </summary>
	public static EgoScene GetScene(ScreenName sceneName)
	{
		if(cacheScenes.ContainsKey(sceneName))
		{
			return cacheScenes[sceneName];
		}

		ScreenCfg cfg = GetSceneCfg(sceneName);
		if(cfg == null)
		{
			return null;
		}

		GameObject go = null;
		if(cfg.refrenceItem != null)
		{
			go = cfg.refrenceItem.gameObject;
		}
		else
		{
			string resPath = screenProperty.sceneFolder + "/" + cfg.resourceName;
			GameObject resGo = Resources.Load<GameObject>(resPath);
			if(resGo == null)
			{
                Debug.LogError("未找到预制:" + resPath);
                return null;
			}

			go = EgoTool.Instance(resGo, screenProperty.sceneLayerParent);
		}
		ResetPosition(go.transform);

		EgoScene scene = go.GetComponent<EgoScene>();
		if(scene == null)
		{
			Debug.LogError("预制未添加EgoScene脚本!");
			return null;
		}

		cacheScenes.Add(sceneName, scene);
		return scene;
	}

	/// <summary>
	/// Follows the same path as GetScene with windowFolder and windowLayerParent; a window whose
	/// config has a refrenceItem always resolves to that one object.
	/// </summary>
	public static EgoWindow GetWindow(ScreenName windowName)
	{
		if(cacheWindows.ContainsKey(windowName))
		{
			return cacheWindows[windowName];
		}

		ScreenCfg cfg = GetWindowCfg(windowName);
		if(cfg == null)
		{
			return null;
		}

		GameObject go = null;
		if(cfg.refrenceItem != null)
		{
			go = cfg.refrenceItem.gameObject;
		}
		else
		{
			string resPath = screenProperty.windowFolder + "/" + cfg.resourceName;
			GameObject resGo = Resources.Load<GameObject>(resPath);
			if(resGo == null)
			{
                Debug.LogError("未找到预制:" + resPath);
                return null;
			}

			go = EgoTool.Instance(resGo, screenProperty.windowLayerParent);
		}
		ResetPosition(go.transform);

		EgoWindow window = go.GetComponent<EgoWindow>();
		if(window == null)
		{
			Debug.LogError("预制未添加EgoWindow脚本!");
			return null;
		}

		cacheWindows.Add(windowName, window);
		return window;
	}

	/// <summary>
	/// RectTransforms go through EgoTool.ResetRectTransformOffset; any other Transform only has its
	/// local position zeroed, keeping rotation and scale.
	/// </summary>
	private static void ResetPosition(Transform target)
	{
		if (target is RectTransform)
		{
			EgoTool.ResetRectTransformOffset(target);
		}
		else
		{
			target.localPosition = Vector3.zero;
		}
	}

	#endregion

	#region 管理

	/// <summary>
	/// 监听Window状态
	/// </summary>
	/// <param name="name"></param>
	/// <param name="isShow"></param>
	private static void OnWindowStateHandle(ScreenName name, bool isShow)
	{
		// Called from EgoWindow's static event; a show for a name already listed does not move it,
		// so the list keeps first-open order.
		if(isShow)
		{
			AddShowWindow(name);
		}
		else
		{
			RemoveShowWindow(name);
		}
	}

	#region Scene
	/// <summary>
	/// 改变Scene状态
	/// </summary>
	/// <param name="state">新状态</param>
	/// <param name="arg">附带参数</param>
	public static void ChangeSceneUI(ScreenName state, params object[] arg)
	{
		// Requesting the current scene again does nothing and raises no event. currentScene is
		// updated before the old scene closes, so code reacting to the close already sees the new
		// name. Example: Main to Battle closes Main, shows Battle with arg, then raises (Main,
		// Battle); changing to None only closes.
		if (currentScene != state)
		{
			//老的关闭
			ScreenName oldState = currentScene;
			currentScene = state;
			if (oldState != ScreenName.None)
			{
				// arg is forwarded, but the closing branch of ChangeUI calls CloseScreen without
				// it.
				ChangeUI(GetScene(oldState), false, arg);
			}
			//新的打开
			if (currentScene != ScreenName.None)
			{
				ChangeUI(GetScene(currentScene), true, arg);
			}

			if (On_SceneChangeHandle != null) {
				On_SceneChangeHandle(oldState, state);
			}
		}
	}

	/// <summary>
	/// 当前场景名称
	/// </summary>
	public static ScreenName CurrentSceneName
	{
		get 
		{
			return currentScene;
		}
	}

	/// <summary>
	/// 当前场景
	/// </summary>
	public static EgoScene CurrentScene
	{
		get 
		{
			if(currentScene == ScreenName.None)
			{
				return null;
			}

			// The first read can instantiate the scene through GetScene.
			return GetScene(currentScene); 
		}
	}
	#endregion

	#region Window
	/// <summary>
	/// 打开窗口
	/// </summary>
	/// <param name="name"></param>
	/// <param name="closeCurrent"></param>
	/// <param name="arg"></param>
	public static void OpenWindow(ScreenName name, bool closeCurrent, params object[] arg)
	{
		OpenWindow(name, closeCurrent, null, arg);
	}

	public static void OpenWindow(ScreenName name)
	{
		OpenWindow(name, false);
	}

	/// <summary>
	/// 打开窗口
	/// </summary>
	/// <param name="name"></param>
	/// <param name="closeCurrent"></param>
	/// <param name="arg"></param>
	public static void OpenWindow(ScreenName name, bool closeCurrent, IMotion showMotion, params object[] arg)
	{
		// Closing runs first, so opening a window that is already current asks it to close and
		// then to show again.
		if(closeCurrent)
		{
			CloseCurrentWindow();
		}

		// The motion travels in a ScreenExtraParam and becomes the window's showMotion in
		// ChangeUI.
		if(showMotion != null)
		{
			ScreenExtraParam extraParam = new ScreenExtraParam();
			extraParam.effectMotion = showMotion;

			ChangeWindow(name, true, extraParam, arg);
		}
		else
		{
			ChangeWindow(name, true, null, arg);
		}
	}

	/// <summary>
	/// 关闭窗口
	/// </summary>
	/// <param name="name"></param>
	/// <param name="closeMotion"></param>
	public static void CloseWindow(ScreenName name, IMotion closeMotion)
	{
		if (closeMotion != null)
		{
			ScreenExtraParam extraParam = new ScreenExtraParam();
			extraParam.effectMotion = closeMotion;

			ChangeWindow(name, false, extraParam);
		}
		else
		{
			ChangeWindow(name, false, null);
		}
	}

	public static void CloseWindow(ScreenName name)
	{
		CloseWindow(name, null);
	}

	public static void CloseCurrentWindow()
	{
		// currentWindow is the last entry of showWindowList, or None when no window is open.
		CloseWindow(currentWindow);
	}

	public static void OpenOrCloseWindow(ScreenName name)
	{
		// Decided by showWindowList membership, not by the window object's own state.
		if (IsWindowShow(name))
		{
			CloseWindow(name);
		}
		else
		{
			OpenWindow(name);
		}
		
	}

	/// <summary>
	/// 关闭牵引界面窗口
	/// </summary>
	public static void CloseAllWindows()
	{
		// Iterates a copy because each close can shrink showWindowList through the state event
		// while the loop runs.
		ScreenName[] windows = showWindowList.ToArray();
		for(int i = 0, imax = windows.Length; i < imax; i++)
		{
			CloseWindow(windows[i]);
		}
	}

	/// <summary>
	/// 改变界面
	/// </summary>
	/// <param name="name"></param>
	/// <param name="show"></param>
	/// <param name="arg"></param>
	private static void ChangeWindow(ScreenName name, bool show, ScreenExtraParam extraParam, params object[] arg)
	{
		// Makes CloseCurrentWindow a no-op when no window is open.
		if(name.Equals(ScreenName.None))
		{
			return;
		}

		EgoWindow window = GetWindow(name);
		ChangeUI(window, show, extraParam, arg);
		// Only a window that exists and is being shown is raised with SetTopDepth, after
		// ShowScreen.
		if (show && window != null)
		{
			window.SetTopDepth();
		}
	}

	private static void ChangeUI(EgoScreen screen, bool show, params object[] arg)
	{
		ChangeUI(screen, show, null, arg);
	}

	private static void ChangeUI(EgoScreen screen, bool show, ScreenExtraParam extraParam, params object[] arg)
	{
		if(screen == null)
		{
			return;
		}

		if(show)
		{
			// Assigned on every call, so a call without extraParam clears a motion left by an
			// earlier call.
			screen.showMotion = extraParam != null ? extraParam.effectMotion : null;
			screen.ShowScreen(arg);
		}
		else
		{
			screen.closeMotion = extraParam != null ? extraParam.effectMotion : null;
			screen.CloseScreen();
		}
	}

	private static void AddShowWindow(ScreenName name)
	{
		// Duplicates are skipped, so a window shown twice keeps its original place and does not
		// become current again.
		if(!IsWindowShow(name))
		{
			showWindowList.Add(name);
		}

		UpdateCurrentWindow();
	}

	private static void RemoveShowWindow(ScreenName name)
	{
		// List.Remove deletes only the first match and ignores a missing name; either way
		// currentWindow is recomputed and On_WindowChangeHandle raised.
		showWindowList.Remove(name);

		UpdateCurrentWindow();
	}

	private static void UpdateCurrentWindow()
	{
		int imax = showWindowList.Count;
		if(imax > 0)
		{
			// The newest entry becomes current: [Bag, Shop] makes Shop current, and removing Shop
			// makes Bag current.
			currentWindow = showWindowList[imax - 1];
		}
		else
		{
			currentWindow = ScreenName.None;
		}

		if(On_WindowChangeHandle != null)
		{
			On_WindowChangeHandle();
		}
	}

	/// <summary>
	/// 当前窗口名称
	/// </summary>
	public static ScreenName CurrentWindowName
	{
		get
		{
			return currentWindow;
		}
	}

	/// <summary>
	/// 当前窗口
	/// </summary>
	public static EgoWindow CurrentWindow
	{
		get
		{
			if(currentWindow == ScreenName.None)
			{
				return null;
			}

			return GetWindow(currentWindow);
		}
	}

	/// <summary>
	/// 当前已开启窗口列表，根据显示顺序排序
	/// </summary>
	public static List<ScreenName> CurrentWindowList
	{
		// Returns the live list rather than a copy, so changes made by callers alter GUIControl's
		// own state.
		get{ return showWindowList; }
	}

	/// <summary>
	/// 界面是否显示中
	/// </summary>
	/// <returns></returns>
	public static bool IsWindowShow(ScreenName name)
	{
		// Linear search over the open windows.
		return showWindowList.IndexOf(name) != -1;
	}

	#endregion

	#endregion

	#region 类

	[Serializable]
	public class ScreenCfg
	{
		/// <summary>
		/// Used only when refrenceItem is null; a set refrenceItem takes precedence.
		/// </summary>
		public string resourceName;
		public ScreenName screenName;
		public EgoScreen refrenceItem;
	}

	public class ScreenProperty
	{
		public string sceneFolder = "";
		public ScreenCfg[] sceneCfgs;

		public string windowFolder = "";
		public ScreenCfg[] windowCfgs;

		public Transform sceneLayerParent;
		public Transform windowLayerParent;
	}

	public class ScreenExtraParam
	{
		public IMotion effectMotion;   //显示效果
	}

	#endregion

}
