using UnityEngine;

/// <summary>
/// A collider target that TouchController tells about a release at a world point.
/// </summary>
public interface IHitUpTarget
{
	void OnHitUp(Vector2 point);
}
