/*
 * Locks scene input while this component is enabled and reopens it when the component is disabled.
 */
using UnityEngine;

public class SceneInputLock : MonoBehaviour
{
    private void OnEnable()
    {
        GameController.OpenSceneInput = false;
    }

    private void OnDisable()
    {
        GameController.OpenSceneInput = true;
    }
}
