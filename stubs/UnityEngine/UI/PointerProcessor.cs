// Stand-in for the pointer handling and raycasting of Unity's StandaloneInputModule / GraphicRaycaster / Physics2DRaycaster (headless engine stub).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	internal sealed class PointerProcessor
	{
		// Set by HeadlessInput: the pointer is taken to be over this object instead of what the raycast finds.
		internal static RaycastResult? s_Forced;

		readonly Dictionary<int, PointerEventData> m_Data = new Dictionary<int, PointerEventData>();

		internal void Clear() { m_Data.Clear(); }

		internal bool IsOver(int pointerId)
		{
			PointerEventData p;
			return m_Data.TryGetValue(pointerId, out p) && p.pointerEnter != null;
		}

		PointerEventData Get(int id, EventSystem es, out bool created)
		{
			PointerEventData p;
			created = !m_Data.TryGetValue(id, out p);
			if (created) m_Data[id] = p = new PointerEventData(es) { pointerId = id };
			return p;
		}

		internal void Process(EventSystem es, BaseInput input)
		{
			int touches = input != null ? input.touchCount : Input.touchCount;
			if (touches > 0) { ProcessTouches(es, input, touches); return; }
			Vector2 pos = input != null ? input.mousePosition : (Vector2)Input.mousePosition;
			bool created;
			var left = Get(PointerInputModule.kMouseLeftId, es, out created);
			left.Reset();
			if (created) left.position = pos;
			left.delta = pos - left.position;
			left.position = pos;
			left.button = PointerEventData.InputButton.Left;
			left.pointerCurrentRaycast = Raycast(pos);
			// Unity's module also sends a scroll event from the mouse wheel; this stub sends none.
			for (int b = 0; b < 3; b++)
			{
				var p = left;
				if (b > 0)
				{
					p = Get(PointerInputModule.kMouseLeftId - b, es, out created);
					p.Reset();
					p.position = left.position; p.delta = left.delta; p.pointerCurrentRaycast = left.pointerCurrentRaycast;
					p.button = (PointerEventData.InputButton)b;
				}
				bool down = input != null ? input.GetMouseButtonDown(b) : Input.GetMouseButtonDown(b);
				bool up = input != null ? input.GetMouseButtonUp(b) : Input.GetMouseButtonUp(b);
				ProcessPress(es, p, down, up, false);
				if (b == 0) ProcessMove(p);
				ProcessDrag(es, p);
			}
		}

		void ProcessTouches(EventSystem es, BaseInput input, int count)
		{
			for (int i = 0; i < count; i++)
			{
				var t = input != null ? input.GetTouch(i) : Input.GetTouch(i);
				bool created;
				var p = Get(t.fingerId, es, out created);
				p.Reset();
				bool pressed = t.phase == TouchPhase.Began;
				bool released = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
				if (created) p.position = t.position;
				p.delta = pressed ? Vector2.zero : t.position - p.position;
				p.position = t.position;
				p.button = PointerEventData.InputButton.Left;
				p.pointerCurrentRaycast = Raycast(t.position);
				ProcessPress(es, p, pressed, released, true);
				if (!released) { ProcessMove(p); ProcessDrag(es, p); }
				else m_Data.Remove(t.fingerId);
			}
		}

		void ProcessPress(EventSystem es, PointerEventData p, bool pressed, bool released, bool touch)
		{
			var go = p.pointerCurrentRaycast.gameObject;
			if (pressed)
			{
				p.eligibleForClick = true; p.delta = Vector2.zero; p.dragging = false; p.useDragThreshold = true;
				p.pressPosition = p.position;
				p.pointerPressRaycast = p.pointerCurrentRaycast;
				if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject)
					es.SetSelectedGameObject(null, p);
				if (touch && p.pointerEnter != go) EnterExit(p, go);
				var newPressed = ExecuteEvents.ExecuteHierarchy(go, p, ExecuteEvents.pointerDownHandler);
				if (newPressed == null) newPressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
				float time = Time.realtimeSinceStartup;
				p.clickCount = newPressed == p.lastPress && time - p.clickTime < 0.3f ? p.clickCount + 1 : 1;
				p.clickTime = time;
				p.pointerPress = newPressed;
				p.rawPointerPress = go;
				p.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
				if (p.pointerDrag != null) ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.initializePotentialDrag);
			}
			if (released)
			{
				ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
				var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
				if (p.pointerPress != null && p.pointerPress == clickHandler && p.eligibleForClick)
					ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerClickHandler);
				p.eligibleForClick = false;
				p.pointerPress = null;
				p.rawPointerPress = null;
				// Unity sends a drop event up the hierarchy from the object under the pointer
				// before endDrag; no drop is sent here.
				if (p.pointerDrag != null && p.dragging) ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.endDragHandler);
				p.dragging = false;
				p.pointerDrag = null;
				if (touch) EnterExit(p, null);
				else if (go != p.pointerEnter) { EnterExit(p, null); EnterExit(p, go); }
			}
		}

		void ProcessMove(PointerEventData p) { EnterExit(p, p.pointerCurrentRaycast.gameObject); }

		void ProcessDrag(EventSystem es, PointerEventData p)
		{
			// Unlike Unity, a locked cursor does not block drags here.
			if (!p.IsPointerMoving() || p.pointerDrag == null) return;
			float threshold = es != null ? es.pixelDragThreshold : 10;
			if (!p.dragging && (!p.useDragThreshold || (p.pressPosition - p.position).sqrMagnitude >= threshold * threshold))
			{
				ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.beginDragHandler);
				p.dragging = true;
			}
			if (!p.dragging) return;
			if (p.pointerPress != p.pointerDrag)
			{
				ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
				p.eligibleForClick = false;
				p.pointerPress = null;
				p.rawPointerPress = null;
			}
			ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.dragHandler);
		}

		// Exit is sent up from the old object to the common ancestor, enter down from the new one.
		static void EnterExit(PointerEventData p, GameObject target)
		{
			if (target == null || p.pointerEnter == null)
			{
				foreach (var h in p.hovered.ToArray()) ExecuteEvents.Execute(h, p, ExecuteEvents.pointerExitHandler);
				p.hovered.Clear();
				if (target == null) { p.pointerEnter = null; return; }
			}
			if (p.pointerEnter == target) return;
			Transform common = null;
			if (p.pointerEnter != null)
				for (var a = p.pointerEnter.transform; a != null && common == null; a = a.parent)
					for (var b = target.transform; b != null; b = b.parent)
						if (a == b) { common = a; break; }
			if (p.pointerEnter != null)
				for (var t = p.pointerEnter.transform; t != null && t != common; t = t.parent)
				{
					ExecuteEvents.Execute(t.gameObject, p, ExecuteEvents.pointerExitHandler);
					p.hovered.Remove(t.gameObject);
				}
			p.pointerEnter = target;
			for (var t = target.transform; t != null && t != common; t = t.parent)
			{
				ExecuteEvents.Execute(t.gameObject, p, ExecuteEvents.pointerEnterHandler);
				p.hovered.Add(t.gameObject);
			}
		}

		static RaycastResult Raycast(Vector2 pos)
		{
			if (s_Forced.HasValue)
			{
				var f = s_Forced.Value;
				if (f.gameObject != null) { f.screenPosition = pos; return f; }
			}
			var list = new List<RaycastResult>();
			RaycastAll(pos, list);
			return list.Count > 0 ? list[0] : new RaycastResult();
		}

		internal static void RaycastAll(Vector2 pos, List<RaycastResult> results)
		{
			results.Clear();
			var hits = new List<KeyValuePair<Graphic, List<int>>>();
			var corners = new Vector3[4];
			// Unlike Unity, graphics on every enabled canvas are hit, whether or not it carries a
			// GraphicRaycaster.
			foreach (var g in Object.FindObjectsOfType<Graphic>())
			{
				if (g == null || !g.raycastTarget || !g.isActiveAndEnabled) continue;
				Canvas canvas;
				int order;
				if (!CanvasOf(g.transform, out canvas, out order)) continue;
				var rt = g.transform as RectTransform;
				if (rt == null) continue;
				rt.GetWorldCorners(corners);
				for (int i = 0; i < 4; i++) corners[i] = ToScreen(corners[i], canvas);
				// Unity's GraphicRaycaster also applies masks, RectMask2D clipping and
				// ICanvasRaycastFilter checks such as Image alpha hit testing; here only the rect
				// and CanvasGroups decide a hit.
				if (!Inside(pos, corners) || !GroupsBlock(g.transform)) continue;
				var path = new List<int> { order };
				var chain = new List<int>();
				for (var t = g.transform; t != null; t = t.parent) chain.Insert(0, t.GetSiblingIndex());
				path.AddRange(chain);
				hits.Add(new KeyValuePair<Graphic, List<int>>(g, path));
			}
			// Topmost first: higher sorting order, then later in the hierarchy (drawn later).
			hits.Sort((a, b) => -Compare(a.Value, b.Value));
			foreach (var h in hits)
				results.Add(new RaycastResult
				{
					gameObject = h.Key.gameObject, screenPosition = pos, worldPosition = new Vector3(pos.x, pos.y, 0f),
					sortingOrder = h.Value[0], depth = h.Value.Count, index = results.Count
				});
			// Unity finds colliders only through a Physics2DRaycaster on a camera; this stub
			// always uses Camera.main if there is one.
			var cam = Camera.main;
			if (cam == null) return;
			var world = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
			var cols = new List<Collider2D>();
			foreach (var c in Physics2D.OverlapPointAll(new Vector2(world.x, world.y)))
				if (c != null && c.enabled && c.gameObject.activeInHierarchy && (cam.cullingMask & (1 << c.gameObject.layer)) != 0) cols.Add(c);
			cols.Sort((a, b) =>
			{
				int o = SortingOrder(b).CompareTo(SortingOrder(a));
				return o != 0 ? o : a.transform.position.z.CompareTo(b.transform.position.z);
			});
			foreach (var c in cols)
				results.Add(new RaycastResult
				{
					gameObject = c.gameObject, screenPosition = pos, worldPosition = new Vector3(world.x, world.y, 0f),
					distance = c.transform.position.z - cam.transform.position.z, sortingOrder = SortingOrder(c), index = results.Count
				});
		}

		static int SortingOrder(Collider2D c)
		{
			var r = c.GetComponent<Renderer>();
			return r != null ? r.sortingOrder : 0;
		}

		static int Compare(List<int> a, List<int> b)
		{
			for (int i = 0; i < a.Count && i < b.Count; i++)
				if (a[i] != b[i]) return a[i].CompareTo(b[i]);
			return a.Count.CompareTo(b.Count);
		}

		// The canvas that sets the sorting of t (nearest overriding one, else the root one); false if a canvas above is disabled.
		internal static bool CanvasOf(Transform t, out Canvas canvas, out int order)
		{
			canvas = null; order = 0;
			bool overridden = false;
			for (; t != null; t = t.parent)
			{
				var c = t.GetComponent<Canvas>();
				if (c == null) continue;
				if (!c.enabled) return false;
				if (!overridden) { canvas = c; order = c.sortingOrder; overridden = c.overrideSorting; }
			}
			return true;
		}

		internal static Vector3 ToScreen(Vector3 world, Canvas canvas)
		{
			if (canvas == null || canvas.renderMode != RenderMode.WorldSpace) return world;
			var cam = canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
			return cam != null ? cam.WorldToScreenPoint(world) : world;
		}

		static bool GroupsBlock(Transform t)
		{
			for (; t != null; t = t.parent)
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (g == null || !g.enabled) continue;
					if (!g.blocksRaycasts) return false;
					if (g.ignoreParentGroups) return true;
				}
			return true;
		}

		static bool Inside(Vector2 p, Vector3[] q)
		{
			int sign = 0;
			for (int i = 0; i < 4; i++)
			{
				Vector3 a = q[i], b = q[(i + 1) % 4];
				float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
				int s = cross > 0 ? 1 : cross < 0 ? -1 : 0;
				if (s == 0) continue;
				if (sign == 0) sign = s;
				else if (s != sign) return false;
			}
			return sign != 0;
		}
	}
}
