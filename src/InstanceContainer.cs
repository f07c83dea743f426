/*
 * Extends the prefab container with a list of spawned instances bound to data items. SetDatas
 * matches the instance list to a data list and passes each item to its instance through OnSetData.
 * AddData spawns one more instance. Clear and RemoveObject destroy GameObjects and keep the list
 * in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class InstanceContainer<T, D> : BaseContainer<T> where T : Component
{
	public List<T> Objects
	{
		get
		{
			return objects;
		}
		set
		{
			objects = value;
		}
	}
	[SerializeField]
	private List<T> objects = new List<T>();
	public void SetDatas(IList<D> datas)
	{
		// The loop below indexes datas by the instance count, so objects must not end up longer
		// than datas.
		GameUtils.SetInstancesNumber(objects, prefab, datas.Count, parent);
		for (int i = 0; i < objects.Count; i++)
		{
			OnSetData(objects[i], datas[i], i);
		}
	}
	/// <summary>
	/// The indexed hook forwards to the two-argument hook, so a subclass can override either one.
	/// </summary>
	protected virtual void OnSetData(T t, D d, int index)
	{
		OnSetData(t, d);
	}
	public virtual T AddData(D data)
	{
		T instance = CreateInstance();
		Objects.Add(instance);
		OnSetData(instance, data, Objects.Count - 1);
		return instance;
	}
	public T GetRandomItem()
	{
		return Objects.GetRandom();
	}
	protected virtual void OnSetData(T item, D data) { }
	public void Clear()
	{
		foreach (var v in Objects)
		{
			GameObject.Destroy(v.gameObject);
		}
		Objects.Clear();
	}
	public int Cout
	{
		get
		{
			return Objects.Count;
		}
	}

	/// <summary>
	/// 移除为true的对象
	/// </summary>
	/// <param name="match"></param>
	public void RemoveObject(System.Predicate<T> match)
	{
		// RemoveAll calls the predicate once per item and destroys each matching GameObject as
		// that item is dropped from the list.
		Objects.RemoveAll(item =>
		{
			var result = match(item);
			if (result)
			{
				GameObject.Destroy(item.gameObject);
			}
			return result;
		});
	}
	public void SetActive(bool active)
	{
		parent.gameObject.SetActive(active);
	}
}
