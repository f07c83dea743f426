using System;
using System.Collections.Generic;

/// <summary>
/// The achievement list of GameConfig, read from Resources/GameConfig/GameConfig.
/// </summary>
[Serializable]
public class AchivementData
{
	public List<AchivementItem> achivementItems = new List<AchivementItem>();
}
