/*
 * Stand-in for the ad plug-ins: the banner and interstitial manager, the AdMob interstitial type
 * and the video ads. Each prints what the player would see. The host says how the next video
 * ends (finished unless told).
 */
using System;

public class TappxManagerUnity
{
	public static TappxManagerUnity instance = new TappxManagerUnity();

	/// <summary>The banner shows from the start, until a menu hides it.</summary>
	private bool bannerVisible = true;

	public bool isBannerVisible() { return bannerVisible; }

	public void show()
	{
		bannerVisible = true;
		Console.WriteLine("banner shown");
	}

	public void hide()
	{
		bannerVisible = false;
		Console.WriteLine("banner hidden");
	}

	public void showInterstitial() { Console.WriteLine("interstitial ad shown"); }

	public void OnApplicationPause(bool paused) { }
}

/// <summary>Type only.</summary>
public class AdmobVNTIS_Interstitial { }

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;
		/// <summary>How the next video ends; the host sets it.</summary>
		public static ShowResult nextResult = ShowResult.Finished;
		private static bool initialized;

		public static void Initialize(string gameId, bool testMode) { initialized = true; }

		/// <summary>A video is ready once initialised.</summary>
		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			Console.WriteLine("video ad: " + result.ToString().ToLower());
			options.resultCallback(result);
		}
	}
}
