/*
 * Turns stick axes and digital buttons into two virtual axes and fires down and up callbacks when
 * an axis leaves or returns to rest. MouseControlBase combines whatever a subclass reports for
 * axes and buttons into one Vector2 per side, then runs a shared edge detector that remembers the
 * direction pressed so the matching release can report it. MouseControlPC supplies those readings
 * from Unity's Input manager and a fixed keyboard layout, and derives press and release edges for
 * the analog triggers itself. The edge state only advances when the axis values are read.
 */
using UnityEngine;

public class MouseControlBase
{
    /// <summary>
    /// Callback shape for axis edges; on a press at most one flag is true, and only when the vector
    /// was an exact unit direction.
    /// </summary>
    public delegate void AxisHandle(bool left, bool right, bool up, bool down);

    public AxisHandle OnRightAxisDownHandle;//右按下
    public AxisHandle OnRightAxisUpHandle;//右弹起

    public AxisHandle OnLeftAxisDownHandle;//左按下
    public AxisHandle OnLeftAxisUpHandle;//左弹起


    /// <summary>
    /// Edge state per side; the up flags start true so the first idle reading fires no release
    /// callback.
    /// </summary>
    private bool isRightAxisBtuttonDown;
    private bool isRightAxisBtuttonUp = true;

    private bool isLeftAxisBtuttonDown;
    private bool isLeftAxisBtuttonUp = true;

    /// <summary>
    /// Direction recorded at the last press, reported again when that axis is released.
    /// </summary>
    private EgoDirection saveLeftAxisButton;
    private EgoDirection saveRightAxisButton;

    /// <summary>
    /// 虚拟左摇杆值
    /// </summary>
    public virtual float GetLeftAxis(string axisName)
    {
        return 0;
    }

    /// <summary>
    /// 虚拟右摇杆值
    /// </summary>
    public virtual float GetRightAxis(string axisName)
    {
        return 0;
    }

    /// <summary>
    /// Held, pressed-this-frame and released-this-frame queries; the base returns false for all
    /// three.
    /// </summary>
    public virtual bool isButton(PlatformButton typeDown)
    {
        return false;
    }
    public virtual bool isButtonDown(PlatformButton typeDown)
    {
        return false;
    }
    public virtual bool isButtonUp(PlatformButton typeDown)
    {
        return false;
    }

    /// <summary>
    /// 使用 
    /// 搖桿： Horizontal1：X轴  Vertical1:Z轴  
    /// 虚拟按钮:返回的值 X轴  Y轴（仅代表XY轴数据  实际游戏中对接正确）
    /// </summary>
    public Vector2 GetButtonLeftAxisValue(float value = 1)
    {
        // Stick values come first; any held direction button then replaces that component with
        // plus or minus value. The checks run up, down, left, right, so with both up and down
        // held, down wins and v1 is -value.
        var v = GetLeftAxis("Horizontal1");
        var v1 = GetLeftAxis("Vertical1");

        if (isButton(PlatformButton.LeftUp))
        {
            v1 = value;
        }

        if (isButton(PlatformButton.LeftDown))
        {
            v1 = -value;
        }

        if (isButton(PlatformButton.LeftLeft))
        {
            v = -value;
        }

        if (isButton(PlatformButton.LeftRight))
        {
            v = value;
        }

        var vec = new Vector2(v, v1);
        // Feeding the combined vector to the edge detector here means the down and up callbacks
        // fire as part of reading the axis.
        IsButtonLeftAxisButtonDown(vec);
       return  vec;
    }

    /// <summary>
    /// 使用 
    /// 搖桿： Horizontal2：X轴  Vertical2:Z轴  
    /// 虚拟按钮:返回的值 X轴  Y轴（仅代表XY轴数据  实际游戏中对接正确）
    ///  </summary>
    public Vector2 GetButtonRightAxisValue(float value = 1)
    {
        var v = GetRightAxis("Horizontal2");
        var v1 = GetRightAxis("Vertical2");

        if (isButton(PlatformButton.RightUp))
        {
            v1 = value;
        }

        if (isButton(PlatformButton.RightDown))
        {
            v1 = -value;
        }

        if (isButton(PlatformButton.RightLeft))
        {
            v = -value;
        }

        if (isButton(PlatformButton.RightRight))
        {
            v = value;
        }

        var vec = new Vector2(v, v1);
        // Same combination as the left side, using Horizontal2/Vertical2 and the Right* buttons;
        // its edges go to the right-axis callbacks.
        IsButtonRightAxisButtonDown(vec);
        return vec;
    }

    /// <summary>
    /// Per-frame and late-update hooks, empty here and not overridden by MouseControlPC.
    /// </summary>
    public virtual void Update()
    {

    }

