/*
 * Abstract input source: subclasses report a pointer position and raise onPressDown through
 * DoPressDown from their Update polling.
 */
using UnityEngine;

public abstract class BaseInput
{
    public delegate void OnPressDown();

    public event OnPressDown onPressDown;

    public abstract Vector2 InputPosition { get; }

    public virtual void Update()
    {
    }

    public void DoPressDown()
    {
        onPressDown?.Invoke();
    }
}
