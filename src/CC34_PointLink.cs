/*
 * Draws one line between two puzzle nodes, and through Link makes them neighbours of each other.
 * Update resets both line ends every frame, so the line follows the nodes as they bob and glide.
 */
using UnityEngine;

public class CC34_PointLink : BaseObject
{
    public LineRenderer lineRenderer;
    CC34_PointLinkData data;
    public Animator lineAnimation;

    public void PlayEndAnimation()
    {
        // The line's Animator runs only once it is enabled here at the end of the puzzle.
        lineAnimation.enabled = true;
    }

    public void Link(CC34_PointLinkData data)
    {
        data.A.linkObjects.Add(data.B);
        data.B.linkObjects.Add(data.A);
        this.data = data;
    }

    private void Update()
    {
        // Nothing is drawn until Link has supplied data.
        if (data != null)
        {
            lineRenderer.SetPositions(new Vector3[]{
                data.A.Position,
                data.B.Position
            });
        }
    }
}
