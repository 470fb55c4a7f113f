// Stand-in for the Google Play Games plug-in (a sign-in and leaderboard service that can't be had
// here): only what GPlayManager calls. Its user signs in when asked, unless a test has it decline,
// and scores are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		readonly LocalUser user = new LocalUser();
		/// <summary>Each leaderboard id's best score.</summary>
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public ILocalUser localUser => user;

		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
				Social.Active = new PlayGamesPlatform();
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				scores[board] = scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
				if (DebugLogEnabled)
					Debug.Log("score " + score + " reported to " + board);
			}
			callback(user.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> board in scores)
				Debug.Log("leaderboard " + board.Key + ": " + board.Value);
		}

		public void SignOut() => user.authenticated = false;
	}
}

namespace GooglePlayGames.BasicApi
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }
		/// <summary>Set by a test: the player declines each sign-in prompt.</summary>
		public bool declines;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !declines;
			callback(authenticated);
		}
	}
}
