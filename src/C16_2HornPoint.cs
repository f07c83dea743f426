/// <summary>
/// Reflector that turns a beam between its two configured openings. A beam travelling in some
/// direction enters from the opposite side; entering at reflexOne sends it out through reflexTwo,
/// and the reverse. Any other entry gives None. With reflexOne Left and reflexTwo Up, a beam moving
/// Right enters from Left and leaves Up.
/// </summary>
public class C16_2HornPoint : C16_2Point
{
    public C16_2PointDirection reflexOne;
    public C16_2PointDirection reflexTwo;

    public override C16_2PointType GetPointType()
    {
        return C16_2PointType.Horn;
    }

    public C16_2PointDirection GetReflexDirection(C16_2PointDirection inDirection)
    {
        var inReverse = GetReverse(inDirection);
        if (inReverse == reflexOne)
            return reflexTwo;
        if (inReverse == reflexTwo)
            return reflexOne;
        return C16_2PointDirection.None;
    }

    public C16_2PointDirection GetReverse(C16_2PointDirection inDirection)
    {
        switch (inDirection)
        {
            case C16_2PointDirection.Up:
                return C16_2PointDirection.Donw;
            case C16_2PointDirection.Donw:
                return C16_2PointDirection.Up;
            case C16_2PointDirection.Left:
                return C16_2PointDirection.Right;
            case C16_2PointDirection.Right:
                return C16_2PointDirection.Left;
            default:
                return C16_2PointDirection.None;
        }
    }
}
