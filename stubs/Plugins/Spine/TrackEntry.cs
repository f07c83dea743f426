// Stand-in for Spine.TrackEntry (one animation playing, or queued, on an AnimationState track).
using System;

namespace Spine
{
	public class TrackEntry
	{
		internal TrackEntry next;
		internal float delay, trackTime, animationStart, animationEnd, animationLast = -1;

		internal TrackEntry(int trackIndex, Animation animation, bool loop)
		{
			TrackIndex = trackIndex;
			Animation = animation;
			Loop = loop;
			animationEnd = animation.Duration;
		}

		public int TrackIndex { get; }
		public Animation Animation { get; }
		public bool Loop { get; set; }
		/// <summary>Speed of this entry relative to the state's.</summary>
		public float TimeScale { get; set; } = 1;
		/// <summary>Mixing is not simulated; kept for callers that set it.</summary>
		public float MixDuration { get; set; }
		/// <summary>Seconds (in the previous entry's track time for a queued entry) before this entry starts.</summary>
		public float Delay { get => delay; set => delay = value; }
		/// <summary>Seconds this entry has played (scaled by the time scales).</summary>
		public float TrackTime { get => trackTime; set => trackTime = value; }
		public float AnimationStart { get => animationStart; set => animationStart = value; }
		public float AnimationEnd { get => animationEnd; set => animationEnd = value; }
		/// <summary>Animation time last applied; an entry completes when its animation time passes AnimationEnd from below it.</summary>
		public float AnimationLast { get => animationLast; set => animationLast = value; }
		/// <summary>The entry queued to play after this one, if any.</summary>
		public TrackEntry Next => next;

		/// <summary>Time within the animation: wraps between AnimationStart and AnimationEnd when looping, else stops at AnimationEnd.</summary>
		public float AnimationTime
		{
			get
			{
				if (Loop)
				{
					float duration = animationEnd - animationStart;
					return duration == 0 ? animationStart : trackTime % duration + animationStart;
				}
				return Math.Min(trackTime + animationStart, animationEnd);
			}
		}

		/// <summary>True once the track time has reached one full play of the animation.</summary>
		public bool IsComplete => trackTime >= animationEnd - animationStart;

		public event AnimationState.TrackEntryDelegate Start, Interrupt, End, Complete;
		public event AnimationState.TrackEntryEventDelegate Event;

		internal void OnStart() => Start?.Invoke(this);
		internal void OnInterrupt() => Interrupt?.Invoke(this);
		internal void OnEnd() => End?.Invoke(this);
		internal void OnComplete() => Complete?.Invoke(this);
		internal void OnEvent(Spine.Event e) => Event?.Invoke(this, e);

		public override string ToString() => Animation.Name;
	}
}
