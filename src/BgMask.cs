/*
 * On start, spawns two child copies of bgMsk, 10.4 units above and below this object and one unit
 * further along z.
 */
using UnityEngine;
using DG.Tweening;

public class BgMask : MonoBehaviour
{
    public Transform bgMsk;
    void Start()
    {


        Vector3 offset = transform.position + Vector3.forward;
        Instantiate(bgMsk, Vector3.up * 10.4f + offset, Quaternion.identity, transform);
        Instantiate(bgMsk, Vector3.down * 10.4f + offset, Quaternion.identity, transform);
    }

}
