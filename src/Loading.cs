/*
 * Opens a scene by name straight away through Application.LoadLevel.
 */
using UnityEngine;

public static class Loading
{
	public static void loadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}
}
