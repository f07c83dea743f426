// Stand-in for Spine.Unity.SkeletonGraphic (a skeleton drawn as a UI graphic; headless: skeleton and animation state only).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
	/// <summary>
	/// Builds a skeleton of placeholder data on Awake or first use, plays startingAnimation on track 0 with
	/// startingLoop, and advances its AnimationState each Update by Time.deltaTime * timeScale.
	/// </summary>
	public class SkeletonGraphic : MaskableGraphic
	{
		public string initialSkinName;
		[SpineAnimation] public string startingAnimation;
		public bool startingLoop;
		public float timeScale = 1;
		/// <summary>When set, Update does not advance the animation.</summary>
		public bool freeze;
		[NonSerialized] protected Skeleton skeleton;
		[NonSerialized] protected AnimationState state;
		SkeletonData skeletonData;

		public Skeleton Skeleton
		{
			get
			{
				Initialize(false);
				return skeleton;
			}
			set { skeleton = value; }
		}

		public AnimationState AnimationState
		{
			get
			{
				Initialize(false);
				return state;
			}
		}

		public bool IsValid => skeleton != null;

		protected override void Awake()
		{
			base.Awake();
			Initialize(false);
		}

		/// <summary>Builds skeleton and state unless valid; overwrite rebuilds both (new state, old handlers dropped).</summary>
		public void Initialize(bool overwrite)
		{
			if (IsValid && !overwrite) return;
			if (skeletonData == null) skeletonData = new SkeletonData(name);
			skeleton = new Skeleton(skeletonData);
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
			state = new AnimationState(skeletonData);
			if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
		}

		public virtual void Update()
		{
			if (freeze) return;
			AnimationState.Update(Time.deltaTime * timeScale);
		}
	}
}
