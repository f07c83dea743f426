/*
 * Forwards the primary mouse button or touch to 2D colliders. Each press, held frame and release
 * raycasts at the pointer and calls the matching hit interface on the collider it finds.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
    

    /// <summary>
    /// A press, each held frame and the release reach the collider under the pointer.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // On a press frame both the down and the held checks pass, so the target gets
            // OnHitDown and then OnHit.
            Hit(OnHitDown);
        }
        if (Input.GetMouseButton(0))
        {
            Hit(OnHit);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Hit(OnHitUp);
        }
    }

    void Hit(System.Action<RaycastHit2D> action)
    {
        Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A zero-direction raycast returns the collider that contains the point.
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos2D.x, mousePos2D.y), Vector2.zero);
        if (hit.collider != null)
        {
            action(hit);

        }
        // Runs after every raycast, hit or not, so the selection is cleared on each press, held
        // frame and release.
        GameController.UnSelectItem();
    }

    void OnHitDown(RaycastHit2D hit)
    {
        IHitDownTarget hitTouchTarget = hit.collider.GetComponent<IHitDownTarget>();
        if (hitTouchTarget != null)
        {
            hitTouchTarget.OnHitDown(hit.point);
        }
    }

    static void OnHit(RaycastHit2D hit)
    {
        IHitTarget hitTouchTarget = hit.collider.GetComponent<IHitTarget>();
        if (hitTouchTarget != null)
        {
            hitTouchTarget.OnHit(hit.point);
        }
    }

    static void OnHitUp(RaycastHit2D hit)
    {
        IHitUpTarget hitTouchTarget = hit.collider.GetComponent<IHitUpTarget>();
        if (hitTouchTarget != null)
        {
            hitTouchTarget.OnHitUp(hit.point);
        }
    }
}
