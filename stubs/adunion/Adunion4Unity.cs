// Stand-in for the adunion ad SDK: shows no ad, prints the placement asked for.
using System;

namespace adunion
{
	public class Adunion4Unity
	{
		public static Adunion4Unity Instance = new Adunion4Unity();
		
		public void ShowFullScreenAd(string id)
		{
			Console.WriteLine("ad: full-screen ad " + id + " requested (none shown)");
		}
	}
}
