/*
 * Base for trigger nodes: TurnOn and TurnOff check CanTurnOn or CanTurnOff, update isTurnOn at
 * once, cancel pending handlers, then run TurnOnHandle or TurnOffHandle immediately or after the
 * configured delay. Subclasses put their work in the handlers and call the base version, which
 * keeps hasTurnOn in step.
 */
using UnityEngine;

/// <summary>
/// 触发器节点基类
/// </summary>
public class TriggerObject : BaseObject {
    [Header("TriggerObject")]
    /// <summary>
    /// 开启触发后延迟这个时间执行真正的逻辑
    /// </summary>
    public float turnOnDelay;
    /// <summary>
    /// 开启关闭后延迟这个时间执行真正的逻辑
    /// </summary>
    public float turnOffDelay;
    /// <summary>
    /// 是否允许被多次执行的turnOn
    /// </summary>
    public bool multiTurnOn = false;
    /// <summary>
    /// 是否允许被多次执行的turnOff
    /// </summary>
    public bool multiTurnOff = false;

    /// <summary>
    /// 用于记录是否启用的状态
    /// </summary>
    protected bool isTurnOn = false;
    /// <summary>
    /// 用记记录是否启动过的状态
    /// </summary>
    protected bool hasTurnOn = false;

    public void TurnOn(){
        if (!CanTurnOn) return;
        ReadyTurnOn();
        isTurnOn = true;
        // Cancelling both pending handlers means the latest call wins: a TurnOff during a delayed
        // TurnOn stops that TurnOn from ever running.
        DeleteInvokes();
        if(TurnOnDelay > 0) {
            // Invoke schedules by method name, so renaming the handlers breaks the delayed path.
            Invoke("TurnOnHandle", TurnOnDelay);
        }else{
            TurnOnHandle();
        }
    }

    public void TurnOff(){
        if (!CanTurnOff) return;
        ReadyTurnOff();
        isTurnOn = false;
        DeleteInvokes();
        if(TurnOffDelay > 0) {
            Invoke("TurnOffHandle", TurnOffDelay);
        }else{
            TurnOffHandle();
        }
    }

    protected void DeleteInvokes() {
        CancelInvoke("TurnOnHandle");
        CancelInvoke("TurnOffHandle");
    }

    /// <summary>
    /// 用于快速变换。如果开启了就关闭，如果关闭了就开启
    /// </summary>
    public void Flip() {
        // Uses isTurnOn, which changes at call time even while a delayed handler is still waiting.
        if (isTurnOn) {
            TurnOff();
        }else {
            TurnOn();
        }
    }

    protected virtual void ReadyTurnOn(){}
    protected virtual void ReadyTurnOff(){}
    
    protected virtual void TurnOnHandle() {
        hasTurnOn = true;
    }

    protected virtual void TurnOffHandle() {
        hasTurnOn = false;
    }

    public bool IsTurnOn {
        get{
            return isTurnOn;
        }
    }

    public bool HasTurnOn {
        get{
            return hasTurnOn;
        }
    }

    protected virtual bool CanTurnOn {
        get{
            if (multiTurnOn) return true;
            // Without multiTurnOn, a turn on is refused while on and also while hasTurnOn is still
            // true; for example, with turnOffDelay 2, a TurnOn one second after TurnOff is refused
            // because TurnOffHandle has not yet cleared hasTurnOn.
            if (hasTurnOn) return false;
            if (isTurnOn) return false;
            return true; 
        }
    }

    protected virtual bool CanTurnOff {
        get {
            if (multiTurnOff) return true;
            if (!isTurnOn) return false;
            return true;
        }
    }

    protected virtual float TurnOnDelay {
        get { return turnOnDelay; }
    }

    protected virtual float TurnOffDelay {
        get { return turnOffDelay; }
    }
}
