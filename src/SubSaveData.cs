/*
 * Base implementation of ISubSaveData: the owning BaseSaveData calls the Internal_ methods, which
 * store the owner and forward to empty virtual hooks for init, before save, after save and after
 * load. Subclasses override the hooks and use Owner, SaveNow and the Newtonsoft.Json helpers.
 */
using UnityEngine;
using Prinebex;

/// <summary>
/// 可注册到存档的数据对象不需要继承这个类，但是为了方便会提供一些接口用方便信号发出和使用
/// </summary>
public class SubSaveData:ISubSaveData
{
    #region 成员变量
    /// <summary>
    /// 判断是否是Dirty状态
    /// </summary>
    private bool isDirty;
    /// <summary>
    /// 存档数据管理类
    /// </summary>
    private BaseSaveData owner;
    #endregion
    #region 属性定义
    public virtual bool IsDirty
    {
        get { return isDirty; }
    }

    public BaseSaveData Owner
    {
        get
        {
            return owner;
        }
    }
    #endregion
    #region 核心方法
    public void Internal_Init(BaseSaveData owner)
    {
        // Owner is set before OnInitHandle runs; SaveNow and any hook that uses Owner depend on
        // this call having happened.
        this.owner = owner;
        OnInitHandle();
    }

    public void Internal_SaveDataBefore(string slotName)
    {
        OnSaveBeforeHandle(slotName);
    }

    public void Internal_SaveDataAfter(string slotName)
    {
        OnSaveAfterHandle(slotName);
    }

    public void Internal_LoadDataAfter(string slotName)
    {
        OnLoadAfterHandle(slotName);
    }
    #endregion
    #region 便捷方法
    protected virtual void OnInitHandle()
    {
    }

    protected virtual void OnSaveBeforeHandle(string slotName)
    {

    }

    protected virtual void OnSaveAfterHandle(string slotName)
    {

    }

    protected virtual void OnLoadAfterHandle(string slotName)
    {

    }

    public void SetDirty()
    {
        SetDirty(true);
    }

    public void SetDirty(bool dirty)
    {
        // Only records the flag; nothing here clears it or saves because of it.
        isDirty = dirty;
    }

    public void SaveNow()
    {
        Owner.SaveDataNow();
    }

    public string ToJson(object data) {
        // Serializes with JsonConvert's default settings.
        return Newtonsoft.Json.JsonConvert.SerializeObject(data);
    }

    public T FromJson<T>(string json) {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
    }
    #endregion
}
