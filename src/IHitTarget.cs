using UnityEngine;

/// <summary>
/// A collider target that TouchController tells about a hit at a world point.
/// </summary>
public interface IHitTarget
{
	void OnHit(Vector2 point);
}
