/// <summary>
/// Silences background music while this object is enabled and resumes it when the object is
/// disabled.
/// </summary>
public class BGMStop : BaseObject
{
    protected override void OnEnable()
    {
        base.OnEnable();
        GameController.StopBGM();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GameController.PlayBGM();
    }
}
