namespace NewAnti
{
	/// <summary>
	/// Keeps the NewAnti namespace, which ConfigManager imports, in existence; nothing in it is used.
	/// </summary>
	internal static class NewAntiMarker
	{
	}
}
