/*
 * Base for delayable actions: Invoke activates the object, then runs OnAction either now or after
 * delay seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class BaseActionEvent : MonoBehaviour
{
    public float delay;

    public void Invoke()
    {
        gameObject.SetActive(true);
        // A zero or negative delay runs OnAction synchronously inside Invoke.
        if (delay <= 0)
        {
            OnAction();
        }
        else
        {
            Invoke(nameof(StartAction), delay);
        }
    }

    private void StartAction()
    {
        OnAction();
    }

    public virtual void OnAction()
    {
    }
}
