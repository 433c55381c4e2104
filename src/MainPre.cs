public static class MainPre
{
	/// <summary>
	/// Competitors in a race, beside the player.
	/// </summary>
	public static int amountOfCompetitor = 3;
}
