/// <summary>
/// An object that GameController.UnlockGame can unlock by its id.
/// </summary>
public interface IUnLockObject
{
	string GetObjectId();
	void UnLock();
}
