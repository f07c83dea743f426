// Stand-in for Spine.AnimationState (plays animations on tracks over time and raises their events; no pose is computed).
using System;
using System.Collections.Generic;

namespace Spine
{
	/// <summary>
	/// Keeps one current entry per track (plus queued ones) and advances them in <see cref="Update"/>:
	/// Start when an entry begins, Complete each time it reaches its end (a loop goes on, a non-loop entry
	/// stays on its last frame), Interrupt and End when it is replaced, End when cleared. Events are queued
	/// and raised in order, so handlers may set animations. Mixing is not simulated (mix duration 0).
	/// </summary>
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

		/// <summary>The animation of an empty track entry (duration 0).</summary>
		public static readonly Animation EmptyAnimation = new Animation("<empty>", 0);

		enum Kind { Start, Interrupt, End, Complete, Event }

		readonly SkeletonData skeletonData;
		readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();
		readonly List<(Kind kind, TrackEntry entry, Spine.Event e)> queue = new List<(Kind, TrackEntry, Spine.Event)>();
		bool draining;

		public AnimationState(SkeletonData skeletonData)
		{
			this.skeletonData = skeletonData ?? new SkeletonData();
		}

		/// <summary>Current entry of each track (an entry is null for an empty track).</summary>
		public ExposedList<TrackEntry> Tracks => tracks;
		/// <summary>Speed of every track.</summary>
		public float TimeScale { get; set; } = 1;

		public event TrackEntryDelegate Start, Interrupt, End, Complete;
		public event TrackEntryEventDelegate Event;

		public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;

		/// <summary>Plays the animation now on the track, replacing the current entry and dropping queued ones.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
			SetAnimation(trackIndex, FindAnimation(animationName), loop);

		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null) throw new ArgumentNullException(nameof(animation));
			var current = ExpandToIndex(trackIndex);
			if (current != null) current.next = null;
			var entry = new TrackEntry(trackIndex, animation, loop);
			SetCurrent(trackIndex, entry);
			Drain();
			return entry;
		}

		/// <summary>
		/// Queues the animation after the last entry of the track. delay &lt;= 0 starts it when the previous
		/// entry completes (plus delay); delay &gt; 0 counts from the previous entry's start.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) =>
			AddAnimation(trackIndex, FindAnimation(animationName), loop, delay);

		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
		{
			if (animation == null) throw new ArgumentNullException(nameof(animation));
			var last = ExpandToIndex(trackIndex);
			if (last != null) while (last.next != null) last = last.next;
			var entry = new TrackEntry(trackIndex, animation, loop);
			if (last == null)
			{
				SetCurrent(trackIndex, entry);
				Drain();
			}
			else
			{
				last.next = entry;
				if (delay <= 0)
				{
					float duration = last.animationEnd - last.animationStart;
					if (duration != 0)
						delay += last.Loop ? duration * (1 + (int)(last.trackTime / duration)) : Math.Max(duration, last.trackTime);
					else
						delay = last.trackTime;
				}
			}
			entry.delay = delay;
			return entry;
		}

		public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
		{
			var entry = SetAnimation(trackIndex, EmptyAnimation, false);
			entry.MixDuration = mixDuration;
			return entry;
		}

		public void SetEmptyAnimations(float mixDuration)
		{
			for (int i = 0; i < tracks.Count; i++)
				if (tracks.Items[i] != null) SetEmptyAnimation(i, mixDuration);
		}

		/// <summary>Removes the track's entries; End is raised for the current one.</summary>
		public void ClearTrack(int trackIndex)
		{
			var current = GetCurrent(trackIndex);
			if (current == null) return;
			current.next = null;
			tracks.Items[trackIndex] = null;
			queue.Add((Kind.End, current, null));
			Drain();
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
			tracks.Clear();
		}

		/// <summary>
		/// Raises an event for an entry as the runtime does when the entry's animation passes a keyed event
		/// (placeholder data keys none): the entry's Event handlers, then the state's.
		/// </summary>
		public void RaiseEvent(TrackEntry entry, Spine.Event e)
		{
			queue.Add((Kind.Event, entry, e));
			Drain();
		}

		/// <summary>Advances every track by delta seconds (times TimeScale and each entry's TimeScale).</summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				var current = tracks.Items[i];
				if (current == null) continue;
				float currentDelta = delta * current.TimeScale;
				if (current.delay > 0)
				{
					current.delay -= currentDelta;
					if (current.delay > 0) continue;
					currentDelta = -current.delay;
					current.delay = 0;
				}
				float trackLast = current.trackTime;
				current.trackTime += currentDelta;
				QueueComplete(current, trackLast);
				var next = current.next;
				if (next != null && current.trackTime >= next.delay)
				{
					float over = current.trackTime - next.delay;
					next.trackTime = current.TimeScale == 0 ? 0 : over / current.TimeScale * next.TimeScale;
					next.delay = 0;
					current.next = null;
					SetCurrent(i, next);
					QueueComplete(next, 0);
				}
			}
			Drain();
		}

		Animation FindAnimation(string animationName)
		{
			var animation = skeletonData.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
			return animation;
		}

		TrackEntry ExpandToIndex(int index)
		{
			if (index < tracks.Count) return tracks.Items[index];
			tracks.SetCount(index + 1);
			return null;
		}

		void SetCurrent(int index, TrackEntry entry)
		{
			var from = ExpandToIndex(index);
			tracks.Items[index] = entry;
			if (from != null)
			{
				queue.Add((Kind.Interrupt, from, null));
				queue.Add((Kind.End, from, null));
			}
			queue.Add((Kind.Start, entry, null));
		}

		void QueueComplete(TrackEntry entry, float trackLast)
		{
			float duration = entry.animationEnd - entry.animationStart;
			float animationTime = entry.AnimationTime;
			bool complete = entry.Loop
				? duration == 0 || Math.Floor(trackLast / duration) < Math.Floor(entry.trackTime / duration)
				: animationTime >= entry.animationEnd && entry.animationLast < entry.animationEnd;
			if (complete) queue.Add((Kind.Complete, entry, null));
			entry.animationLast = animationTime;
		}

		void Drain()
		{
			if (draining) return;
			draining = true;
			try
			{
				for (int i = 0; i < queue.Count; i++)
				{
					var (kind, entry, e) = queue[i];
					switch (kind)
					{
						case Kind.Start: entry.OnStart(); Start?.Invoke(entry); break;
						case Kind.Interrupt: entry.OnInterrupt(); Interrupt?.Invoke(entry); break;
						case Kind.End: entry.OnEnd(); End?.Invoke(entry); break;
						case Kind.Complete: entry.OnComplete(); Complete?.Invoke(entry); break;
						case Kind.Event: entry.OnEvent(e); Event?.Invoke(entry, e); break;
					}
				}
			}
			finally
			{
				queue.Clear();
				draining = false;
			}
		}
	}
}
