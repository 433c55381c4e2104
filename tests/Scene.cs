using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene as the host does, with the game's saved state as on a new phone, and keeps what it prints.
/// </summary>
static class Scene
{
	public static StringWriter output;
	
	public static void load(string sceneName)
	{
		GlobalData.gameState = GameState.HomePage;
		GlobalData.currentPlayMethod = PlayMethod.QuickStart;
		GlobalData.isGravityControl = false;
		GlobalData.laps = 1;
		GameData.hasPassTutorial = new bool[8];
		GameData.bestSpeed = 0;
		GameData.canGetAchievementIndex = Enumerable.Repeat((int)AchievementItemType.Unknown, 8).ToArray();
		GameData.nextAchievementGetIndex = new int[8];
		GameData.rewardVideoCount = 0;
		GameData.hasRate = false;
		Time.timeScale = 1f;
		Application.platform = RuntimePlatform.Android;
		Input.axes.Clear();
		Input.acceleration = new Vector3(0f, 0f, 0f);
		
		Console.SetOut(output = new StringWriter());
		Application.LoadLevel(sceneName);
	}
	
	public static int count(string printed)
	{
		return output.ToString().Split(printed).Length - 1;
	}
}
