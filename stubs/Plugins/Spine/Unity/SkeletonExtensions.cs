// Stand-in for Spine.Unity.SkeletonExtensions (Unity Color access to a skeleton's tint).
using UnityEngine;

namespace Spine.Unity
{
	public static class SkeletonExtensions
	{
		public static Color GetColor(this Skeleton s) => new Color(s.R, s.G, s.B, s.A);

		public static void SetColor(this Skeleton skeleton, Color color)
		{
			skeleton.R = color.r;
			skeleton.G = color.g;
			skeleton.B = color.b;
			skeleton.A = color.a;
		}
	}
}
