// Stand-in for Spine.Skeleton and Spine.Skin (the posed instance of skeleton data: tint and skin).
namespace Spine
{
	public class Skin
	{
		public Skin(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	public class Skeleton
	{
		/// <summary>Public here (internal in the runtime), as the project reads it directly.</summary>
		public SkeletonData data;

		public Skeleton(SkeletonData data)
		{
			this.data = data;
		}

		public SkeletonData Data => data;
		public float R { get; set; } = 1;
		public float G { get; set; } = 1;
		public float B { get; set; } = 1;
		public float A { get; set; } = 1;
		/// <summary>Current skin; null means the default skin.</summary>
		public Skin Skin { get; set; }

		/// <summary>Placeholder data has every skin; null or empty picks the default skin.</summary>
		public void SetSkin(string skinName)
		{
			Skin = string.IsNullOrEmpty(skinName) ? null : new Skin(skinName);
		}
	}
}
