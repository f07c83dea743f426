/*
 * Each time the action fires, invokes one UnityEvent chosen at random, with probability
 * proportional to its weight, unless stopped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class RandomActionItem
{
    public float weight = 0;
    public UnityEvent Action;
}

public class RandomActionEvent : BaseActionEvent
{
    public List<RandomActionItem> Actions;
    /// <summary>
    /// Summed once in Awake, so weight changes made later are not reflected.
    /// </summary>
    private float allWeight;

    private bool stop = false;

    public void SetStop(bool stop)
    {
        this.stop = stop;
    }

    private void Awake()
    {
        foreach (var item in Actions)
        {
            allWeight += item.weight;
        }
    }

    public override void OnAction()
    {
        // Stopping also skips the base action.
        if (stop)
        {
            return;
        }
        base.OnAction();
        if (allWeight <= 0)
        {
            return;
        }

        float cumulativeWeight = 0;
        // Roulette selection: with weights 1 and 3 the total is 4, and a draw of 2.5 passes the
        // first bound 1 and falls under 4, so the second action runs.
        float randomWeight = UnityEngine.Random.Range(0, allWeight);
        foreach (var item in Actions)
        {
            cumulativeWeight += item.weight;
            if (randomWeight < cumulativeWeight)
            {
                item.Action.Invoke();
                return;
            }
        }
    }
}
