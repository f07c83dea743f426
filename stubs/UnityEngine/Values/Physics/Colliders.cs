// Stand-in for UnityEngine.Collider, Collider2D, BoxCollider2D, EdgeCollider2D and Rigidbody2D (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>3D collider base; the game has no 3D colliders.</summary>
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
	}

	/// <summary>
	/// 2D collider. Its shape is taken to the world through the transform (position, rotation, lossyScale);
	/// queries use the x/y plane.
	/// </summary>
	public abstract class Collider2D : Behaviour
	{
		[SerializeField] bool m_IsTrigger;
		[SerializeField] Vector2 m_Offset;

		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
		public Vector2 offset { get => m_Offset; set => m_Offset = value; }
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

		internal Vector2 ToWorld(Vector2 local)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 p = t.position + t.rotation * new Vector3(local.x * s.x, local.y * s.y, 0f);
			return new Vector2(p.x, p.y);
		}

		/// <summary>World outline (closed for area shapes).</summary>
		internal abstract Vector2[] WorldPoints();
		internal virtual bool Closed => true;
		internal virtual float Radius => 0f;

		public Bounds bounds
		{
			get
			{
				Vector2[] pts = WorldPoints();
				if (pts.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Bounds b = new Bounds(new Vector3(pts[0].x, pts[0].y, transform.position.z), Vector3.zero);
				foreach (Vector2 p in pts) b.Encapsulate(new Vector3(p.x, p.y, transform.position.z));
				b.extents += new Vector3(Radius, Radius, 0f);
				return b;
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			Vector2[] pts = WorldPoints();
			if (Closed && pts.Length >= 3 && Inside(pts, point)) return true;
			if (Radius <= 0f) return false;
			int n = Closed ? pts.Length : pts.Length - 1;
			for (int i = 0; i < n; i++)
				if (SegmentDistance(point, pts[i], pts[(i + 1) % pts.Length]) <= Radius) return true;
			return false;
		}

		/// <summary>First crossing of the ray with the outline within maxDistance (0 when starting inside).</summary>
		internal bool Cast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
		{
			distance = float.PositiveInfinity;
			normal = Vector2.zero;
			if (OverlapPoint(origin)) { distance = 0f; normal = -dir; return true; }
			Vector2[] pts = WorldPoints();
			int n = Closed ? pts.Length : pts.Length - 1;
			for (int i = 0; i < n; i++)
			{
				Vector2 a = pts[i], b = pts[(i + 1) % pts.Length], e = b - a;
				float den = Cross(dir, e);
				if (Math.Abs(den) < 1e-12f) continue;
				Vector2 ao = a - origin;
				float t = Cross(ao, e) / den, u = Cross(ao, dir) / den;
				if (t >= 0f && t <= maxDistance && u >= 0f && u <= 1f && t < distance)
				{
					distance = t;
					Vector2 nrm = new Vector2(-e.y, e.x).normalized;
					normal = Vector2.Dot(nrm, dir) > 0f ? -nrm : nrm;
				}
			}
			return !float.IsPositiveInfinity(distance);
		}

		static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

		static bool Inside(Vector2[] poly, Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			{
				if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
					p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
					inside = !inside;
			}
			if (inside) return true;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
				if (SegmentDistance(p, poly[j], poly[i]) <= 1e-6f) return true; // on the border counts
			return false;
		}

		static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			float l = ab.sqrMagnitude;
			float t = l > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / l) : 0f;
			return (p - (a + ab * t)).magnitude;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;
		[SerializeField] float m_EdgeRadius;

		public Vector2 size { get => m_Size; set => m_Size = value; }
		public float edgeRadius { get => m_EdgeRadius; set => m_EdgeRadius = Math.Max(0f, value); }
		internal override float Radius => m_EdgeRadius;

		internal override Vector2[] WorldPoints()
		{
			Vector2 h = m_Size / 2f, o = offset;
			return new[]
			{
				ToWorld(o + new Vector2(-h.x, -h.y)), ToWorld(o + new Vector2(h.x, -h.y)),
				ToWorld(o + new Vector2(h.x, h.y)), ToWorld(o + new Vector2(-h.x, h.y))
			};
		}
	}

	/// <summary>An open chain of segments; a point hits it only within edgeRadius.</summary>
	public sealed class EdgeCollider2D : Collider2D
	{
		[SerializeField] Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		[SerializeField] float m_EdgeRadius;

		public Vector2[] points
		{
			get => (Vector2[])(m_Points ?? new Vector2[0]).Clone();
			set => m_Points = value == null || value.Length < 2 ? new[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) } : (Vector2[])value.Clone();
		}

		public int pointCount => m_Points?.Length ?? 0;
		public float edgeRadius { get => m_EdgeRadius; set => m_EdgeRadius = Math.Max(0f, value); }
		internal override bool Closed => false;
		internal override float Radius => m_EdgeRadius;

		internal override Vector2[] WorldPoints()
		{
			Vector2[] src = m_Points ?? new Vector2[0], r = new Vector2[src.Length];
			for (int i = 0; i < src.Length; i++) r[i] = ToWorld(src[i] + offset);
			return r;
		}
	}

	/// <summary>
	/// A light 2D body: forces change its velocity (Force over one 0.02 s physics step, Impulse at once),
	/// and each frame gravity (−9.81 × gravityScale) and the velocities move its transform.
	/// </summary>
	public sealed class Rigidbody2D : Component
	{
		const float FixedStep = 0.02f;
		[SerializeField] float m_Mass = 1f;
		[SerializeField] float m_GravityScale = 1f;
		[SerializeField] bool m_IsKinematic;
		[SerializeField] bool m_Simulated = true;

		static readonly List<Rigidbody2D> live = new List<Rigidbody2D>();
		static Rigidbody2D() { Headless.Player.FrameStarted += Tick; }
		public Rigidbody2D() { lock (live) live.Add(this); }

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get => m_Mass; set => m_Mass = Math.Max(1e-4f, value); }
		public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
		public bool simulated { get => m_Simulated; set => m_Simulated = value; }

		public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (m_IsKinematic) return;
			// The change goes into velocity at once, always scaled by a fixed 0.02 s whatever
			// Time.fixedDeltaTime is. In Unity a Force-mode push waits for the next physics step,
			// so velocity read straight after AddForce is still the old value there.
			velocity += force / m_Mass * (mode == ForceMode2D.Impulse ? 1f : FixedStep);
		}

		/// <summary>Torque in degrees: a unit-inertia body.</summary>
		public void AddTorque(float torque)
		{
			if (!m_IsKinematic) angularVelocity += torque / m_Mass * FixedStep * Mathf.Rad2Deg;
		}

		/// <summary>
		/// Bodies are moved once per frame by Time.deltaTime, not at a fixed timestep, with no drag
		/// and no contact response, so they pass through colliders. Unity steps at
		/// Time.fixedDeltaTime and resolves collisions.
		/// </summary>
		static void Tick()
		{
			Rigidbody2D[] bodies;
			lock (live)
			{
				live.RemoveAll(b => b == null);
				bodies = live.ToArray();
			}
			float dt = Time.deltaTime;
			if (dt <= 0f) return;
			foreach (Rigidbody2D b in bodies)
			{
				// Kinematic bodies are skipped entirely here, so a velocity set on them never
				// moves them. In Unity a kinematic Rigidbody2D still moves by its velocity; only
				// forces and gravity leave it alone.
				if (b.gameObject.isPrefabAsset || !b.gameObject.activeInHierarchy || !b.m_Simulated || b.m_IsKinematic) continue;
				b.velocity += new Vector2(0f, -9.81f * b.m_GravityScale * dt);
				Transform t = b.transform;
				t.position += (Vector3)(b.velocity * dt);
				if (b.angularVelocity != 0f) t.rotation = Quaternion.AngleAxis(b.angularVelocity * dt, Vector3.forward) * t.rotation;
			}
		}
	}

	public enum ForceMode2D { Force = 0, Impulse = 1 }
}
