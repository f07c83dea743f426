// Stand-in for Spine.Unity.SkeletonAnimation (a SkeletonRenderer whose AnimationState advances every frame).
using System;
using UnityEngine;

namespace Spine.Unity
{
	/// <summary>
	/// Plays the serialized AnimationName on track 0 when initialized (on Awake or first use) and advances
	/// its AnimationState each Update by Time.deltaTime * timeScale.
	/// </summary>
	public class SkeletonAnimation : SkeletonRenderer
	{
		[NonSerialized] public AnimationState state;
		[SerializeField] [SpineAnimation] string _animationName;
		/// <summary>Loop flag used when AnimationName starts an animation.</summary>
		public bool loop;
		public float timeScale = 1;

		public AnimationState AnimationState
		{
			get
			{
				Initialize(false);
				return state;
			}
		}

		/// <summary>
		/// The animation on track 0. Setting it starts that animation on track 0 with <see cref="loop"/>, unless
		/// the same name is already current with the same loop flag; null or empty clears track 0.
		/// </summary>
		public string AnimationName
		{
			get
			{
				if (!valid) return _animationName;
				var entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
			set
			{
				if (!valid)
				{
					_animationName = value;
					Initialize(false);
					return;
				}
				if (_animationName == value)
				{
					var entry = state.GetCurrent(0);
					if (entry != null && entry.Loop == loop) return;
				}
				_animationName = value;
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			base.Initialize(overwrite);
			state = new AnimationState(skeleton.data);
			if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
		}

		void Update()
		{
			if (!valid) return;
			state.Update(Time.deltaTime * timeScale);
		}
	}
}
