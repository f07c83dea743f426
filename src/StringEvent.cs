/*
 * A concrete UnityEvent<string> subclass so Unity can serialize it and show it in the inspector;
 * ColorPlan_9_1 uses it to pass on the chosen colour.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class StringEvent : UnityEvent<string>
{
}
