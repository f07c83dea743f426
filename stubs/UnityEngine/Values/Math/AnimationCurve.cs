// Stand-in for UnityEngine.AnimationCurve and UnityEngine.Keyframe (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A key of a curve. Serialized (prefab JSON) as {"time":..,"value":..,"inTangent":..,"outTangent":..}.</summary>
	[Serializable]
	public struct Keyframe
	{
		/// <summary>
		/// Unlike Unity's Keyframe, there are no inWeight, outWeight or weightedMode fields here,
		/// so every key is evaluated with plain unweighted tangents.
		/// </summary>
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>
	/// Keys evaluated as cubic Hermite segments with their tangents (clamped before the first and after
	/// the last key; an infinite tangent makes the segment a step). Serialized as {"m_Curve":[keys...]}.
	/// </summary>
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Curve;

		public AnimationCurve() { m_Curve = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get => m_Curve == null ? new Keyframe[0] : (Keyframe[])m_Curve.Clone();
			set
			{
				List<Keyframe> list = new List<Keyframe>(value ?? new Keyframe[0]);
				list.Sort((a, b) => a.time.CompareTo(b.time));
				m_Curve = list.ToArray();
			}
		}

		public int length => m_Curve == null ? 0 : m_Curve.Length;
		public Keyframe this[int index] => m_Curve[index];

		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

		public int AddKey(Keyframe key)
		{
			List<Keyframe> list = new List<Keyframe>(m_Curve ?? new Keyframe[0]);
			if (list.Exists(k => k.time == key.time)) return -1;
			list.Add(key);
			keys = list.ToArray();
			return Array.FindIndex(m_Curve, k => k.time == key.time);
		}

		/// <summary>
		/// Times outside the key range always clamp to the first or last key's value. Unity's curve
		/// also has preWrapMode and postWrapMode, which can loop or ping-pong, and this stub has
		/// neither.
		/// </summary>
		public float Evaluate(float time)
		{
			Keyframe[] k = m_Curve;
			if (k == null || k.Length == 0) return 0f;
			if (k.Length == 1 || time <= k[0].time) return k[0].value;
			if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
			int i = 0;
			while (time > k[i + 1].time) i++;
			Keyframe a = k[i], b = k[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f, h10 = s3 - 2f * s2 + s, h01 = -2f * s3 + 3f * s2, h11 = s3 - s2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
	}
}
