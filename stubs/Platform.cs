// Stand-in for the phone's native bridge: prints what the phone would open and keeps whether the feature view shows.
using System;

public static class Platform
{
	public static bool isShowFeatureView = false;
	
	public static void rating()
	{
		Console.WriteLine("platform: the store's rating page opens");
	}
	
	public static void showFeatureView()
	{
		isShowFeatureView = true;
		Console.WriteLine("platform: feature view shown");
	}
	
	public static void hideFeatureView()
	{
		isShowFeatureView = false;
		Console.WriteLine("platform: feature view hidden");
	}
}
