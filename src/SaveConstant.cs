public class SaveConstant
{
    /// <summary>
    /// 自动存档保存槽的文件名称
    /// </summary>
    public const string AUTO_SAVE_SLOT_NAME = null;
}
