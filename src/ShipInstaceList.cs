/// <summary>
/// Grid of DragAreaSample slots whose area types are taken from typeList in creation order, one
/// entry per created cell, with each label refreshed.
/// </summary>
public class ShipInstaceList : EgoInstanceList<DragAreaSample>
{
    public DragAreaSample.AreaType[] typeList;
    int curIndex;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        curIndex = 0;
    }

    protected override void IsCreated(UnityEngine.GameObject obj, int x, int y)
    {
        base.IsCreated(obj, x, y);
        DragAreaSample item = GetGameObject(x, y);
        item.areaType = typeList[curIndex];
        item.UpdateProperty();
        curIndex++;
    }

}
