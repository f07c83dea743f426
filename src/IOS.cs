/*
 * Declares an empty class named IOS with no members or behaviour.
 */
using UnityEngine;

public class IOS
{
}
