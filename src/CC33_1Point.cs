/*
 * Declares a component with no members of its own; all its behaviour comes from BaseObject.
 */
using UnityEngine;

public class CC33_1Point : BaseObject
{
}
