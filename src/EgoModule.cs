/*
 * Component whose Init forwards to an overridable setup hook for subclasses.
 */
using Prinebex;

public class EgoModule: BaseObject
{
	public void Init() {
		OnInitHandle();
	}

	protected virtual void OnInitHandle() {}
}
