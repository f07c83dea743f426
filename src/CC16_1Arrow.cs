/*
 * Arrow that turns to one of eleven evenly spaced angles, advancing its condition on each click.
 */
using UnityEngine;

public class CC16_1Arrow : DynamicObject
{
	public override void UpdateCondition()
	{
		base.UpdateCondition();
        arrow.from = arrow.transform.rotation.eulerAngles;
        // Target is ConditionIndex times 360/11 degrees about -z; for example, index 3 gives about
        // 98.2 degrees.
        arrow.to = ConditionIndex * (360 / 11f) * Vector3.back;
        arrow.ResetToBeginning();
        arrow.PlayForward();
        
    }

    public TweenRotation arrow;

    public void OnClick()
    {
        NextCondition();
    }

}
