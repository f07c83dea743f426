/*
 * At start, picks afterTriggers when fromLevel is set and equals
 * LevelControlModule.instance.LastLevel, and beforeTriggers otherwise, so an empty fromLevel
 * always chooses beforeTriggers; without a LevelControlModule instance neither array fires.
 */
using UnityEngine;

/// <summary>
/// 根据是来自另一个场景选择不同的入场触发器
/// </summary>
public class TriggerFromLevel : BaseObject {
    /// <summary>
    /// 入口点
    /// </summary>
    [Level]
	public string fromLevel;
	/// <summary>
	/// 新关卡才执行的触发器
	/// </summary>
	public TriggerObject[] beforeTriggers;
	/// <summary>
	/// 从指定关卡进来执行的触发器
	/// </summary>
	public TriggerObject[] afterTriggers;

    protected override void OnStart(){
        base.OnStart();
        if (LevelControlModule.instance != null){
        	if (!string.IsNullOrEmpty(fromLevel) && LevelControlModule.instance.LastLevel == fromLevel){
				EgoTool.TurnTriggers(afterTriggers, true);
        	}else{
				EgoTool.TurnTriggers(beforeTriggers, true);
			}
        }
    }
}
