// Stand-in for Spine.Unity.SkeletonRenderer (draws a skeleton in the scene; headless: holds the skeleton only).
using System;
using UnityEngine;

namespace Spine.Unity
{
	/// <summary>Holds a skeleton of placeholder data named after the game object; made on Awake or first use.</summary>
	public class SkeletonRenderer : MonoBehaviour
	{
		/// <summary>Skin set up on Initialize; null, empty or "default" keeps the default skin.</summary>
		public string initialSkinName;
		[NonSerialized] public bool valid;
		[NonSerialized] public Skeleton skeleton;
		SkeletonData skeletonData;

		public Skeleton Skeleton
		{
			get
			{
				Initialize(false);
				return skeleton;
			}
		}

		public virtual void Awake()
		{
			Initialize(false);
		}

		/// <summary>Builds the skeleton unless already valid; overwrite rebuilds it (the skeleton data is kept).</summary>
		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			if (skeletonData == null) skeletonData = new SkeletonData(name);
			skeleton = new Skeleton(skeletonData);
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
			valid = true;
		}
	}
}
