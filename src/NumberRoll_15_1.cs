/*
 * Digit roller that publishes its current index as the dynamic condition named objectName, and
 * runs a check whenever a roll ends.
 */
using UnityEngine;

public class NumberRoll_15_1 : RollObject
{
    public CheckUpDynamicData checkUp;

    public string objectName;

    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled roller handles no events
        // and re-enabling never subscribes twice.
        OnRollObjectEvent += NumberRoll_15_1_OnRollObjectEvent;
    }

    // Use this for initialization
    void Start ()
    {
        // Publishes the starting index before any roll happens.
        GameController.SetDynamicCondition(objectName, index.ToString());
    }

    private void NumberRoll_15_1_OnRollObjectEvent(RollObjectEventType eventType)
    {
        switch (eventType)
        {
            case RollObjectEventType.End:
                GameController.SetDynamicCondition(objectName, index.ToString());
                checkUp.CheckUpAction();
                break;
            case RollObjectEventType.Last:
                break;
            case RollObjectEventType.Next:
                break;
        }
        // The sound plays for every event type, not only End.
        GameController.PlayEffectAudio("056");
    }

    void OnDisable()
    {
        OnRollObjectEvent -= NumberRoll_15_1_OnRollObjectEvent;
    }
}
