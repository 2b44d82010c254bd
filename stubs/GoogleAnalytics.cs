// Stand-in for the Google Analytics plug-in: a screen hit is printed, not sent.
using System;

namespace GoogleAnalytics
{
	public static class Client
	{
		public static void SendScreenHit(string screenName) { Console.WriteLine("Screen hit: " + screenName); }
	}
}
