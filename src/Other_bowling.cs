/*
 * Holds a reference to a DynamicObject and has no behaviour of its own.
 */
using UnityEngine;

public class Other_bowling : MonoBehaviour
{
    public DynamicObject dynamicObject;
}
