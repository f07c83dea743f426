/*
 * Decides per level whether a dragonfly appears and runs its flight. Two conditions are kept:
 * "Other_dragonfly" counts fly-outs across levels, and "Other_dragonfly_" plus the current level
 * marks a level where it already flew out. It appears only while fewer than five fly-outs are
 * counted, when it has not yet flown out on this level, and with the given probability. Flying out
 * raises the count, and an achievement unlocks at five.
 */
using Jacovone;
using UnityEngine;

public class Dragonfly : MonoBehaviour
{
    public float probability;
    public SpineEvent spineEvent;

    public PathMagic inPath;
    public PathMagic outPath;
    public GameObject ClickFlay;
    public EgoPlayTween shadow;

    const string ObjectName = "Other_dragonfly";


    void Start()
    {
        var condition = GameController.GetDynamicCondition(ObjectName);
        // An unset count is stored as "0", because number is still 0 at this point.
        if (condition == "")
        {
            condition = "0";
            GameController.SetDynamicCondition(ObjectName, number.ToString());
        }
        number = int.Parse(condition);
        var condition2 = GameController.GetDynamicCondition("Other_dragonfly_" + EgoManager.Current.CurrentLevel);
        // Random.value lies in [0, 1], so a probability of 0.3 shows the dragonfly about 30% of
        // the time.
        if (number < 5 && condition2 == "" && Random.value < probability)
        {
            FlyIn();
        }
        else
        {
            spineEvent.gameObject.SetActive(false);
            ClickFlay.SetActive(false);
        }
    }

    /// <summary>
    /// Lands only once the in-path has stopped playing; calls during flight are ignored.
    /// </summary>
    public void FlyInChangPoint(int i)
    {
        if (!inPath.isPlaying)
        {
            Idle();
        }
    }

    public void Idle()
    {
        ClickFlay.SetActive(true);
        spineEvent.Play("landing");
        shadow.PlayForward();
    }

    void FlyIn()
    {
        inPath.Play();
        spineEvent.LoopPlay("flying");

        // Half the time it skips the flight by jumping the in-path to position 1 and lands at
        // once.
        if (Random.value > 0.5f)
        {
            inPath.CurrentPos = 1;
            Idle();
        }
    }

    int number;
    public void FlyOut()
    {
        GameController.SetDynamicCondition("Other_dragonfly_" + EgoManager.Current.CurrentLevel, "out");
        number++;
        GameController.SetDynamicCondition(ObjectName, number.ToString());
        outPath.Play();
        ClickFlay.SetActive(false);
        spineEvent.Play("takeoff");
        shadow.PlayReverse();
        // The dragonfly appears only while the count is under five, so the fifth fly-out is the
        // one that reaches this.
        if (number >= 5)
        {
            GameController.UnLockAchievement(DialogId.achivement_net);
        }
    }
}
