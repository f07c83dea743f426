/// <summary>
/// Input part of GameController.
/// </summary>
public interface IInputController
{
	void InputUpdate();
}
