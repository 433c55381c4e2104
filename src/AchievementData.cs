/// <summary>
/// The achievements, each with num, its count of tiers (Normal and Silver).
/// </summary>
public class AchievementData
{
	public int num;
	
	public static AchievementData[] achievementItems = new AchievementData[8]
	{
		new AchievementData { num = 2 }, new AchievementData { num = 2 }, new AchievementData { num = 2 }, new AchievementData { num = 2 },
		new AchievementData { num = 2 }, new AchievementData { num = 2 }, new AchievementData { num = 2 }, new AchievementData { num = 2 },
	};
}
