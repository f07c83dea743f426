using UnityEngine;

/// <summary>
/// Orderings for grid children, used as Comparison&lt;Transform&gt;.
/// </summary>
public static class EgoGrid
{
	public static int SortByName(Transform a, Transform b)
	{
		return string.Compare(a.name, b.name);
	}

	/// <summary>
	/// Left to right by local x.
	/// </summary>
	public static int SortHorizontal(Transform a, Transform b)
	{
		return a.localPosition.x.CompareTo(b.localPosition.x);
	}

	/// <summary>
	/// Top to bottom by local y.
	/// </summary>
	public static int SortVertical(Transform a, Transform b)
	{
		return b.localPosition.y.CompareTo(a.localPosition.y);
	}
}
