/// <summary>
/// Item part of GameController: the selected held item.
/// </summary>
public interface IItemController
{
	ItemData SelectItem { get; set; }
}
