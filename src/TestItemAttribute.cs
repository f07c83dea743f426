/*
 * Empty PropertyAttribute that carries no data and can serve as a field marker.
 */
using UnityEngine;

public class TestItemAttribute : PropertyAttribute
{
}
