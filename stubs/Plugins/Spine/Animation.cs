// Stand-in for Spine.Animation (a named timeline set; here only its name and duration).
namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		public string Name { get; }
		/// <summary>Length in seconds.</summary>
		public float Duration { get; set; }

		public override string ToString() => Name;
	}
}
