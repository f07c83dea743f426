using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out copies of a prefab in a columns x rows grid under this transform. Cell (x, y) sits at
/// local (x * spacing.x, -y * spacing.y): x runs right and y runs down, and cells are created row by
/// row. T is the component looked up on each cell, or GameObject for the cell itself.
/// </summary>
public class EgoInstanceList<T> : BaseObject where T : Object
{
	public GameObject prefab;
	public int columns = 1;
	public int rows = 1;
	public Vector2 spacing = Vector2.one;

	/// <summary>
	/// The cells row by row (index y * columns + x). Serialized so that a grid built beforehand is
	/// kept; ReCreat replaces it.
	/// </summary>
	[SerializeField]
	protected List<GameObject> cells = new List<GameObject>();

	/// <summary>
	/// Destroys the cells made before, then makes every cell: SetGameObject registers it,
	/// IsCreated follows, and CreatComplete runs once at the end.
	/// </summary>
	public void ReCreat()
	{
		ReadyCreat();
		foreach (GameObject old in cells)
		{
			if (old != null && old != prefab)
			{
				old.SetActive(false);
				Destroy(old);
			}
		}
		cells.Clear();
		for (int i = 0; i < columns * rows; i++)
		{
			cells.Add(null);
		}
		for (int y = 0; y < rows; y++)
		{
			for (int x = 0; x < columns; x++)
			{
				GameObject obj = Instantiate(prefab, transform);
				obj.name = prefab.name + "_" + x + "_" + y;
				obj.transform.localPosition = new Vector3(x * spacing.x, -y * spacing.y, 0);
				obj.SetActive(true);
				SetGameObject(obj, x, y);
				IsCreated(obj, x, y);
			}
		}
		CreatComplete();
	}

	/// <summary>
	/// Builds the grid when it starts, unless one was built beforehand.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		if (cells.Count == 0)
		{
			ReCreat();
		}
	}

	protected virtual void ReadyCreat()
	{
	}

	public virtual void SetGameObject(GameObject obj, int x, int y)
	{
		cells[y * columns + x] = obj;
	}

	protected virtual void IsCreated(GameObject obj, int x, int y)
	{
	}

	protected virtual void CreatComplete()
	{
	}

	/// <summary>
	/// The cell's T, or null outside the grid.
	/// </summary>
	public T GetGameObject(int x, int y)
	{
		if (CheckOutSide(new EgoPoint2(x, y)) || y * columns + x >= cells.Count)
		{
			return null;
		}
		GameObject obj = cells[y * columns + x];
		if (obj == null)
		{
			return null;
		}
		if (typeof(T) == typeof(GameObject))
		{
			return (object)obj as T;
		}
		return obj.GetComponent(typeof(T)) as T;
	}

	public T GetGameObject(EgoPoint2 index)
	{
		return GetGameObject(index.x, index.y);
	}

	public EgoPoint2 GetIndexByPosition(Vector3 worldPos)
	{
		return GetIndexByPosition(worldPos, false);
	}

	/// <summary>
	/// The index of the nearest cell to a world point. Unclamped, it may lie outside the grid
	/// (see CheckOutSide); with clamp it is moved to the nearest valid cell.
	/// </summary>
	public EgoPoint2 GetIndexByPosition(Vector3 worldPos, bool clamp)
	{
		Vector3 local = transform.InverseTransformPoint(worldPos);
		int x = spacing.x != 0 ? Mathf.RoundToInt(local.x / spacing.x) : 0;
		int y = spacing.y != 0 ? Mathf.RoundToInt(-local.y / spacing.y) : 0;
		if (clamp)
		{
			x = Mathf.Clamp(x, 0, columns - 1);
			y = Mathf.Clamp(y, 0, rows - 1);
		}
		return new EgoPoint2(x, y);
	}

	public bool CheckOutSide(EgoPoint2 index)
	{
		return index.x < 0 || index.x >= columns || index.y < 0 || index.y >= rows;
	}
}
