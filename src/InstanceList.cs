/*
 * GameObject form of the generic instance list, also run in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InstanceList: EgoInstanceList<GameObject> 
{

}
