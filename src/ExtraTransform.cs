using UnityEngine;

/// <summary>
/// Transform helpers.
/// </summary>
public static class ExtraTransform
{
	/// <summary>
	/// Sets the local Z euler angle in degrees, keeping the local X and Y angles.
	/// </summary>
	public static void SetLocalAngleZ(Transform transform, float angle)
	{
		Vector3 euler = transform.localRotation.eulerAngles;
		euler.z = angle;
		transform.localRotation = Quaternion.Euler(euler);
	}
}
