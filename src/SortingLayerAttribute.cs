using UnityEngine;

/// <summary>
/// A marker with no data. The string fields it tags hold a sorting layer name, as in DrawLine.
/// </summary>
public class SortingLayerAttribute : PropertyAttribute
{
}
