/*
 * A concrete UnityEvent<int> subclass, needed so Unity can serialize the event and show it in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class IntEvent : UnityEvent<int>
{
}
