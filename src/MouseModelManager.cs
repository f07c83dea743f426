/*
 * Drives the gamepad cursor on non-touch platforms and exposes it through static members. Each
 * frame Update picks the cursor speed from L1/R1, moves the Mouse by the left virtual axis, and
 * passes the right virtual axis to OnRightAxisHandle, while axis edge callbacks from
 * MouseControlPC are forwarded to the static handlers. The static queries report the cursor
 * position and button state to BaseInputMouseModle and other callers, falling back to defaults
 * while no instance exists or the cursor is hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseModelManager : MonoBehaviour
{
    public delegate void RightAxisHandle(Vector2 direction);
    public static RightAxisHandle OnRightAxisHandle;//右搖桿
    public delegate void AxisButtonHandle(bool left, bool right, bool up, bool down);
    public static AxisButtonHandle OnRightAxisDownHandle;//右按下
    public static AxisButtonHandle OnLeftAxisDownHandle;//左按下
    public static AxisButtonHandle OnRightAxisUpHandle;//右弹起
    public static AxisButtonHandle OnLeftAxisUpHandle;//左弹起

    public Mouse mouse;
    public Vector3 startVec;
    public float moveSpeedMin = 1.5f;
    public float moveSpeedMax = 5f;
    private Vector3 lastPos;
    private MouseControlBase mouseControlBase;
    static MouseModelManager single;
    private float curSpeed = 1;

    private bool isInit = false;

    PointerEventData m_InputPointerEvent;
    StandaloneInputModule _standaloneInputModule;



    public static MouseModelManager INSTANCE
    {
        get
        {
            // Unity's overloaded bool check makes a destroyed instance read as null, not a
            // dangling reference.
            if (!single)
            {
                return null;
            }
            return single;
        }
    }


    void Awake()
    {

        // The last instance to wake becomes the singleton, even on touch platforms where Init then
        // deactivates it.
        single = this;
        Init();
    }

    private void Init()
    {
        // Touch platforms have no gamepad cursor: the object deactivates right after registering.
        if (EgoInputManager.Current is EgoTouchInput)
        {
            this.gameObject.SetActive(false);
            return;
        }

        mouseControlBase = new MouseControlPC();
        mouseControlBase.OnLeftAxisDownHandle = OnLeftAxisDown;
        mouseControlBase.OnLeftAxisUpHandle = OnLeftAxisUp;
        mouseControlBase.OnRightAxisDownHandle = OnRightAxisDown;
        mouseControlBase.OnRightAxisUpHandle = OnRightAxisUp;
        // isInit stays false on touch platforms, which HiddenMouse uses to skip the cursor there.
        isInit = true;
    }

    private void Update()
    {

        if (mouseControlBase == null)
        {
            return;
        }

        // Speed is chosen before the move that uses it.
        SetMouseSpeed();
        MoveMouse();
        PressConfirmButton();
        MoveScreen();
        mouseControlBase.Update();
    }

    /// <summary>
    /// 设置鼠标速度
    /// </summary>
    private void SetMouseSpeed()
    {
        if (mouseControlBase == null)
        {
            return;
        }
        if (mouseControlBase.isButton(PlatformButton.L1) || mouseControlBase.isButton(PlatformButton.R1))
        {
            // Holding L1 or R1 (K on the keyboard) switches to the fast speed for this frame.
            curSpeed = moveSpeedMax;
        }
        else
        {
            curSpeed = moveSpeedMin;
        }
    }

    /// <summary>
    /// 鼠标移动
    /// </summary>
    private void MoveMouse()
    {
        var v = mouseControlBase.GetButtonLeftAxisValue();

        // A resting stick leaves the cursor where it is and keeps it hidden if it is hidden.
        if (v == Vector2.zero)
        {
            return;
        }

        // Scaled by frame time: a full deflection of (1, 0) at speed 5 with a 0.02 s frame moves
        // the cursor 0.1 units to the right.
        v = v * curSpeed * Time.deltaTime;
        // Any movement reveals the cursor, which also hides the system cursor.
        mouse.Show();
        mouse.ToMove(v);
    }

    /// <summary>
    /// 移动游戏视角
    /// </summary>
    private void MoveScreen()
    {
        var direction = mouseControlBase.GetButtonRightAxisValue();
        if (OnRightAxisHandle != null)
        {
            // Sent every frame, including the zero vector while the stick rests.
            OnRightAxisHandle(direction);
        }
    }

    /// <summary>
    /// 按下确认键
    /// </summary>
    private void PressConfirmButton()
    {

    }

    public Vector3 WorldToScreenPoint()
    {
        // Returns the cursor object's transform position unchanged, with no camera conversion.
        return mouse.transform.position;
    }

    private void LateUpdate()
    {
        if (mouseControlBase != null)
        {
            mouseControlBase.OnLateUpdateHandle();
        }
    }

#region 提供给外部使用

    public static Vector3 MousePosition(Vector3 defaultValue)
    {
        if (INSTANCE == null)
        {
            return defaultValue;
        }

        // A hidden cursor defers to the real pointer position passed in.
        if (!INSTANCE.mouse.IsShow)
        {
            return defaultValue;
        }
        return INSTANCE.WorldToScreenPoint();

    }

    public static void HiddenMouse()
    {
        if (INSTANCE == null)
        {
            return;
        }
        if (!INSTANCE.isInit)
        {
            return;
        }
        INSTANCE.mouse.Hidden();
    }

    public static bool IsKeyDown(PlatformButton button)
    {
        if (INSTANCE == null)
        {
            return false;
        }

        // Gamepad buttons count only while the virtual cursor is visible, so they don't click
        // while the real mouse is in use.
        return INSTANCE.mouse != null && INSTANCE.mouse.IsShow &&  INSTANCE.mouseControlBase != null && INSTANCE.mouseControlBase.isButtonDown(button);
    }

    public static bool IsKeyUp(PlatformButton button)
    {
        if (INSTANCE == null)
        {
            return false;
        }

        return INSTANCE.mouse != null && INSTANCE.mouse.IsShow && INSTANCE.mouseControlBase != null && INSTANCE.mouseControlBase.isButtonUp(button);
    }

    public static bool IsKey(PlatformButton button)
    {
        if (INSTANCE == null)
        {
            return false;
        }

        return INSTANCE.mouse != null && INSTANCE.mouse.IsShow && INSTANCE.mouseControlBase != null && INSTANCE.mouseControlBase.isButton(button);
    }
    #endregion


    /// <summary>
    /// Gamepad A state, read by BaseInputMouseModle as the left mouse button.
    /// </summary>
    public static bool KeyDown
    {
        get
        {
            return IsKeyDown(PlatformButton.A);
        }
    }

    public static bool KeyUp
    {
        get {
            return IsKeyUp(PlatformButton.A);
        }
    }

    public static bool Key
    {
        get
        {
            return IsKey(PlatformButton.A);
        }
    }

#region  内部调用

    /// <summary>
    /// Relays the controller's down and up edges to the matching static handlers, skipping any with
    /// no subscribers.
    /// </summary>
    private void OnRightAxisDown(bool left, bool right, bool up, bool down)
    {
        if (OnRightAxisDownHandle != null)
        {
            OnRightAxisDownHandle(left, right, up, down);
        }
    }

    private void OnLeftAxisDown(bool left, bool right, bool up, bool down)
    {
        if (OnLeftAxisDownHandle != null)
        {
            OnLeftAxisDownHandle(left, right, up, down);
        }
    }

    private void OnRightAxisUp(bool left, bool right, bool up, bool down)
    {
        if (OnRightAxisUpHandle != null)
        {
            OnRightAxisUpHandle(left, right, up, down);
        }
    }

    private void OnLeftAxisUp(bool left, bool right, bool up, bool down)
    {
        if (OnLeftAxisUpHandle != null)
        {
            OnLeftAxisUpHandle(left, right, up, down);
        }
    }
#endregion

}

/// <summary>
/// 触摸的数据
/// </summary>
public class MouseTouch
{
   



}
