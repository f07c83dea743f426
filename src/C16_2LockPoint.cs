/// <summary>
/// Link point that reports its cell type as Lock.
/// </summary>
public class C16_2LockPoint : C16_2LinkPoint
{
    public override C16_2PointType GetPointType()
    {
        return C16_2PointType.Lock;
    }
}
