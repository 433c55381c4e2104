public enum GameState
{
	HomePage,
	CareerUI,
	QuickStart,
	SelectMoto,
	Pause,
	Complete,
}

public enum PlayMethod
{
	QuickStart,
	TimeTrail,
	KnockOut,
}

/// <summary>
/// Each value is the name of the clip AudioController plays for it.
/// </summary>
public enum AudioType
{
	Button_Press,
	CountDown321,
	CountDownGo,
}

public enum AchievementType
{
	SpeedMaster,
}

/// <summary>
/// An achievement's reached tier: Normal is tier 0 and Silver tier 1, the steps before them are
/// below 0, so UIPublic can compare these values with tier indexes.
/// </summary>
public enum AchievementItemType
{
	Unknown = -3,
	Ready,
	None,
	Normal,
	Silver,
}
