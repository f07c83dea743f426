// Stand-in for UnityEngine.Physics and UnityEngine.Physics2D (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>3D queries: the game has no 3D colliders, so nothing is ever hit.</summary>
	public class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layermask) => new RaycastHit[0];
	}

	/// <summary>
	/// 2D queries against the live, active and enabled Collider2D components (triggers included) whose
	/// object's layer is in the mask. A ray with a zero direction is a point query. Hits are ordered by
	/// distance, then by the sortingOrder of a Renderer on the collider's object (higher first), then by z
	/// (nearer the camera first).
	/// </summary>
	public class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		static List<Collider2D> Candidates(int layerMask)
		{
			List<Collider2D> list = new List<Collider2D>();
			// Colliders are found by a fresh scene scan, and their shapes are rebuilt from the
			// current transforms, on every query. So an object moved this frame is hit at its new
			// place at once. By default Unity queries its physics world, which sees transform
			// changes only after the next simulation step or a SyncTransforms call.
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c == null || !c.isActiveAndEnabled) continue;
				int layer = c.gameObject.layer;
				if (layer < 0 || layer > 31 || ((1 << layer) & layerMask) == 0) continue;
				list.Add(c);
			}
			return list;
		}

		static int SortingOrder(Collider2D c)
		{
			Renderer r = c.GetComponent<Renderer>();
			return r != null ? r.sortingOrder : int.MinValue;
		}

		static void Order(List<RaycastHit2D> hits)
		{
			hits.Sort((a, b) =>
			{
				int d = a.distance.CompareTo(b.distance);
				if (d != 0) return d;
				d = SortingOrder(b.collider).CompareTo(SortingOrder(a.collider));
				if (d != 0) return d;
				return a.collider.transform.position.z.CompareTo(b.collider.transform.position.z);
			});
		}

		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			bool point = direction.sqrMagnitude < 1e-12f;
			Vector2 dir = point ? Vector2.zero : direction.normalized;
			if (float.IsNaN(distance) || distance < 0f) distance = 0f;
			foreach (Collider2D c in Candidates(layerMask))
			{
				if (point)
				{
					if (c.OverlapPoint(origin))
						hits.Add(new RaycastHit2D { collider = c, point = origin, centroid = origin, distance = 0f, fraction = 0f });
				}
				else if (c.Cast(origin, dir, distance, out float d, out Vector2 n))
				{
					Vector2 p = origin + dir * d;
					float frac = float.IsInfinity(distance) || distance == 0f ? 0f : d / distance;
					hits.Add(new RaycastHit2D { collider = c, point = p, centroid = p, normal = n, distance = d, fraction = frac });
				}
			}
			Order(hits);
			return hits;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) => Cast(origin, direction, distance, layerMask).ToArray();

		public static Collider2D OverlapPoint(Vector2 point) => OverlapPoint(point, DefaultRaycastLayers);

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			List<RaycastHit2D> hits = Cast(point, Vector2.zero, 0f, layerMask);
			return hits.Count > 0 ? hits[0].collider : null;
		}

		public static Collider2D[] OverlapPointAll(Vector2 point) => OverlapPointAll(point, DefaultRaycastLayers);

		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
		{
			List<RaycastHit2D> hits = Cast(point, Vector2.zero, 0f, layerMask);
			Collider2D[] r = new Collider2D[hits.Count];
			for (int i = 0; i < r.Length; i++) r[i] = hits[i].collider;
			return r;
		}

		/// <summary>Hits where the 3D ray crosses each collider's z plane, nearest first.</summary>
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Candidates(layerMask))
			{
				float z = c.transform.position.z, t;
				if (Math.Abs(ray.direction.z) < 1e-9f)
				{
					if (Math.Abs(ray.origin.z - z) > 1e-4f) continue;
					t = 0f;
				}
				else t = (z - ray.origin.z) / ray.direction.z;
				if (t < 0f || t > distance) continue;
				Vector3 p = ray.GetPoint(t);
				if (c.OverlapPoint(p))
					hits.Add(new RaycastHit2D { collider = c, point = p, centroid = p, normal = -(Vector2)ray.direction, distance = t, fraction = float.IsInfinity(distance) ? 0f : t / distance });
			}
			Order(hits);
			return hits.ToArray();
		}

		public static RaycastHit2D GetRayIntersection(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] all = GetRayIntersectionAll(ray, distance, layerMask);
			return all.Length > 0 ? all[0] : default(RaycastHit2D);
		}
	}
}
