/*
 * Holds a number and raises events when it is set through Number: changeAction on every set, and
 * maxAction when the new value is above maxNumberAction.
 */
using UnityEngine;

public class NumberEvent : MonoBehaviour
{
    public int number;
    public int maxNumberAction;
    public IntEvent maxAction;
    public IntEvent changeAction;

    public int Number
    {
        get
        {
            return number;
        }
        set
        {
            number = value;
            changeAction.Invoke(value);
            // The test is strictly greater, so with maxNumberAction 3, setting 4 fires both events
            // and setting 3 fires only changeAction. Writing the public field number directly
            // fires nothing.
            if (number > maxNumberAction)
            {
                maxAction.Invoke(value);
            }
        }
    }

    public void Add()
    {
        Number++;
    }
}
