// Stand-in for Jacovone.PathMagic (asset-store path follower: moves a target along waypoints).
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Jacovone
{
	/// <summary>A path point, local to the PathMagic's transform; velocity is the speed (units/s) leaving it.</summary>
	[Serializable]
	public class Waypoint
	{
		[SerializeField] Vector3 _position;
		public float velocity = 1;

		public Vector3 position
		{
			get => _position;
			set => _position = value;
		}
	}

	/// <summary>Raised with the index of each waypoint the target reaches.</summary>
	[Serializable]
	public class WaypointChangedEvent : UnityEvent<int>
	{
	}

	/// <summary>
	/// Moves target along straight lines between the waypoints (local to this transform) while playing,
	/// at each segment's start waypoint velocity times velocityBias. At the end it stops (or starts over when
	/// loop is set). CurrentPos is the position along the path, 0..1 by length.
	/// </summary>
	public class PathMagic : MonoBehaviour
	{
		[SerializeField] Waypoint[] waypoints = new Waypoint[0];
		public Transform target;
		public bool autoStart;
		public bool loop;
		public float velocityBias = 1;
		public WaypointChangedEvent waypointChanged = new WaypointChangedEvent();
		bool playing;
		float currentPos;
		int lastWaypoint;

		public Waypoint[] Waypoints
		{
			get => waypoints;
			set => waypoints = value;
		}

		public bool isPlaying => playing;

		/// <summary>Position along the path (0 start, 1 end); setting it places the target there (waypoints passed by the jump raise no event).</summary>
		public float CurrentPos
		{
			get => currentPos;
			set
			{
				currentPos = Mathf.Clamp01(value);
				lastWaypoint = Reached();
				UpdateTarget();
			}
		}

		void Start()
		{
			if (autoStart) Play();
		}

		/// <summary>Starts (or resumes) moving; from the start again when the path had ended.</summary>
		public void Play()
		{
			if (currentPos >= 1 && !playing) currentPos = 0;
			if (currentPos == 0) lastWaypoint = 0;
			playing = true;
			UpdateTarget();
		}

		public void Pause()
		{
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			currentPos = 0;
			lastWaypoint = 0;
			UpdateTarget();
		}

		void Update()
		{
			if (!playing || waypoints == null || waypoints.Length == 0) return;
			float length = Length();
			if (length <= 0)
			{
				currentPos = 1;
			}
			else
			{
				int segment = Segment(currentPos * length, out _);
				float speed = waypoints[segment].velocity * velocityBias;
				currentPos = Mathf.Min(1, currentPos + speed * Time.deltaTime / length);
			}
			int reached = Reached();
			bool ended = currentPos >= 1;
			if (ended && !loop) playing = false;
			UpdateTarget();
			for (int i = lastWaypoint + 1; i <= reached; i++) waypointChanged.Invoke(i);
			lastWaypoint = reached;
			if (ended && loop)
			{
				currentPos = 0;
				lastWaypoint = 0;
			}
		}

		/// <summary>Index of the last waypoint at or behind CurrentPos.</summary>
		int Reached() => waypoints == null || waypoints.Length == 0 ? 0 : currentPos >= 1 ? waypoints.Length - 1 : Segment(currentPos * Length(), out _);

		float Length()
		{
			float length = 0;
			for (int i = 1; i < waypoints.Length; i++) length += Vector3.Distance(waypoints[i - 1].position, waypoints[i].position);
			return length;
		}

		/// <summary>Index of the waypoint that starts the segment holding the given distance, and the distance into it.</summary>
		int Segment(float distance, out float into)
		{
			for (int i = 1; i < waypoints.Length; i++)
			{
				float d = Vector3.Distance(waypoints[i - 1].position, waypoints[i].position);
				if (distance < d)
				{
					into = distance;
					return i - 1;
				}
				distance -= d;
			}
			into = 0;
			return waypoints.Length - 1;
		}

		void UpdateTarget()
		{
			if (target == null || waypoints == null || waypoints.Length == 0) return;
			Vector3 local;
			int segment = Segment(currentPos * Length(), out float into);
			if (segment >= waypoints.Length - 1 || currentPos >= 1)
			{
				local = waypoints[waypoints.Length - 1].position;
			}
			else
			{
				Vector3 a = waypoints[segment].position, b = waypoints[segment + 1].position;
				float d = Vector3.Distance(a, b);
				local = d > 0 ? Vector3.Lerp(a, b, into / d) : a;
			}
			target.position = transform.TransformPoint(local);
		}
	}
}
