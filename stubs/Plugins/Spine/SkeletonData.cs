// Stand-in for Spine.SkeletonData (setup data loaded from a skeleton file; the art is missing, so a blank placeholder).
namespace Spine
{
	/// <summary>
	/// Placeholder skeleton data: every animation name asked for exists, with a duration of
	/// <see cref="PlaceholderDuration"/> seconds; it is added to <see cref="Animations"/> when first asked for.
	/// It holds no events unless a test adds some.
	/// </summary>
	public class SkeletonData
	{
		/// <summary>Duration in seconds of every placeholder animation.</summary>
		public const float PlaceholderDuration = 1f;

		public SkeletonData(string name = null)
		{
			Name = name;
		}

		public string Name { get; set; }
		public ExposedList<Animation> Animations { get; set; } = new ExposedList<Animation>();
		public ExposedList<EventData> Events { get; set; } = new ExposedList<EventData>();

		/// <summary>The animation of that name, created with the placeholder duration on first use; null for no name.</summary>
		public Animation FindAnimation(string animationName)
		{
			if (string.IsNullOrEmpty(animationName)) return null;
			foreach (var animation in Animations)
				if (animation.Name == animationName) return animation;
			var created = new Animation(animationName, PlaceholderDuration);
			Animations.Add(created);
			return created;
		}

		public override string ToString() => Name ?? base.ToString();
	}
}
