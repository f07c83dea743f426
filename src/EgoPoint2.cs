using System;

/// <summary>
/// A cell index in a 2-D grid.
/// </summary>
[Serializable]
public struct EgoPoint2
{
	public int x;
	public int y;

	public EgoPoint2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public int IntX
	{
		get { return x; }
	}

	public int IntY
	{
		get { return y; }
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}
}
