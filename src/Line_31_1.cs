/*
 * A line piece whose LookAt turns its forward axis toward a target transform.
 */
using UnityEngine;

public class Line_31_1 : MonoBehaviour
{
    public Transform ch;

    internal void LookAt(Transform target)
    {
        transform.LookAt(target);
    }
}
