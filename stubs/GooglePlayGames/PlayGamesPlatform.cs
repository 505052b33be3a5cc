/*
 * Stand-in for the Play Games plug-in (sign-in, achievements, leaderboards). Sign-in asks the
 * player and waits for the host's answer; what is reported is kept and printed, as it would go
 * out to the service.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public readonly List<string> reported = new List<string>();
		private bool signedIn;
		private Action<bool> waiting;

		/// <summary>Makes a new platform the active one.</summary>
		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			if (signedIn)
			{
				callback(true);
				return;
			}
			waiting = callback;
			Console.WriteLine("Play Games: sign in? (answer yes|no)");
		}

		/// <summary>The player's answer to the waiting sign-in.</summary>
		public void Answer(bool yes)
		{
			Action<bool> callback = waiting;
			waiting = null;
			if (callback == null)
				return;
			signedIn = yes;
			Console.WriteLine(yes ? "Play Games: signed in" : "Play Games: not signed in");
			callback(yes);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("achievement " + achievementID + " " + progress + "%", callback); }

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { Report("achievement " + achievementID + " +" + steps, callback); }

		public void ReportScore(long score, string board, Action<bool> callback) { Report("score " + score + " on " + board, callback); }

		public void ShowAchievementsUI() { Console.WriteLine("Play Games: achievements shown"); }

		public void ShowLeaderboardUI() { Console.WriteLine("Play Games: leaderboards shown"); }

		void Report(string what, Action<bool> callback)
		{
			reported.Add(what);
			Console.WriteLine("Play Games: " + what);
			callback(signedIn);
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>Type only, for the delegates in src/.</summary>
	public class Invitation { }

	/// <summary>Type only, for the delegates in src/.</summary>
	public class TurnBasedMatch { }
}
