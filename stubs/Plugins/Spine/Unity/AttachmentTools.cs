// Stand-in for the Spine.Unity.AttachmentTools namespace (imported by the project, nothing used).
namespace Spine.Unity.AttachmentTools
{
	internal static class AttachmentToolsMarker
	{
	}
}
