using System.Linq;
using UnityEngine;

/// <summary>
/// The player's progress; the setters write their value to PlayerPrefs and saveData saves them.
/// </summary>
public static class GameData
{
	public static bool[] hasPassTutorial = new bool[8];
	
	public static int bestSpeed = 0;
	
	// Per achievement, the highest tier reached (AchievementItemType) and the next tier to collect.
	public static int[] canGetAchievementIndex = Enumerable.Repeat((int)AchievementItemType.Unknown, 8).ToArray();
	public static int[] nextAchievementGetIndex = new int[8];
	
	public static int currentMoney = 0;
	public static int currentGold = 0;
	public static int rewardVideoCount = 0;
	
	public static bool hasRate = false;
	
	public static void setHasRate(bool isRate)
	{
		PlayerPrefs.SetInt("hasRate", isRate ? 1 : 0);
	}
	
	public static void setCurrentTrackID(int trackID)
	{
		PlayerPrefs.SetInt("currentTrackID", trackID);
	}
	
	public static void saveData()
	{
		PlayerPrefs.Save();
	}
}
