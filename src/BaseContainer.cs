/*
 * Clones the prefab under the parent transform on request, and the true/false operators let a
 * container be used directly in conditions as a null test.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseContainer<T> where T : Component
{
	[Tooltip("需要创建的预制")]
	public T prefab;
	[Tooltip("创建到的父级")]
	public Transform parent;

	public T CreateInstance()
	{
		return GameObject.Instantiate(prefab, parent);
	}
	public static bool operator true(BaseContainer<T> baseContainer)
	{
		return baseContainer != null;
	}
	public static bool operator false(BaseContainer<T> baseContainer)
	{
		return baseContainer == null;
	}
}
