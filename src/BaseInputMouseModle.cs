/*
 * Replaces the EventSystem's input source so the virtual gamepad cursor from MouseModelManager
 * acts as the mouse: its position stands in for the pointer while it is shown, the A button counts
 * as a left click, and any real mouse press hides the virtual cursor again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BaseInputMouseModle : UnityEngine.EventSystems.BaseInput
{
    public override Vector2 mousePosition
    {
        get
        {
            var pos = MouseModelManager.MousePosition(base.mousePosition);
            return new Vector2(pos.x,pos.y);
        }
    }

    public override bool GetMouseButton(int button)
    {
        bool value = false;
        if (base.GetMouseButton(button))
        {
            value = true;
            MouseModelManager.INSTANCE.mouse.Hidden();
        }

        // Only button 0 takes the gamepad A state, so A acts as a left click and never as the
        // right or middle button.
        if (MouseModelManager.Key && button == 0)
        {
            value = true;
        }

        return value;
    }

    public override bool GetMouseButtonUp(int button)
    {
        bool value = false;
        if (base.GetMouseButtonUp(button))
        {
            value = true;
            MouseModelManager.INSTANCE.mouse.Hidden();
        }

        if (MouseModelManager.KeyUp && button==0)
        {
           value = true;
        }

        return value;
    }

    public override bool GetMouseButtonDown(int button)
    {
        bool value = false;
        if (base.GetMouseButtonDown(button))
        {
            value =  true;
            MouseModelManager.INSTANCE.mouse.Hidden();
        }

        if (MouseModelManager.KeyDown && button == 0)
        {
            value = true;
        }

        return value;
    }

    public override float GetAxisRaw(string axisName)
    {
        // While the virtual cursor is visible the stick axes read as 0, so the input module's axis
        // navigation doesn't also move the UI selection while the stick steers the cursor.
        if (MouseModelManager.INSTANCE.mouse.IsShow)
        {
            return 0;
        }
            return base.GetAxisRaw(axisName);

    }
}
