/// <summary>
/// What the menus choose and the race reads: state, play method, controls, laps and track.
/// </summary>
public static class GlobalData
{
	public static GameState gameState = GameState.HomePage;
	public static PlayMethod currentPlayMethod = PlayMethod.QuickStart;
	public static bool isGravityControl = false;
	public static int laps = 1;
	public static int currentTrackID = 0;
}
