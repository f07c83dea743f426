// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessVolume and the UnityEngine.Playables namespace (headless engine stub).
namespace UnityEngine.Rendering.PostProcessing
{
	/// <summary>A post-processing volume; nothing is rendered headless, the game only toggles it.</summary>
	public sealed class PostProcessVolume : MonoBehaviour
	{
		public float weight = 1f;
	}
}

namespace UnityEngine.Playables
{
	/// <summary>Marker so that `using UnityEngine.Playables;` compiles (nothing in it is used).</summary>
	public interface IPlayable { }
}
