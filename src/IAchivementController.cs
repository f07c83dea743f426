/// <summary>
/// Achievement part of GameController; its members are static, so the interface only marks it.
/// </summary>
public interface IAchivementController
{
}
