namespace Prinebex
{
	/// <summary>
	/// Data registered with a BaseSaveData (RegisterSubData): told when it is attached and around every
	/// save and load of a slot. SubSaveData is the ready-made implementation.
	/// </summary>
	public interface ISubSaveData
	{
		bool IsDirty { get; }
		void Internal_Init(BaseSaveData owner);
		void Internal_SaveDataBefore(string slotName);
		void Internal_SaveDataAfter(string slotName);
		void Internal_LoadDataAfter(string slotName);
	}
}
