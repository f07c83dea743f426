/// <summary>
/// The view of the selected held item that GameController drives.
/// </summary>
public interface IItemDisplayUI
{
	bool IsSelect { get; }
	void Display(ItemData item);
	void UnSelect();
}
