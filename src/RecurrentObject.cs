/*
 * In Awake, runs twoAction when GameController reports a replay, meaning RecurrentNumber is above
 * 1.
 */
using UnityEngine;
using UnityEngine.Events;

public class RecurrentObject : MonoBehaviour
{
    public string dName;

    public UnityEvent twoAction;

    private void Awake()
    {
        if (GameController.GetRecurrentNumber()>1)
        {
            twoAction.Invoke();
        }
    }
}
