/*
 * Draws the feedback for the LineGame_31_1 on the same GameObject. Each new segment becomes a
 * Line_31_1 instance placed at the first point and aimed at the second. A wrong pattern spawns an
 * effect at every used point and destroys all lines. A right one sets "c31_suitcase" to "act" and
 * invokes actionEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class Main_C31_1 : MonoBehaviour
{
    LineGame_31_1 lineGame_31_1;

    public GameObject effectPrefab;
    public Line_31_1 line_31_1Prefab;
    public ActionEvent actionEvent;

    public List<Line_31_1> lineList = new List<Line_31_1>();

    void Awake()
    {
        lineGame_31_1 = GetComponent<LineGame_31_1>();
        // Subscribed in Awake so the handlers are in place before any input; OnDestroy removes
        // them.
        lineGame_31_1.OnAddInputPassword += LineGame_31_1_OnAddInputPassword;
        lineGame_31_1.OnEndInputPassword += LineGame_31_1_OnEndInputPassword;
    }

    void OnDestroy()
    {
        lineGame_31_1.OnAddInputPassword -= LineGame_31_1_OnAddInputPassword;
        lineGame_31_1.OnEndInputPassword -= LineGame_31_1_OnEndInputPassword;
    }

    private void LineGame_31_1_OnEndInputPassword(List<Posi_31_1> posiList, EndInputPasswordType endInputPasswordType)
    {
        switch (endInputPasswordType)
        {
            case EndInputPasswordType.Success:
                {
                    //解锁成功
                    GameController.SetDynamicCondition("c31_suitcase", "act");
                    actionEvent.Invoke();
                }
                break;

            case EndInputPasswordType.Error:
                {
                    foreach (var item in posiList)
                    {
                        // Spawns one effect per used point, parented to this object.
                        var effect = Instantiate(effectPrefab, transform);
                        effect.transform.position = item.transform.position;
                    }
                    // The predicate destroys each line and returns true, so the list is emptied in
                    // the same pass.
                    lineList.RemoveAll(item =>
                    {
                        Destroy(item.gameObject);
                        return true;
                    });
                }
                break;
        }
    }

    private void LineGame_31_1_OnAddInputPassword(Posi_31_1 arg1, Posi_31_1 arg2)
    {
        // The line is parented here and kept in lineList so an error can remove it.
        var line = Instantiate(line_31_1Prefab, transform);
        line.transform.position = arg1.transform.position;
        line.LookAt(arg2.transform);
        lineList.Add(line);
    }
}
