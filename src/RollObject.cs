using UnityEngine;

/// <summary>
/// A digit drum. index is the cell shown, 0 to count - 1, wrapping. A drag (AddSize) steps it as
/// the drum passes half a cell, so index is always the nearest cell; OnEnd drops the leftover
/// offset and raises End. Last/Next step one cell from code and raise the same events as a drag.
/// </summary>
public class RollObject : BaseObject
{
	public enum RollObjectEventType
	{
		End,
		Last,
		Next,
	}

	public delegate void RollHandle(RollObjectEventType eventType);

	public event RollHandle OnRollObjectEvent;

	public int index;
	public int count = 10;
	/// <summary>
	/// The vertical drag distance of one cell, in world units.
	/// </summary>
	public float cellSize = 1f;
	/// <summary>
	/// Optional strip moved up by cellSize per index, following the drag in between.
	/// </summary>
	public Transform content;

	private float offset;

	protected override void OnAwake()
	{
		base.OnAwake();
		UpdateContent();
	}

	/// <summary>
	/// Adds a drag; only the vertical part counts, upwards is Next. With cellSize 1, +0.6 steps
	/// once and leaves -0.4.
	/// </summary>
	public void AddSize(Vector2 size)
	{
		if (cellSize <= 0)
		{
			return;
		}
		offset += size.y;
		while (offset > cellSize / 2)
		{
			offset -= cellSize;
			Step(1, RollObjectEventType.Next);
		}
		while (offset < -cellSize / 2)
		{
			offset += cellSize;
			Step(-1, RollObjectEventType.Last);
		}
		UpdateContent();
	}

	/// <summary>
	/// A vertical drag given as a number (NumberRollInput's drag change).
	/// </summary>
	public void AddSize(float size)
	{
		AddSize(new Vector2(0, size));
	}

	public void OnEnd()
	{
		offset = 0;
		UpdateContent();
		Raise(RollObjectEventType.End);
	}

	public void Last()
	{
		Step(-1, RollObjectEventType.Last);
		UpdateContent();
	}

	public void Next()
	{
		Step(1, RollObjectEventType.Next);
		UpdateContent();
	}

	private void Step(int dir, RollObjectEventType eventType)
	{
		index = GameUtils.LoopIndex(index + dir, count);
		Raise(eventType);
	}

	private void Raise(RollObjectEventType eventType)
	{
		if (OnRollObjectEvent != null)
		{
			OnRollObjectEvent(eventType);
		}
	}

	private void UpdateContent()
	{
		if (content == null)
		{
			return;
		}
		Vector3 pos = content.localPosition;
		pos.y = index * cellSize + offset;
		content.localPosition = pos;
	}
}
