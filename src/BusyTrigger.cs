using UnityEngine;

/// <summary>
/// 一个忙监听类。这个类不能被连续触发多次
/// 可以监听到这个对象上一次使用究竟是Turn on结束的还是turn off结束的，并且能够指挥不同的逻辑
/// </summary>
public class BusyTrigger:TriggerObject{
    /// <summary>
    /// 这个表示buy的可表示状态，当且仅当上一次状态是turn on完成时这个变量时true，在之后的turn off时变量才会改变
    /// </summary>
    private bool isBusy = false;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        // True only while the last handle that ran was TurnOn; with a delay it changes when the
        // delayed handle runs.
        isBusy = true;
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        isBusy = false;
    }

    public bool IsBusy {
        get { return isBusy; }
    }
}
