/*
 * Sets a uniform local scale from one float, so 2 gives (2, 2, 2).
 */
using UnityEngine;

public class SizeEffect : MonoBehaviour
{
    public void ChangeSize(float size)
    {
        transform.localScale = Vector3.one * size;
    }
}
