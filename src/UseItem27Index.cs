/*
 * An ItemUse that adds one inspector UnityEvent, SetUseEndEvent.
 */
using UnityEngine;
using UnityEngine.Events;
public class UseItem27Index : ItemUse
{
    public UnityEvent SetUseEndEvent;
}
