/*
 * A gamepad-driven on-screen cursor: moves its transform by a delta, keeps its local position
 * inside the rectangle spanned by two corner markers, and swaps visibility with the system cursor.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
    public enum MouseState
    {
        NONE,
        HIDDEN,
        DISPLAY,
    }

    private MouseState mouseState = MouseState.NONE;
    public RectTransform limtLeftUP;
    public RectTransform limtRightBottom;
    public void SetPosition(Vector3 pos)
    {
        gameObject.transform.position = pos;
    }

    public void ToMove(Vector3 moveValue)
    {

        var pos = this.transform.position;
        pos += moveValue;
        this.transform.position = pos;

        // Clamping works in local space after the world move, so the corner markers and the cursor
        // need the same parent for the bounds to line up.
        var localPos = this.transform.localPosition;

        if (limtLeftUP == null || limtRightBottom == null)
        {
            return;
        }

      
        Vector2 limtLT = limtLeftUP.localPosition;
        Vector2 limtRD  = limtRightBottom.localPosition;


        // With corners (-100, 50) and (100, -50), a local position of (120, -70) clamps to (100,
        // -50); the left-up corner supplies the minimum x and the maximum y.
        localPos.x = localPos.x < limtLT.x ? limtLT.x : localPos.x;
        localPos.x = localPos.x > limtRD.x ? limtRD.x : localPos.x;
        localPos.y = localPos.y > limtLT.y ? limtLT.y : localPos.y;
        localPos.y = localPos.y < limtRD.y ? limtRD.y : localPos.y;


        transform.localPosition = localPos;
    }

    public void Show() {
        mouseState = MouseState.DISPLAY;
        UpdateMouseState();
    }
    public void Hidden()
    {
        mouseState = MouseState.HIDDEN;
        UpdateMouseState();
    }

    void UpdateMouseState()
    {
        var isFlag = mouseState == MouseState.DISPLAY;

        // Showing the cursor object hides the system cursor and hiding it does the reverse; Hidden
        // also deactivates this GameObject.
        Cursor.visible = !isFlag;
        
        gameObject.SetActive(isFlag);
    }

    public bool IsShow
    {
        get
        {
            return mouseState == MouseState.DISPLAY;
        }

   
    }
}