    public virtual void OnLateUpdateHandle() { }
    //按钮按下
    private void IsButtonAxisButtonDown(Vector2 vec, int axisEnum, ref bool isAxisDown, ref bool isAxisUp)
    {
        // A zero vector means the axis is at rest; the up callback runs before the flags change,
        // so it still sees whether a press was in progress and fires only once per release.
        if (vec == Vector2.zero)
        {
            if (axisEnum == 0)
            {
                OnLeftAxisUp();
            }

            if (axisEnum == 1)
            {
                OnRightAxisUp();
            }

            isAxisUp = true;
            isAxisDown = !isAxisUp;
            return;
        }
        else
        {
            // Still pressed from an earlier frame: the down callback has already fired, so nothing
            // more happens until the axis returns to zero.
            if (isAxisDown)
            {
                return;
            }
        }

        // Only exact unit vectors set a flag; a diagonal or partial value such as (0.5, 0) still
        // counts as a press, with all four flags false.
        bool up = vec == Vector2.up && !isAxisDown;
        bool down = vec == Vector2.down && !isAxisDown;
        bool left = vec == Vector2.left && !isAxisDown;
        bool right = vec == Vector2.right && !isAxisDown;

        if (axisEnum == 0)
        {
            OnLeftAxisDown(left, right, up, down);
        }

        if (axisEnum == 1)
        {
            OnRightAxisDown(left, right, up, down);
        }

        isAxisDown = true;

        isAxisUp = !isAxisDown;

    }

    private void IsButtonRightAxisButtonDown(Vector2 vec)
    {
        // Axis 1 routes to the right-side callbacks and the right-side flag pair.
        IsButtonAxisButtonDown(vec, 1, ref isRightAxisBtuttonDown, ref isRightAxisBtuttonUp);
    }

    private void IsButtonLeftAxisButtonDown(Vector2 vec)
    {
        IsButtonAxisButtonDown(vec, 0, ref isLeftAxisBtuttonDown, ref isLeftAxisBtuttonUp);
    }
    #region 事件回调

    /// <summary>
    /// Saves the pressed direction before forwarding; with every flag false the saved direction
    /// keeps its earlier value.
    /// </summary>
    private void OnRightAxisDown(bool left, bool right, bool up, bool down)
    {
        if (left)
        {
            saveRightAxisButton = EgoDirection.left;
        }

        if (right)
        {
            saveRightAxisButton = EgoDirection.right;
        }

        if (up)
        {
            saveRightAxisButton = EgoDirection.up;
        }

        if (down)
        {
            saveRightAxisButton = EgoDirection.down;
        }
        if (OnRightAxisDownHandle != null)
        {
            OnRightAxisDownHandle(left, right, up, down);
        }
    }

    private void OnRightAxisUp()
    {
        // Nothing was pressed on this axis since the last release, so there is no release to
        // report.
        if (isRightAxisBtuttonUp)
        {
            return;
        }


        // Rebuilds the flags from the saved press direction, so the release carries the same
        // direction as its press.
        bool left = saveRightAxisButton == EgoDirection.left;
        bool right = saveRightAxisButton == EgoDirection.right;
        bool up = saveRightAxisButton == EgoDirection.up;
        bool down = saveRightAxisButton == EgoDirection.down;

        if (OnRightAxisUpHandle != null)
        {
            OnRightAxisUpHandle(left, right, up, down);
        }
    }

    private void OnLeftAxisUp()
    {
        if (isLeftAxisBtuttonUp)
        {
            return;
        }

        bool left = saveLeftAxisButton == EgoDirection.left;
        bool right = saveLeftAxisButton == EgoDirection.right;
        bool up = saveLeftAxisButton == EgoDirection.up;
        bool down = saveLeftAxisButton == EgoDirection.down;

        if (OnLeftAxisUpHandle != null)
        {
            OnLeftAxisUpHandle(left, right, up, down);
        }
    }

    private void OnLeftAxisDown(bool left, bool right, bool up, bool down)
    {
        if (left)
        {
            saveLeftAxisButton = EgoDirection.left;
        }

        if (right)
        {
            saveLeftAxisButton = EgoDirection.right;
        }

        if (up)
        {
            saveLeftAxisButton = EgoDirection.up;
        }

        if (down)
        {
            saveLeftAxisButton = EgoDirection.down;
        }
        if (OnLeftAxisDownHandle != null)
        {
            OnLeftAxisDownHandle(left, right, up, down);
        }
    }

    #endregion
}

/// <summary>
/// Desktop implementation: stick axes come from Unity's Input axes, and each button is either its
/// fixed keyboard key or its named Input button, while L2 and R2 are read as the LT and RT trigger
/// axes.
/// </summary>
public class MouseControlPC : MouseControlBase
{
    /// <summary>
    /// Trigger edge state, 0 or 1: a down state is 1 while the trigger stays held after its press
    /// was reported, an up state is 1 while it stays released after its release was reported.
    /// </summary>
    private int LTDownState;
    private int RTDownState;

    private int LTUpState;
    private int RTUpState;

    public override float GetLeftAxis(string axisName)
    {
        return GetAxis(axisName);
    }

    public override float GetRightAxis(string axisName)
    {
        return GetAxis(axisName);
    }

    public override bool isButton(PlatformButton typeDown)
    {
        switch (typeDown)
        {
            case PlatformButton.L2:
                // Triggers are analog axes, so any value above 0 counts as held.
                return GetAxis("LT") > 0;
            case PlatformButton.R2:
                return GetAxis("RT") > 0;
            default:
                // A button counts as held if either its keyboard key or its Input button is held.
                return Input.GetKey(KeystrokeDetection(typeDown)) || Input.GetButton(Detection(typeDown));
        }
    }

