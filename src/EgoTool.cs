/*
 * Static helpers for a Unity game: camera and screen conversions, raycast picking of 2D and 3D
 * colliders, angle and bit arithmetic, activation and destruction of objects, layer masks, random
 * numbers, audio and a few system tasks. Almost every method stands alone. Overloads chain from
 * short forms that fill in Camera.main, layer mask -1 (all layers) or seed 0 down to one full
 * form. The only shared state is the cached AudioListener used by PlayAudio and the unseeded
 * random generator.
 */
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
		// layer is a layer index from 0 to 31 and becomes a single-bit mask. For example, layer 8
		// gives 256.
		int layerMask = 1 << layer;
		Camera camera = Camera.main;
		// The main camera is tried first and wins whenever it renders the layer. Only after that
		// are the other cameras searched.
		if (camera && ((camera.cullingMask & layerMask) != 0))
		{
			return camera;
		}
		Camera[] cameras = new Camera[Camera.allCamerasCount];
		// GetAllCameras fills the buffer and returns how many entries are valid, so the loop runs
		// to that count and not to the array length.
		int cameraCount = Camera.GetAllCameras(cameras);
		for (int i = 0; i < cameraCount; i++)
		{
			camera = cameras[i];
			// Disabled cameras are skipped here. The first enabled camera whose culling mask has
			// the bit is returned, and null is returned if there is none.
			if (camera && camera.enabled && (camera.cullingMask & layerMask) != 0)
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
		Collider2D component = go.GetComponent<Collider2D>();
		// go itself must carry a Collider2D, because its isTrigger is set without a check.
		component.isTrigger = trigger;
		if (includeChildren)
		{
			// GetComponentsInChildren also returns go's own collider, so the root is set a second
			// time to the same value.
			Collider2D[] componentsInChildren = go.GetComponentsInChildren<Collider2D>();
			if (componentsInChildren != null)
			{
				int i = 0;
				int count = componentsInChildren.Length;
				while (i < count)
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
		// Padding only lengthens the string. FillZero(7, 3) gives "007" and FillZero(1234, 2)
		// gives "1234" unchanged.
		int padCount = zeroNum - text.Length;
		for (int i = 0; i < padCount; i++)
		{
			text = "0" + text;
		}
		return text;
	}

	public static bool BitCheck(int state, int pos)
	{
		// pos counts from 1, so pos 1 is the lowest bit. BitCheck(5, 3) shifts 5 right by 2 to get
		// 1, so it returns true.
		return (state >> pos - 1 & 1) == 1;
	}

	public static int BitAdd(int state, int pos)
	{
		// Sets the bit at 1-based pos. BitAdd(1, 3) gives 1 | 4 = 5, and setting a bit that is
		// already set changes nothing.
		return state | 1 << pos - 1;
	}

	public static int BitDel(int state, int pos)
	{
		// Clears the bit at 1-based pos. BitDel(5, 3) gives 5 & ~4 = 1.
		return state & ~(1 << pos - 1);
	}

	public static float Rotation2Radian(float rotation)
	{
		return rotation * Mathf.PI / 180f;
	}

	public static float Radian2Rotation(float radian)
	{
		return radian * 180f / Mathf.PI;
	}

	public static Vector2 Rotation2Point(Vector2 point, float rotation)
	{
		float radian = EgoTool.Rotation2Radian(rotation);
		float rotatedY;
		float x = point.x;
		float y = point.y;
		// Standard counterclockwise rotation by the angle in degrees. (1, 0) rotated by 90 gives
		// about (0, 1).
		float rotatedX = Mathf.Cos(radian) * x - Mathf.Sin(radian) * y;
		rotatedY = Mathf.Cos(radian) * y + Mathf.Sin(radian) * x;
		return new Vector2(rotatedX, rotatedY);
	}

	public static float PointToAnger(Vector2 fromPoint, Vector2 toPoint)
	{
		Vector2 normalized = (toPoint - fromPoint).normalized;
		// Vector2.Angle is unsigned, from 0 to 180, measured against Vector2.left.
		float angle = Vector2.Angle(normalized, Vector2.left);
		// The z of the cross product tells which side of left the direction lies on. When it is
		// positive, the angle is mirrored so the result covers 0 to 360.
		if (Vector3.Cross(normalized, Vector2.left).z > 0f)
		{
			angle = 360f - angle;
		}
		return angle;
	}

	public static float RotationBetween360(float rot)
	{
		// The C# remainder keeps the sign of rot, so negative inputs are moved up by 360. For
		// example, -90 becomes 270 and 720 becomes 0.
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
		// Finds where the ray meets the plane z = 0. With the origin at z -10 and direction z 1, d
		// is 10, so the point lies on that plane.
		float d = -ray.origin.z / ray.direction.z;
		return ray.GetPoint(d);
	}

	public static GameObject Instance(GameObject obj, Transform parent)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(obj);
		// A RectTransform is parented with SetParent and worldPositionStays true. Any other
		// transform gets its parent assigned directly.
		if (gameObject.transform is RectTransform)
		{
			(gameObject.transform as RectTransform).SetParent(parent, true);
		}
		else
		{
			gameObject.transform.parent = parent;
		}
		// Local position, rotation and scale are copied only after parenting, because reparenting
		// changes the locals. The clone ends up at the same local offset under parent as obj has
		// under its own parent.
		gameObject.transform.localPosition = obj.transform.localPosition;
		gameObject.transform.localRotation = obj.transform.localRotation;
		gameObject.transform.localScale = obj.transform.localScale;
		return gameObject;
	}

	public static void ResetRectTransformOffset(Transform child)
	{
		// Zero offsets make the RectTransform fill its anchor area exactly. Transforms that are
		// not RectTransforms are left as they are.
		if (child is RectTransform)
		{
			(child as RectTransform).offsetMax = Vector2.zero;
			(child as RectTransform).offsetMin = Vector2.zero;
		}
	}

	public static void CleanChildren(Transform transform)
	{
		while (transform != null && transform.childCount > 0)
		{
			// Child 0 is detached before it is destroyed, because Destroy is deferred in play
			// mode. A child still attached would keep childCount unchanged and the loop would not
			// end.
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
		// Layer mask -1 from the shorter overloads means every layer. The hit returned is the
		// first one along the ray.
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
		// Every collider the ray crosses is returned, in the order RaycastAll gives them.
		RaycastHit[] array = Physics.RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, laymask);
		List<GameObject> list = new List<GameObject>();
		int i = 0;
		int count = array.Length;
		while (i < count)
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
		// Passing ray.origin and ray.direction as Vector2 drops their z, so the 2D cast runs in
		// the XY plane from the screen point's x and y.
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
		int count = array.Length;
		while (i < count)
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
		// An empty or null layerName means all layers (-1). Any other name becomes the single bit
		// of that layer.
		int layerMask = (string.IsNullOrEmpty(layerName) ? -1 : (1 << LayerMask.NameToLayer(layerName)));
		return EgoTool.GetPicksByFinger(fingerPos, (LayerMask)layerMask);
	}

	public static List<GameObject> GetPicksByFinger(Vector2 fingerPos, LayerMask layer)
	{
		List<GameObject> list = new List<GameObject>();
		// 2D hits are listed first and 3D hits after them, both cast from Camera.main.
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
		// 2D colliders take priority. The 3D raycast runs only when the 2D cast hits nothing.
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
		// The caller's volume is scaled by SerializeManager.SoundVolume. Results of 0.01 or less,
		// or a null clip, play nothing and return null.
		volume *= SerializeManager.SoundVolume;
		if (clip != null && volume > 0.01f)
		{
			// The cached listener is searched for again only when it is missing or inactive.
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
				// When no active listener exists, one is added to the main camera, or to any
				// camera if there is no main camera.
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
			// The check is repeated here because a listener found or added above may still sit on
			// a disabled or inactive object.
			if (EgoTool.mListener != null && EgoTool.mListener.enabled && EgoTool.IsActive(EgoTool.mListener.gameObject))
			{
				// One AudioSource on the listener's object is reused for all clips and created on
				// first use. Its pitch is set on that shared source for each call.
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
			// The walk starts at child itself, so IsChild(t, t) is true. It ends when it reaches
			// the root.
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
		// The node itself is always activated. In compatibility mode, activation continues
		// downward only while no direct child is already active.
		EgoTool.SetActiveSelf(t.gameObject, true);
		if (compatibilityMode)
		{
			int i = 0;
			int childCount = t.childCount;
			while (i < childCount)
			{
				// If any direct child is already active, the children are left as they are. For
				// example, a parent whose children are all inactive gets them activated
				// recursively, but a parent with one active child gets none.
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
		// Only the object itself is deactivated. Its children keep their own activeSelf state.
		EgoTool.SetActiveSelf(t.gameObject, false);
	}

	public static void SetActive(GameObject go, bool state)
	{
		// The short overload uses compatibility mode, so children that are all inactive are
		// switched on as well.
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
				// Each child is activated without compatibility mode, so grandchildren are left as
				// they are.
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
		// All three must hold: the behaviour exists as a Unity object, it is enabled, and its
		// GameObject is active in the hierarchy.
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
		// go must not be null, since it is not checked here.
		go.SetActive(state);
	}

	public static void TurnTriggers(TriggerObject[] triggers, bool on)
	{
		// A null array is ignored, and null entries inside it are skipped.
		if (triggers == null)
		{
			return;
		}
		int i = 0;
		int count = triggers.Length;
		while (i < count)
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
		// GameObject.Find only finds active objects. With DontRequireReceiver, an object that has
		// no handleName method raises no error.
		GameObject gameObject = GameObject.Find(goName);
		if (gameObject != null)
		{
			gameObject.SendMessage(handleName, param, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static T GetValueFromArray<T>(T[] array, int index) where T : UnityEngine.Object
	{
		// Out-of-range indexes return default(T), which is null for Unity objects. An index of 3
		// on an array of length 3 returns null. A null array throws.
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

	public static T GetValueFromArray<T>(List<T> list, int index) where T : UnityEngine.Object
	{
		if (index > list.Count - 1)
		{
			return default(T);
		}
		if (index < 0)
		{
			return default(T);
		}
		return list[index];
	}

	public static void LookAtDirection(Transform trans, Vector2 direction)
	{
		EgoTool.LookAtDirection(trans, direction, 0f);
	}

	public static void LookAtDirection(Transform trans, Vector2 direction, float zAngleOffset)
	{
		float x = direction.x;
		float y = direction.y;
		float zAngle = EgoTool.GetZAngleByDirection(direction);
		// When y is 0, x / y is infinite, so the angle is set directly: -90 for x > 0 and 90 for x
		// < 0. A zero vector keeps the current z rotation.
		if (y == 0f)
		{
			zAngle = ((x > 0f) ? -90f : 90f);
			if (x == 0f)
			{
				zAngle = trans.rotation.eulerAngles.z;
			}
		}
		// Only z changes. The existing x and y Euler angles are kept, and zAngleOffset is added
		// last.
		Vector3 eulerAngles = new Vector3(trans.eulerAngles.x, trans.eulerAngles.y, zAngle + zAngleOffset);
		trans.eulerAngles = eulerAngles;
	}

	public static float GetZAngleByDirection(Vector2 direction)
	{
		float x = direction.x;
		float y = direction.y;
		// The radians are converted to degrees and the sign is negated, so (1, 1) gives -45 and
		// (0, 1) gives 0.
		float angle = Mathf.Atan(x / y) * -57.295776f;
		// The lower half-plane is shifted by 180. For example, (1, -1) gives 45 - 180 = -135.
		if (y < 0f)
		{
			angle -= 180f;
		}
		// 0 / 0 gives NaN, so a zero vector is reported as 0.
		if (float.IsNaN(angle))
		{
			angle = 0f;
		}
		return angle;
	}

	public static float GetNearestRotation(float rot, float checkRot)
	{
		// checkRot is expressed both as a positive and as a negative angle, and the one
		// numerically closer to rot is returned. With rot 350 and checkRot 10 the distances are
		// 340 and 700, so the result is 10. With rot -20 and checkRot 350 the result is -10.
		checkRot %= 360f;
		float positiveForm;
		float negativeForm;
		if (checkRot > 0f)
		{
			positiveForm = checkRot;
			negativeForm = checkRot - 360f;
		}
		else
		{
			positiveForm = checkRot + 360f;
			negativeForm = checkRot;
		}
		float positiveDistance = Mathf.Abs(positiveForm - rot);
		float negativeDistance = Mathf.Abs(negativeForm - rot);
		if (positiveDistance < negativeDistance)
		{
			return positiveForm;
		}
		return negativeForm;
	}

	public static float GetRotationZ(Vector2 normal)
	{
		// Atan2(x, y) in degrees is subtracted from 360, so (0, 1) gives 360 and (1, 0) gives 270.
		// Results fall in 180 up to 540.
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
		// Destroy takes effect at the end of the frame and is used only in play mode. Outside play
		// mode, DestroyImmediate removes the object at once.
		if (Application.isPlaying)
		{
			UnityEngine.Object.Destroy(go);
			return;
		}
		UnityEngine.Object.DestroyImmediate(go);
	}

	public static bool IsInLayerMask(GameObject obj, string layerName)
	{
		// obj.layer is a layer index and is carried in a LayerMask only to pick an overload.
		return EgoTool.IsInLayerMask((LayerMask)obj.layer, layerName);
	}

	public static bool IsInLayerMask(LayerMask objLayer, string layerName)
	{
		return EgoTool.IsInLayerMask(objLayer, (LayerMask)(1 << LayerMask.NameToLayer(layerName)));
	}

	public static bool IsInLayerMask(GameObject obj, LayerMask layerMask)
	{
		return EgoTool.IsInLayerMask((LayerMask)obj.layer, layerMask);
	}

	public static bool IsInLayerMask(LayerMask objLayer, LayerMask layerMask)
	{
		// objLayer.value is treated as a layer index, not a mask. Layer 8 becomes bit 256, which
		// is then tested against layerMask.
		int layerBit = 1 << objLayer.value;
		return (layerMask.value & layerBit) > 0;
	}

	public static int AddToLayerMask(LayerMask sourceLayer, int value)
	{
		// value is a layer index. Its bit is added only when it is missing, so mask 1 with value 3
		// gives 9, and repeated calls do not add it twice.
		if (!EgoTool.IsInLayerMask((LayerMask)value, sourceLayer))
		{
			return sourceLayer.value + (int)Mathf.Pow(2f, value);
		}
		return sourceLayer.value;
	}

	public static int RemoveFromLayerMask(LayerMask sourceLayer, int value)
	{
		// The bit is subtracted only when it is present, so removing a layer that is not in the
		// mask returns the mask unchanged.
		if (EgoTool.IsInLayerMask((LayerMask)value, sourceLayer))
		{
			return sourceLayer.value - (int)Mathf.Pow(2f, value);
		}
		return sourceLayer.value;
	}

	public static void ProcessCommand(string command, string argument)
	{
		EgoTool.ProcessCommand(command, argument, "");
	}

	public static void ProcessCommand(string command, string argument, string workingDirectory)
	{
		// The command is started through the shell with an error dialog if it fails. The calling
		// thread blocks in WaitForExit until the process ends.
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
		process.WaitForExit();
		process.Close();
	}

	public static void CopyToClipboard(string content)
	{
		// A throwaway TextEditor holds the text, selects all of it and copies it to the system
		// clipboard.
		TextEditor textEditor = new TextEditor();
		textEditor.text = content;
		textEditor.SelectAll();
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
		// Seed 0 selects the shared generator, so 0 cannot be used as a fixed seed.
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
			// NextDouble is in [0, 1), so the result lies from min up to, but not including, max.
			// min 2 and max 4 with a draw of 0.5 gives 3.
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
			// The 64-bit tick count is folded into an int by OR-ing its low and high 32-bit
			// halves, so the value changes between calls.
			long ticks = DateTime.Now.Ticks;
			return (int)(ticks & 4294967295L) | (int)(ticks >> 32);
		}
	}

	public static string GetCurrentStack()
	{
		// The trace includes this method's own frame at the top.
		StackTrace stackTrace = new StackTrace();
		return stackTrace.ToString();
	}

	public static EgoDirection GetReverseDir(EgoDirection dir)
	{
		// none and any value not listed in the switch map to none.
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
		// The texture is RGB24 with no alpha and no mipmaps, and the rect size is truncated to
		// whole pixels.
		Texture2D texture2D = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		// ReadPixels copies from the render target active at the moment of the call. Apply then
		// uploads the pixels to the texture.
		texture2D.ReadPixels(rect, 0, 0, true);
		texture2D.Apply();
		return texture2D;
	}

	public static Vector3[] ExchangeSmoothCurve(Vector3[] arrayToCurve, float smoothness)
	{
		int pointCount;
		if (smoothness < 1f)
		{
			// Smoothness below 1 is raised to 1, so there is at least one sample per input point.
			smoothness = 1f;
		}
		pointCount = arrayToCurve.Length;
		// Samples a Bezier curve with every input point as a control point. Output count is points
		// × round(smoothness). For 3 points and smoothness 2, lastSampleIndex is 5, giving 6 samples at t =
		// 0, 0.2, … 1. An empty array makes the capacity -1, which List rejects.
		int lastSampleIndex = pointCount * Mathf.RoundToInt(smoothness) - 1;
		List<Vector3> list = new List<Vector3>(lastSampleIndex);
		for (int i = 0; i < lastSampleIndex + 1; i++)
		{
			float t = Mathf.InverseLerp(0f, lastSampleIndex, i);
			// Each sample works on a fresh copy because the reductions overwrite points. After
			// pointCount - 1 rounds of lerping neighbours, points[0] is the curve point at t.
			List<Vector3> points = new List<Vector3>(arrayToCurve);
			for (int j = pointCount - 1; j > 0; j--)
			{
				for (int k = 0; k < j; k++)
				{
					points[k] = (1f - t) * points[k] + t * points[k + 1];
				}
			}
			list.Add(points[0]);
		}
		return list.ToArray();
	}

	public static Vector2 GetCameraSizeInPixel(Camera camera)
	{
		return EgoTool.GetCameraSizeInPixel(camera.orthographicSize);
	}

	public static Vector2 GetCameraSizeInPixel(float orthographicSize)
	{
		Vector2 size = Vector2.zero;
		float screenHeight = Screen.height;
		// screenHeight is a float, so the aspect uses float division. A 1920 by 1080 screen gives
		// about 1.778.
		float aspect = Screen.width / screenHeight;
		float worldWidth = orthographicSize * (2f * aspect);
		// Orthographic size is half the view height in world units, so size 5 gives a height of
		// 1000. On that screen the width is about 1777.8.
		size.y = orthographicSize * 2f * 100f;
		size.x = worldWidth * 100f;
		return size;
	}

	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null)
		{
			return "";
		}
		string text = obj.name;
		// Ancestor names are prepended with backslashes up to the root, for example
		// "Canvas\Panel\Button".
		while (obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			text = obj.name + "\\" + text;
		}
		return text;
	}

	public static string FixZero(int num, int zeroNum)
	{
		string text = num.ToString();
		// Same padding as FillZero: FixZero(42, 4) gives "0042".
		int padCount = zeroNum - text.Length;
		for (int i = 0; i < padCount; i++)
		{
			text = "0" + text;
		}
		return text;
	}

	public static bool IsEnumValueInMask(int maskValue, int checkEnum)
	{
		// checkEnum is a bit index. Mask 6 with enum 1 tests bit 2 and returns true.
		int checkValue = 1 << checkEnum;
		return EgoTool.IsValueInMask(maskValue, checkValue);
	}

	public static bool IsValueInMask(int maskValue, int checkValue)
	{
		// Every bit of checkValue must be set. IsValueInMask(6, 3) is false because bit 1 is
		// clear, and a checkValue of 0 is always true.
		return (maskValue & checkValue) == checkValue;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return default(T);
		}
		// GetComponentInParent checks go itself before its ancestors.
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
		// Only a '/' past the first character trims the name. The method is then appended after a
		// '/', so an object of type Foo with method Run gives "Foo/Run".
		int slashIndex = fullName.LastIndexOf('/');
		if (slashIndex > 0)
		{
			fullName = fullName.Substring(slashIndex + 1);
		}
		if (!string.IsNullOrEmpty(method))
		{
			return fullName + "/" + method;
		}
		return fullName;
	}

	/// <summary>
	/// The listener that PlayAudio reuses across calls. It is searched for again, or created, when
	/// it is null or inactive.
	/// </summary>
	private static AudioListener mListener;
}
