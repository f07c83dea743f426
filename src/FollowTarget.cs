/*
 * Eases this object toward the target's position plus offset on the enabled axes every physics
 * step. Each step closes tweenSpeed × deltaTime of the gap, for example 10 × 0.02 = 20%.
 * Mathf.Lerp clamps this, so a factor of 1 or more snaps straight to the target.
 */
using UnityEngine;

public class FollowTarget : BaseObject
{
	public float tweenSpeed = 10f;
	public GameObject target;
	public Vector3 offset = Vector3.zero;
	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;

	void FixedUpdate () 
	{
		if(target && enabled)
		{
			Vector3 pos = target.transform.position + offset;
			float factor = tweenSpeed * Time.deltaTime;
			Vector3 curPos = transform.position;
			if(followX) curPos.x = Mathf.Lerp(curPos.x, pos.x, factor);
			if(followY) curPos.y = Mathf.Lerp(curPos.y, pos.y, factor);
			if(followZ) curPos.z = Mathf.Lerp(curPos.z, pos.z, factor);
			transform.position = curPos;
		}
	}
}
