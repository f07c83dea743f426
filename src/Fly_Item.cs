/*
 * Component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class Fly_Item : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
