using System;

/// <summary>
/// Runs one full-screen effect at a time. A strong request cuts the running effect short (its
/// callback is dropped); any other request is ignored while one runs.
/// </summary>
public static class EgoEffectManager
{
	private static BaseEgoEffect current;
	private static int playId;

	/// <summary>
	/// An effect whose object has been destroyed no longer counts as running.
	/// </summary>
	public static bool IsRunning
	{
		get { return current != null; }
	}

	public static void Play(BaseEgoEffect effect, bool strong, Action finishHandle)
	{
		if (IsRunning)
		{
			if (!strong)
			{
				return;
			}
			current.CleanEffect();
		}
		int id = ++playId;
		current = effect;
		effect.PlayEffect(delegate
		{
			if (id != playId)
			{
				return;
			}
			// Cleared before the callback, which may start the next effect.
			current = null;
			if (finishHandle != null)
			{
				finishHandle();
			}
		});
	}
}
