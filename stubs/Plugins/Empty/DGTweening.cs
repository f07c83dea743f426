// Stand-in for the DG.Tweening namespace (DOTween; imported by the project, nothing used).
namespace DG.Tweening
{
	internal static class DOTweenMarker
	{
	}
}
