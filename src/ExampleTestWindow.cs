/*
 * Example window that shows the first two arguments passed to it, as strings, in two labels and
 * closes on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleTestWindow : EgoWindow
{
    public Text labelA;
    public Text labelB;

    public void ClickClose()
    {
        CloseScreen();
    }

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);
        // With fewer than two arguments the labels keep their previous text.
        if (arg.Length >= 2)
        {
            labelA.text = "传递参数1:" + (string)arg[0];
            labelB.text = "传递参数2:" + (string)arg[1];
        }
    }
}