    public override bool isButtonDown(PlatformButton typeDown)
    {
        switch (typeDown)
        {
            case PlatformButton.L2:
                // Trigger edges come from polling: the first call that sees it held returns true
                // and sets the state to 1, and a call that sees it released resets it. Edges are
                // only found on calls, so a press and release between two calls goes unseen.
                if (isButton(typeDown))
                {
                    if (LTDownState == 0)
                    {
                        LTDownState = 1;
                        return true;
                    }
                }
                else
                {
                    LTDownState = 0;
                }
                return false;
            case PlatformButton.R2:
                if (isButton(typeDown))
                {
                    if (RTDownState == 0)
                    {
                        RTDownState = 1;
                        return true;
                    }
                }
                else
                {
                    RTDownState = 0;
                }
                return false;
            default:
                return Input.GetKeyDown(KeystrokeDetection(typeDown)) || Input.GetButtonDown(Detection(typeDown));
        }
    }

    public override bool isButtonUp(PlatformButton typeDown)
    {
        switch (typeDown)
        {
            case PlatformButton.L2:
                // Mirror of the down edge; the up states start at 0, so the first call with the
                // trigger at rest reports a release once.
                if (!isButton(typeDown))
                {
                    if (LTUpState == 0)
                    {
                        LTUpState = 1;
                        return true;
                    }
                }
                else
                {
                    LTUpState = 0;
                }
                return false;
            case PlatformButton.R2:
                if (!isButton(typeDown))
                {
                    if (RTUpState == 0)
                    {
                        RTUpState = 1;
                        return true;
                    }
                }
                else
                {
                    RTUpState = 0;
                }
                return false;
            default:
                return Input.GetKeyUp(KeystrokeDetection(typeDown)) || Input.GetButtonUp(Detection(typeDown));
        }
    }

    float GetAxis(string axisName)
    {
        float v = 0;
        // Maps the virtual names to Input axis names, e.g. "Vertical1" reads "Vertical"; any other
        // name, such as "LT", is read as given.
        switch (axisName)
        {
            case "Horizontal1":
                v = Input.GetAxis("Horizontal");
                break;
            case "Horizontal2":
                v = Input.GetAxis("Horizontal2");
                break;
            case "Vertical1":
                v = Input.GetAxis("Vertical"); ;
                break;
            case "Vertical2":
                v = Input.GetAxis("Vertica2");
                break;
            default:
                return Input.GetAxis(axisName);
        }

        return v;
    }

    public string Detection(PlatformButton typeDown)
    {
        // Buttons not listed keep the empty string.
        string str = "";
        switch (typeDown)
        {
            case PlatformButton.LeftUp:
                str = "Up";
                break;
            case PlatformButton.LeftDown:
                str = "Down";
                break;
            case PlatformButton.LeftLeft:
                str = "Left";
                break;
            case PlatformButton.LeftRight:
                str = "Right";
                break;
            case PlatformButton.RightUp:
                str = "StickRUp";
                break;
            case PlatformButton.RightDown:
                str = "StickRDown";
                break;
            case PlatformButton.RightLeft:
                str = "StickRLeft";
                break;
            case PlatformButton.RightRight:
                str = "StickRRight";
                break;
            case PlatformButton.A:
                str = "A";
                break;
            case PlatformButton.B:
                str = "B";
                break;
            case PlatformButton.X:
                str = "X";
                break;
            case PlatformButton.L1:
                str = "LB";
                break;
            case PlatformButton.R1:
                str = "RB";
                break;
            case PlatformButton.L2:
                str = "LT";
                break;
            case PlatformButton.R2:
                str = "RT";
                break;
            default:
                break;
        }
        return str;
    }

    public KeyCode KeystrokeDetection(PlatformButton typeDown)
    {
        // Fixed keyboard layout: WASD for the left side, arrow keys for the right, J for A and K
        // for both L1 and R1; buttons not listed map to KeyCode.None.
        switch (typeDown)
        {
            case PlatformButton.LeftUp:
                return KeyCode.W;
            case PlatformButton.LeftDown:
                return KeyCode.S;
            case PlatformButton.LeftLeft:
                return KeyCode.A;
            case PlatformButton.LeftRight:
                return KeyCode.D;
            case PlatformButton.RightUp:
                return KeyCode.UpArrow;
            case PlatformButton.RightDown:
                return KeyCode.DownArrow;
            case PlatformButton.RightLeft:
                return KeyCode.LeftArrow;
            case PlatformButton.RightRight:
                return KeyCode.RightArrow;
            case PlatformButton.A:
                return KeyCode.J;
            case PlatformButton.X:
                return KeyCode.L;
            case PlatformButton.L1:
                return KeyCode.K;
            case PlatformButton.R1:
                return KeyCode.K;
            case PlatformButton.L2:
                return KeyCode.U;
            case PlatformButton.R2:
                return KeyCode.I;
            default:
                return KeyCode.None;
        }
    }

}
