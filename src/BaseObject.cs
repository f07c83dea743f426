using UnityEngine;

/// <summary>
/// Base of the project's behaviours. Awake and Start stay private, so a subclass that declares its
/// own Awake or Start replaces them as Unity does; the hooks below are what subclasses override.
/// OnEnable, OnDisable and OnDestroy are the Unity messages themselves.
/// </summary>
public class BaseObject : MonoBehaviour
{
	/// <summary>
	/// Set once OnStart has run.
	/// </summary>
	protected bool isStarted { get; private set; }

	private void Awake()
	{
		// OnReadyAwake runs first, so setup such as EgoManager.Current is in place for OnAwake.
		OnReadyAwake();
		OnAwake();
	}

	private void Start()
	{
		OnStart();
		isStarted = true;
	}

	private void OnDrawGizmos()
	{
		OnGizmosHandle();
	}

	protected virtual void OnReadyAwake(){}

	protected virtual void OnAwake(){}

	protected virtual void OnStart(){}

	protected virtual void OnEnable(){}

	protected virtual void OnDisable(){}

	protected virtual void OnDestroy(){}

	protected virtual void OnGizmosHandle(){}
}
