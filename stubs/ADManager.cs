// Stand-in for the ad and share services: each call prints what it would show; no ad is ever real.
using System;

public static class ADManager {
	public static bool showInterstitial { get; set { field = value; if (value) Say ("interstitial"); } }
	public static void HideBanner () { Say ("banner hidden"); }
	public static void ShowBanner (int position) { Say ("banner shown at " + position); }
	public static void Paused () { Say ("paused"); }
	public static void Failed () { Say ("failed"); }
	public static void Cleared () { Say ("cleared"); }
	public static void BackPress () { Say ("back press"); }
	public static void MoreGames () { Say ("more games"); }
	public static void ShareURL () { Say ("share"); }
	static void Say (string what) { Console.WriteLine ("ad: " + what); }
}
