using UnityEngine;

/// <summary>
/// A collider target that TouchController tells about a press at a world point.
/// </summary>
public interface IHitDownTarget
{
	void OnHitDown(Vector2 point);
}
