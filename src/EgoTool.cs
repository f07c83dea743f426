using System;
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public static class EgoTool
{
	public static void Quit()
	{
		Application.Quit();
	}

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	public static T[] FindActive<T>() where T : Component
	{
		return (UnityEngine.Object.FindObjectsOfType(typeof(T)) as T[]);
	}

	public static Camera FindCameraForLayer(int layer)
	{
		int num = 1 << layer;
		Camera camera = Camera.main;
		// Camera.main is taken without checking enabled. The other cameras must be enabled.
		// Returns null when no camera renders the layer.
		if (camera && ((camera.cullingMask & num) != 0))
		{
			return camera;
		}
		Camera[] array = new Camera[Camera.allCamerasCount];
		int num2 = Camera.GetAllCameras(array);
		for (int i = 0; i < num2; i++)
		{
			camera = array[i];
			if (camera && camera.enabled && (camera.cullingMask & num) != 0)
			{
				return camera;
			}
		}
		return null;
	}

	public static void SetColliderTrigger(GameObject go, bool trigger)
	{
		EgoTool.SetColliderTrigger(go, trigger, false);
	}

	public static void SetColliderTrigger(GameObject go, bool trigger, bool includeChildren)
	{
		// go must have a Collider2D itself. GetComponentsInChildren also returns the root's
		// collider, so it is set again there.
		Collider2D component = go.GetComponent<Collider2D>();
		component.isTrigger = trigger;
		if (includeChildren)
		{
			Collider2D[] componentsInChildren = go.GetComponentsInChildren<Collider2D>();
			if (componentsInChildren != null)
			{
				int i = 0;
				int num = componentsInChildren.Length;
				while (i < num)
				{
					Collider2D collider2D = componentsInChildren[i];
					collider2D.isTrigger = trigger;
					i++;
				}
			}
		}
	}

	public static string FillZero(int num, int zeroNum)
	{
		string text = num.ToString();
		int num2 = zeroNum - text.Length;
		// Pads only, never truncates: 7 with 3 gives "007" and 1234 with 3 stays "1234".
		for (int i = 0; i < num2; i++)
		{
			text = "0" + text;
		}
		return text;
	}

	public static bool BitCheck(int state, int pos)
	{
		// pos is 1-based, so pos 1 is bit 0. State 5 with pos 3 gives true.
		return (state >> pos - 1 & 1) == 1;
	}

	public static int BitAdd(int state, int pos)
	{
		// Same 1-based position. BitAdd(0, 4) gives 8.
		return state | 1 << pos - 1;
	}

	public static int BitDel(int state, int pos)
	{
		return state & ~(1 << pos - 1);
	}

	public static float Rotation2Radian(float rotation)
	{
		return rotation * 3.14159274f / 180f;
	}

	public static float Radian2Rotation(float radian)
	{
		return radian * 180f / 3.14159274f;
	}

	public static Vector2 Rotation2Point(Vector2 point, float rotation)
	{
		float num = EgoTool.Rotation2Radian(rotation);
		float y;
		float x = point.x;
		float y2 = point.y;
		// Counterclockwise rotation by degrees. (1,0) at 90 gives about (0,1).
		float x2 = Mathf.Cos(num) * x - Mathf.Sin(num) * y2;
		y = Mathf.Cos(num) * y2 + Mathf.Sin(num) * x;
		return new Vector2(x2, y);
	}

	public static float PointToAnger(Vector2 fromPoint, Vector2 toPoint)
	{
		Vector2 normalized = (toPoint - fromPoint).normalized;
		float num = Vector2.Angle(normalized, Vector2.left);
		// The cross product sign picks the side of Vector2.left, extending Angle's 0..180 to
		// 0..360. Up gives 270, down gives 90 and right gives 180.
		if (Vector3.Cross(normalized, Vector2.left).z > 0f)
		{
			num = 360f - num;
		}
		return num;
	}

	public static float RotationBetween360(float rot)
	{
		// % keeps the sign of rot, so negatives are shifted up. -30 gives 330 and 725 gives 5.
		rot %= 360f;
		if (rot < 0f)
		{
			rot = 360f + rot;
		}
		return rot;
	}

	public static Vector3 WorldToScreenPos(Vector3 pos)
	{
		return EgoTool.WorldToScreenPos(pos, Camera.main);
	}

	public static Vector3 WorldToScreenPos(Vector3 pos, Camera camera)
	{
		if (camera == null)
		{
			Debug.LogError("Camera can not be null");
		}
		return camera.WorldToScreenPoint(pos);
	}

	public static Vector3 ScreenToWorldPos(Vector2 screenPos)
	{
		return EgoTool.ScreenToWorldPos(screenPos, Camera.main);
	}

	public static Vector3 ScreenToWorldPos(Vector2 screenPos, Camera camera)
	{
		Ray ray = camera.ScreenPointToRay(screenPos);
		// Distance along the ray to the plane z = 0, e.g. origin z -10 and direction z 0.5 give d
		// 20. A ray with direction z of 0 makes this division by zero.
		float d = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(d);
	}

	public static GameObject Instance(GameObject obj, Transform parent)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(obj);
		if (gameObject.transform is RectTransform)
		{
			(gameObject.transform as RectTransform).SetParent(parent, true);
		}
		else
		{
			gameObject.transform.parent = parent;
		}
		// Reparenting keeps the world pose, so the prefab's local pose is copied afterwards to
		// place the instance relative to parent.
		gameObject.transform.localPosition = obj.transform.localPosition;
		gameObject.transform.localRotation = obj.transform.localRotation;
		gameObject.transform.localScale = obj.transform.localScale;
		return gameObject;
	}

	public static void ResetRectTransformOffset(Transform child)
	{
		if (child is RectTransform)
		{
			(child as RectTransform).offsetMax = Vector2.zero;
			(child as RectTransform).offsetMin = Vector2.zero;
		}
	}

	public static void CleanChildren(Transform transform)
	{
		// Detach before destroying, because Destroy is deferred until the end of the frame in play
		// mode; a child left attached would stay at index 0 and this loop would never end.
		while (transform != null && transform.childCount > 0)
		{
			Transform child = transform.GetChild(0);
			if (!(child == null))
			{
				child.parent = null;
				EgoTool.DestroyObject(child.gameObject);
			}
		}
	}

	public static GameObject PickObject(Vector2 screenPos)
	{
		return EgoTool.PickObject(screenPos, Camera.main);
	}

	public static GameObject PickObject(Vector2 screenPos, Camera camera)
	{
		return EgoTool.PickObject(screenPos, camera, -1);
	}

	public static GameObject PickObject(Vector2 screenPos, Camera camera, int laymask)
	{
		if (camera == null)
		{
			return null;
		}
		Ray ray = camera.ScreenPointToRay(screenPos);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, float.PositiveInfinity, laymask))
		{
			return raycastHit.collider.gameObject;
		}
		return null;
	}

	public static List<GameObject> PickObjects(Vector2 screenPos)
	{
		return EgoTool.PickObjects(screenPos, Camera.main);
	}

	public static List<GameObject> PickObjects(Vector2 screenPos, Camera camera)
	{
		return EgoTool.PickObjects(screenPos, camera, -1);
	}

	public static List<GameObject> PickObjects(Vector2 screenPos, Camera camera, int laymask)
	{
		Ray ray = camera.ScreenPointToRay(screenPos);
		RaycastHit[] array = Physics.RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, laymask);
		List<GameObject> list = new List<GameObject>();
		int i = 0;
		int num = array.Length;
		while (i < num)
		{
			RaycastHit raycastHit = array[i];
			if (raycastHit.collider != null)
			{
				list.Add(raycastHit.collider.gameObject);
			}
			i++;
		}
		return list;
	}

	public static GameObject PickObject2D(Vector2 screenPos)
	{
		return EgoTool.PickObject2D(screenPos, Camera.main);
	}

	public static GameObject PickObject2D(Vector2 screenPos, Camera camera)
	{
		return EgoTool.PickObject2D(screenPos, camera, -1);
	}

	public static GameObject PickObject2D(Vector2 screenPos, Camera camera, int laymask)
	{
		Ray ray = camera.ScreenPointToRay(screenPos);
		RaycastHit2D raycastHit2D = Physics2D.Raycast(ray.origin, ray.direction, float.PositiveInfinity, laymask);
		if (raycastHit2D.collider != null)
		{
			return raycastHit2D.collider.gameObject;
		}
		return null;
	}

	public static List<GameObject> PickObjects2D(Vector2 screenPos)
	{
		return EgoTool.PickObjects2D(screenPos, Camera.main);
	}

	public static List<GameObject> PickObjects2D(Vector2 screenPos, Camera camera)
	{
		return EgoTool.PickObjects2D(screenPos, camera, -1);
	}

	public static List<GameObject> PickObjects2D(Vector2 screenPos, Camera camera, int laymask)
	{
		Ray ray = camera.ScreenPointToRay(screenPos);
		RaycastHit2D[] array = Physics2D.RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, laymask);
		List<GameObject> list = new List<GameObject>();
		int i = 0;
		int num = array.Length;
		while (i < num)
		{
			RaycastHit2D raycastHit2D = array[i];
			if (raycastHit2D.collider != null)
			{
				list.Add(raycastHit2D.collider.gameObject);
			}
			i++;
		}
		return list;
	}

	public static List<GameObject> GetPicksByFinger(Vector2 fingerPos, string layerName)
	{
		// An empty or null name gives -1, which matches every layer.
		int layerMask = (string.IsNullOrEmpty(layerName) ? -1 : (1 << LayerMask.NameToLayer(layerName)));
		return EgoTool.GetPicksByFinger(fingerPos, (LayerMask)layerMask);
	}

	public static List<GameObject> GetPicksByFinger(Vector2 fingerPos, LayerMask layer)
	{
		List<GameObject> list = new List<GameObject>();
		// 2D hits are listed ahead of 3D hits. An object hit by both appears twice.
		foreach (GameObject item in EgoTool.PickObjects2D(fingerPos, Camera.main, layer))
		{
			list.Add(item);
		}
		foreach (GameObject item2 in EgoTool.PickObjects(fingerPos, Camera.main, layer))
		{
			list.Add(item2);
		}
		return list;
	}

	public static GameObject GetPickByFinger(Vector2 fingerPos, string layerName)
	{
		int layerMask = (string.IsNullOrEmpty(layerName) ? -1 : (1 << LayerMask.NameToLayer(layerName)));
		return EgoTool.GetPickByFinger(fingerPos, (LayerMask)layerMask);
	}

	public static GameObject GetPickByFinger(Vector2 fingerPos, LayerMask layerMask)
	{
		// A 2D hit takes precedence, and 3D is tried only when nothing 2D is hit.
		GameObject gameObject = EgoTool.PickObject2D(fingerPos, Camera.main, layerMask);
		if (gameObject == null)
		{
			gameObject = EgoTool.PickObject(fingerPos, Camera.main, layerMask);
		}
		return gameObject;
	}

	public static void PlayAudio(AudioClip clip)
	{
		EgoTool.PlayAudio(clip, 1f);
	}

	public static void PlayAudio(AudioClip clip, float volume)
	{
		EgoTool.PlayAudio(clip, volume, 1f);
	}

	public static AudioSource PlayAudio(AudioClip clip, float volume, float pitch)
	{
		// Scaled by the global sound volume before the threshold test. At 0.01 or below nothing
		// plays and null is returned.
		volume *= SerializeManager.SoundVolume;
		if (clip != null && volume > 0.01f)
		{
			// The cached listener is looked up again once it is destroyed or no longer active. If
			// none is active, one is added to the main camera or else to any camera found.
			if (EgoTool.mListener == null || !EgoTool.IsActive(EgoTool.mListener))
			{
				AudioListener[] array = UnityEngine.Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (EgoTool.IsActive(array[i]))
						{
							EgoTool.mListener = array[i];
							break;
						}
					}
				}
				if (EgoTool.mListener == null)
				{
					Camera camera = Camera.main;
					if (camera == null)
					{
						camera = (UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera);
					}
					if (camera != null)
					{
						EgoTool.mListener = camera.gameObject.AddComponent<AudioListener>();
					}
				}
			}
			if (EgoTool.mListener != null && EgoTool.mListener.enabled && EgoTool.IsActive(EgoTool.mListener.gameObject))
			{
				// One source on the listener's object is shared by all calls, so the pitch set
				// here also applies to one-shots still playing on it.
				AudioSource audioSource = EgoTool.mListener.GetComponent<AudioSource>();
				if (audioSource == null)
				{
					audioSource = EgoTool.mListener.gameObject.AddComponent<AudioSource>();
				}
				audioSource.priority = 50;
				audioSource.pitch = pitch;
				audioSource.PlayOneShot(clip, volume);
				return audioSource;
			}
		}
		return null;
	}

	public static bool IsChild(Transform parent, Transform child)
	{
		if (!(parent == null) && !(child == null))
		{
			// Returns true also when child is parent itself.
			while (child != null)
			{
				if (child == parent)
				{
					return true;
				}
				child = child.parent;
			}
		}
		return false;
	}

	private static void Activate(Transform t)
	{
		EgoTool.Activate(t, false);
	}

	private static void Activate(Transform t, bool compatibilityMode)
	{
		EgoTool.SetActiveSelf(t.gameObject, true);
		if (compatibilityMode)
		{
			int i = 0;
			int childCount = t.childCount;
			while (i < childCount)
			{
				// In compatibility mode, children are activated recursively only when none of them
				// is active itself. SetActive uses this mode by default, while SetActiveChildren
				// does not.
				if (t.GetChild(i).gameObject.activeSelf)
				{
					return;
				}
				i++;
			}
			int j = 0;
			int childCount2 = t.childCount;
			while (j < childCount2)
			{
				EgoTool.Activate(t.GetChild(j), true);
				j++;
			}
		}
	}

	private static void Deactivate(Transform t)
	{
		EgoTool.SetActiveSelf(t.gameObject, false);
	}

	public static void SetActive(GameObject go, bool state)
	{
		EgoTool.SetActive(go, state, true);
	}

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go)
		{
			if (state)
			{
				EgoTool.Activate(go.transform, compatibilityMode);
				return;
			}
			EgoTool.Deactivate(go.transform);
		}
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform transform = go.transform;
		if (state)
		{
			int i = 0;
			int childCount = transform.childCount;
			while (i < childCount)
			{
				EgoTool.Activate(transform.GetChild(i));
				i++;
			}
			return;
		}
		int j = 0;
		int childCount2 = transform.childCount;
		while (j < childCount2)
		{
			EgoTool.Deactivate(transform.GetChild(j));
			j++;
		}
	}

	[DebuggerHidden]
	[DebuggerStepThrough]
	public static bool IsActive(Behaviour mb)
	{
		return mb && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	[DebuggerHidden]
	[DebuggerStepThrough]
	public static bool IsActive(GameObject go)
	{
		return go && go.activeInHierarchy;
	}

	[DebuggerHidden]
	[DebuggerStepThrough]
	public static void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void TurnTriggers(TriggerObject[] triggers, bool on)
	{
		if (triggers == null)
		{
			return;
		}
		int i = 0;
		int num = triggers.Length;
		while (i < num)
		{
			TriggerObject triggerObject = triggers[i];
			if (!(triggerObject == null))
			{
				if (on)
				{
					triggerObject.TurnOn();
				}
				else
				{
					triggerObject.TurnOff();
				}
			}
			i++;
		}
	}

	public static void UnitySendMessage(string goName, string handleName, object param)
	{
		GameObject gameObject = GameObject.Find(goName);
		if (gameObject != null)
		{
			gameObject.SendMessage(handleName, param, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static T GetValueFromArray<T>(T[] array, int index) where T : UnityEngine.Object
	{
		// Out-of-range indexes give null instead of throwing. A null array still throws.
		if (index > array.Length - 1)
		{
			return default(T);
		}
		if (index < 0)
		{
			return default(T);
		}
		return array[index];
	}

	public static T GetValueFromArray<T>(List<T> array, int index) where T : UnityEngine.Object
	{
		if (index > array.Count - 1)
		{
			return default(T);
		}
		if (index < 0)
		{
			return default(T);
		}
		return array[index];
	}

	public static void LookAtDirection(Transform trans, Vector2 direction)
	{
		EgoTool.LookAtDirection(trans, direction, 0f);
	}

	public static void LookAtDirection(Transform trans, Vector2 direction, float zAngleOffset)
	{
		float x = direction.x;
		float y = direction.y;
		float num = EgoTool.GetZAngleByDirection(direction);
		if (y == 0f)
		{
			// y may be -0, which flips the sign of x/y and so of the angle from
			// GetZAngleByDirection; this branch always gives -90 for x>0 and 90 for x<0, and keeps
			// the current z for a zero vector instead of using 0.
			num = ((x > 0f) ? -90f : 90f);
			if (x == 0f)
			{
				num = trans.rotation.eulerAngles.z;
			}
		}
		Vector3 eulerAngles = new Vector3(trans.eulerAngles.x, trans.eulerAngles.y, num + zAngleOffset);
		trans.eulerAngles = eulerAngles;
	}

	public static float GetZAngleByDirection(Vector2 direction)
	{
		float x = direction.x;
		float y = direction.y;
		// Angle from +y, with positive x turning negative: (0,1) gives 0, (1,0) gives -90, (0,-1)
		// gives -180. With x and y both 0 the quotient is NaN, which becomes 0 below.
		float num = Mathf.Atan(x / y) * -57.295776f;
		if (y < 0f)
		{
			num -= 180f;
		}
		if (float.IsNaN(num))
		{
			num = 0f;
		}
		return num;
	}

	public static float GetNearestRotation(float rot, float checkRot)
	{
		// Chooses whichever of checkRot's two forms within one turn is closer to rot. For rot 350
		// and checkRot -20 the forms are 340 and -20, and 340 is returned. A checkRot of 0 gives
		// 360 or 0.
		checkRot %= 360f;
		float num;
		float num2;
		if (checkRot > 0f)
		{
			num = checkRot;
			num2 = checkRot - 360f;
		}
		else
		{
			num = checkRot + 360f;
			num2 = checkRot;
		}
		float num3 = Mathf.Abs(num - rot);
		float num4 = Mathf.Abs(num2 - rot);
		if (num3 < num4)
		{
			return num;
		}
		return num2;
	}

	public static float GetRotationZ(Vector2 normal)
	{
		// Atan2(x, y) is measured from +y, so results lie in 180..540 and are not wrapped. (0,1)
		// gives 360 and (1,0) gives 270.
		return 360f - 57.29578f * Mathf.Atan2(normal.x, normal.y);
	}

	public static void DestroyObjects(UnityEngine.Object[] objects)
	{
		foreach (UnityEngine.Object obj in objects)
		{
			EgoTool.DestroyObject(obj);
		}
	}

	public static void DestroyObject(UnityEngine.Object go)
	{
		// Destroy is used only in play mode; edit mode needs DestroyImmediate.
		if (Application.isPlaying)
		{
			UnityEngine.Object.Destroy(go);
			return;
		}
		UnityEngine.Object.DestroyImmediate(go);
	}

	public static bool IsInLayerMask(GameObject obj, string layerName)
	{
		return EgoTool.IsInLayerMask((LayerMask)obj.layer, layerName);
	}

	public static bool IsInLayerMask(LayerMask objLayer, string layerName)
	{
		// NameToLayer returns -1 for an unknown name, and C# masks the shift count, so 1 << -1 is
		// 1 << 31.
		return EgoTool.IsInLayerMask(objLayer, (LayerMask)(1 << LayerMask.NameToLayer(layerName)));
	}

	public static bool IsInLayerMask(GameObject obj, LayerMask layerMask)
	{
		return EgoTool.IsInLayerMask((LayerMask)obj.layer, layerMask);
	}

	public static bool IsInLayerMask(LayerMask objLayer, LayerMask layerMask)
	{
		// objLayer.value is read as a layer index from 0 to 31, not as a mask. The GameObject
		// overloads pass obj.layer this way. Layer 3 in mask 8 gives true.
		int num = 1 << objLayer.value;
		return (layerMask.value & num) > 0;
	}

	public static int AddToLayerMask(LayerMask sourceLayer, int value)
	{
		if (!EgoTool.IsInLayerMask((LayerMask)value, sourceLayer))
		{
			// The power of two is added only when the bit is absent, so the sum equals a bitwise
			// OR. Mask 5 with layer 1 gives 7.
			return sourceLayer.value + (int)Mathf.Pow(2f, (float)value);
		}
		return sourceLayer.value;
	}

	public static int RemoveFromLayerMask(LayerMask sourceLayer, int value)
	{
		if (EgoTool.IsInLayerMask((LayerMask)value, sourceLayer))
		{
			// The bit is subtracted only when present, so this equals clearing it. Mask 7 with
			// layer 1 gives 5.
			return sourceLayer.value - (int)Mathf.Pow(2f, (float)value);
		}
		return sourceLayer.value;
	}

	public static void ProcessCommand(string command, string argument)
	{
		EgoTool.ProcessCommand(command, argument, "");
	}

	public static void ProcessCommand(string command, string argument, string workingDirectory)
	{
		ProcessStartInfo processStartInfo = new ProcessStartInfo(command);
		if (!string.IsNullOrEmpty(workingDirectory))
		{
			processStartInfo.WorkingDirectory = workingDirectory;
		}
		processStartInfo.Arguments = argument;
		processStartInfo.CreateNoWindow = false;
		processStartInfo.ErrorDialog = true;
		processStartInfo.UseShellExecute = true;
		if (processStartInfo.UseShellExecute)
		{
			processStartInfo.RedirectStandardOutput = false;
			processStartInfo.RedirectStandardError = false;
			processStartInfo.RedirectStandardInput = false;
		}
		else
		{
			processStartInfo.RedirectStandardOutput = true;
			processStartInfo.RedirectStandardError = true;
			processStartInfo.RedirectStandardInput = true;
			processStartInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;
			processStartInfo.StandardErrorEncoding = System.Text.Encoding.UTF8;
		}
		System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo);
		if (!processStartInfo.UseShellExecute)
		{
			Debug.Log(process.StandardOutput);
			Debug.Log(process.StandardError);
		}
		// Blocks the caller until the process exits.
		process.WaitForExit();
		process.Close();
	}

	public static void CopyToClipboard(string content)
	{
		TextEditor textEditor = new TextEditor();
		textEditor.text = content;
		textEditor.SelectAll();
		// TextEditor.Copy writes the selection to the system clipboard.
		textEditor.Copy();
	}

	public static void RevealInFinder(string folder)
	{
	}

	public static int RandomRange(int min, int max)
	{
		return EgoTool.RandomRange(min, max, 0);
	}

	public static int RandomRange(int min, int max, int seed)
	{
		if (seed == 0)
		{
			return EgoTool.random.Next(min, max);
		}
		// Each seeded call makes a new System.Random, so a fixed nonzero seed always returns the
		// same value for the same range. max is exclusive, and min greater than max throws
		// ArgumentOutOfRangeException.
		return new System.Random(seed).Next(min, max);
	}

	public static float RandomRange(float min, float max)
	{
		return EgoTool.RandomRange(min, max, 0);
	}

	public static float RandomRange(float min, float max, int seed)
	{
		if (seed == 0)
		{
			return min + (float)EgoTool.random.NextDouble() * (max - min);
		}
		return min + (float)new System.Random(seed).NextDouble() * (max - min);
	}

	// Unseeded calls draw from this one generator, seeded once from the clock.
	private static readonly System.Random random = new System.Random(EgoTool.DefaultSeed);

	public static int DefaultSeed
	{
		get
		{
			long ticks = DateTime.Now.Ticks;
			// Folds the 64-bit tick count into an int by OR-ing its low and high 32 bits.
			return (int)(ticks & 4294967295L) | (int)(ticks >> 32);
		}
	}

	public static string GetCurrentStack()
	{
		StackTrace stackTrace = new StackTrace();
		return stackTrace.ToString();
	}

	public static EgoDirection GetReverseDir(EgoDirection dir)
	{
		// Any value other than the four directions maps to none.
		EgoDirection result = EgoDirection.none;
		switch (dir)
		{
		case EgoDirection.left:
			result = EgoDirection.right;
			break;
		case EgoDirection.right:
			result = EgoDirection.left;
			break;
		case EgoDirection.up:
			result = EgoDirection.down;
			break;
		case EgoDirection.down:
			result = EgoDirection.up;
			break;
		}
		return result;
	}

	public static Texture2D CaptureScreenshot(Rect rect)
	{
		// Size is truncated to whole pixels. ReadPixels reads the currently active render target,
		// and Apply uploads the result.
		Texture2D texture2D = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		texture2D.ReadPixels(rect, 0, 0, true);
		texture2D.Apply();
		return texture2D;
	}

	public static Vector3[] ExchangeSmoothCurve(Vector3[] arrayToCurve, float smoothness)
	{
		int num;
		if (smoothness < 1f)
		{
			smoothness = 1f;
		}
		num = arrayToCurve.Length;
		// Samples a Bezier curve with every input point as a control point. Output count is points
		// × round(smoothness). For 3 points and smoothness 2, num2 is 5, giving 6 samples at t =
		// 0, 0.2, … 1. An empty array makes the capacity -1, which List rejects.
		int num2 = num * Mathf.RoundToInt(smoothness) - 1;
		List<Vector3> list = new List<Vector3>(num2);
		for (int i = 0; i < num2 + 1; i++)
		{
			float t = Mathf.InverseLerp(0f, (float)num2, (float)i);
			// A fresh copy is needed per sample because the de Casteljau steps below overwrite it
			// in place. After them, index 0 holds the point at t.
			List<Vector3> list2 = new List<Vector3>(arrayToCurve);
			for (int j = num - 1; j > 0; j--)
			{
				for (int k = 0; k < j; k++)
				{
					list2[k] = (1f - t) * list2[k] + t * list2[k + 1];
				}
			}
			list.Add(list2[0]);
		}
		return list.ToArray();
	}

	public static Vector2 GetCameraSizeInPixel(Camera camera)
	{
		return EgoTool.GetCameraSizeInPixel(camera.orthographicSize);
	}

	public static Vector2 GetCameraSizeInPixel(float orthographicSize)
	{
		Vector2 zero = Vector2.zero;
		float num = orthographicSize;
		float num2 = (float)Screen.height;
		float num3 = (float)Screen.width / num2;
		float num4 = num * (2f * num3);
		// Orthographic size is half the visible height in world units, scaled here by 100. For
		// size 5 on 1920×1080 the result is about (1777.8, 1000).
		zero.y = num * 2f * 100f;
		zero.x = num4 * 100f;
		return zero;
	}

	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null)
		{
			return "";
		}
		string text = obj.name;
		while (obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			// Path runs from the root to obj, separated by backslashes.
			text = obj.name + "\\" + text;
		}
		return text;
	}

	public static string FixZero(int num, int zeroNum)
	{
		string text = num.ToString();
		int num2 = zeroNum - text.Length;
		for (int i = 0; i < num2; i++)
		{
			text = "0" + text;
		}
		return text;
	}

	public static bool IsEnumValueInMask(int maskValue, int checkEnum)
	{
		// The enum value is used as a bit index, so 2 checks bit value 4.
		int checkValue = 1 << checkEnum;
		return EgoTool.IsValueInMask(maskValue, checkValue);
	}

	public static bool IsValueInMask(int maskValue, int checkValue)
	{
		// True only when every bit of checkValue is set in the mask.
		return (maskValue & checkValue) == checkValue;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return default(T);
		}
		return go.GetComponentInParent<T>();
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		if (trans == null)
		{
			return default(T);
		}
		return trans.GetComponentInParent<T>();
	}

	public static string GetFuncName(object obj, string method)
	{
		if (obj == null)
		{
			return "<null>";
		}
		string fullName = obj.GetType().ToString();
		int num = fullName.LastIndexOf('/');
		if (num > 0)
		{
			fullName = fullName.Substring(num + 1);
		}
		if (!string.IsNullOrEmpty(method))
		{
			return fullName + "/" + method;
		}
		return fullName;
	}

	private static AudioListener mListener;
}
