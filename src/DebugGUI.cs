/*
 * Holds fields only: two ints, an enum of four choices and two GUIStyles, with no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugGUI : MonoBehaviour
{
    int addItemID;
    int selectScene;
    public enum OpenItem
    {
        not,
        item,
        scene,
        tool
    }
    public GUIStyle style;
    public GUIStyle title;
}
