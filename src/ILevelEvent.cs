/// <summary>
/// Level enter/exit part of GameController; its handlers are private, so the interface only marks it.
/// </summary>
public interface ILevelEvent
{
}
