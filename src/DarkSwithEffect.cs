/*
 * Fades the screen through EgoManager.Current, from light to dark or back over effectDuration, and
 * calls Finished when the fade completes. Stopping ends the dark effect.
 */
using UnityEngine;


public class DarkSwithEffect: BaseEgoEffect
{
    public float effectDuration = 0.2f;
    public bool toDark = true;

    protected override void OnPlayHandle ()
    {
        if(toDark)
        {
            EgoManager.Current.LightToDark(effectDuration, Finished);
        }
        else
        {
            EgoManager.Current.DarkToLight(effectDuration, Finished);
        }
    }

    protected override void OnStopHandle()
    {
        EgoManager.Current.StopDarkEffect();
    }
}
