/*
 * MonoBehaviour with no members of its own.
 */
using UnityEngine;

public class Ship_cc20 : MonoBehaviour
{
     
}
