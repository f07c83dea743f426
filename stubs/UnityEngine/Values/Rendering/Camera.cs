// Stand-in for UnityEngine.Camera (an orthographic camera over a 1920x1080 screen) and UnityEngine.Animator (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The camera's transform position is the centre of the view; orthographicSize is half the view height in
	/// world units (default 5.4: 100 pixels a unit on the 1080-pixel-high screen). Screen points have x/y in
	/// pixels from the bottom-left corner and z = distance in front of the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic = true;
		[SerializeField] float m_OrthographicSize = 5.4f;
		[SerializeField] Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		[SerializeField] float m_Depth;
		[SerializeField] int m_CullingMask = -1;
		[SerializeField] float m_NearClipPlane = 0.3f;
		[SerializeField] float m_FarClipPlane = 1000f;

		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
		public Color backgroundColor { get => m_BackgroundColor; set => m_BackgroundColor = value; }
		public float depth { get => m_Depth; set => m_Depth = value; }
		public int cullingMask { get => m_CullingMask; set => m_CullingMask = value; }
		public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
		public float farClipPlane { get => m_FarClipPlane; set => m_FarClipPlane = value; }
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c != null && c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c != null && c.isActiveAndEnabled) list.Add(c);
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		public static int allCamerasCount => allCameras.Length;

		public static int GetAllCameras(Camera[] cameras)
		{
			Camera[] all = allCameras;
			int n = Math.Min(all.Length, cameras.Length);
			Array.Copy(all, cameras, n);
			return n;
		}

		float UnitsPerPixel => 2f * m_OrthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float u = UnitsPerPixel;
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * u, (position.y - Screen.height / 2f) * u, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float u = UnitsPerPixel;
			return new Vector3(local.x / u + Screen.width / 2f, local.y / u + Screen.height / 2f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) =>
			ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		/// <summary>A ray from the near plane at the screen point along the camera's forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, m_NearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}

	/// <summary>Records what the game asks it to play; no animation runs headless.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		/// <summary>Every call in order, e.g. "Play:painting", "SetTrigger:open", "SetBool:on=True".</summary>
		public readonly List<string> Calls = new List<string>();

		public float speed { get; set; } = 1f;
		public string CurrentState { get; private set; }

		public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
		public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
		public void Play(string stateName, int layer, float normalizedTime) { CurrentState = stateName; Calls.Add("Play:" + stateName); }

		public void SetTrigger(string name) { parameters[name] = true; Calls.Add("SetTrigger:" + name); }
		public void ResetTrigger(string name) { parameters[name] = false; Calls.Add("ResetTrigger:" + name); }
		public void SetBool(string name, bool value) { parameters[name] = value; Calls.Add("SetBool:" + name + "=" + value); }
		public void SetInteger(string name, int value) { parameters[name] = value; Calls.Add("SetInteger:" + name + "=" + value); }
		public void SetFloat(string name, float value) { parameters[name] = value; Calls.Add("SetFloat:" + name + "=" + value); }
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
	}
}
