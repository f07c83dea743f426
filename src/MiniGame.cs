/*
 * A DynamicObject subtype that declares no members of its own.
 */
using UnityEngine;

public class MiniGame : DynamicObject
{
}
