/*
 * Loads the scene named by level when turned on, either at once or after a light-to-dark
 * transition through EgoManager.Current; subclasses override OnChangeHandle to change what the
 * switch does.
 */
using UnityEngine;
using Prinebex;

/// <summary>
/// 用于Level切换的触发器
/// </summary>
public class GotoLevelTrigger : TriggerObject {
    /// <summary>
    /// 用于设置场景切换动画
    /// </summary>
    public bool useEffect = true;
    /// <summary>
    /// 设置场景切换动画持续时间
    /// </summary>
    public float effectDuration = 0.5f;
    /// <summary>
    /// 切换目标场景
    /// </summary>
    [Level]
    [Header("属性")]
    public string level;
    /**----------------------------------核心部分---------------------------------*/
    protected override void TurnOnHandle() {
        base.TurnOnHandle();
        if (useEffect) {
			// FadeOut is passed as the callback, so the trigger turns itself off before the level
			// change.
			EgoManager.Current.LightToDark (effectDuration, FadeOut);
        } else {
            Change();
        }
    }

    public void FadeOut() {
        TurnOff();
        Change();
    }

    void Change() {
        OnChangeHandle();
    }

    protected virtual void OnChangeHandle() {
        // An empty level leaves the scene as it is.
        if (!string.IsNullOrEmpty(level)) {
            EgoManager.Current.GotoLevel(level);
        }
    }
}
