// Stand-in for the Steamworks namespace (Steamworks.NET; imported by the project, nothing used).
namespace Steamworks
{
	internal static class SteamworksMarker
	{
	}
}
