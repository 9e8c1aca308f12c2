// Stand-in for the Play Games plug-in (GooglePlayGames.PlayGamesPlatform): sign-in and achievements.
// The local user signs in as this machine's user; achievement progress is kept while signed in
// and the achievements screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;

		readonly PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();
		readonly Dictionary<string, double> mProgress = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (sInstance == null) sInstance = new PlayGamesPlatform();
				return sInstance;
			}
		}

		// Makes this the platform behind UnityEngine.Social.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return mLocalUser; }
		}

		// Progress never goes back; nothing is kept while signed out.
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = mLocalUser.authenticated;
			if (ok)
			{
				double before;
				mProgress[achievementID] = mProgress.TryGetValue(achievementID, out before) ? Math.Max(before, progress) : progress;
			}
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI()
		{
			if (!mLocalUser.authenticated)
			{
				Debug.Log("[PlayGames] not signed in");
				return;
			}
			if (mProgress.Count == 0) Debug.Log("[PlayGames] no achievements reported");
			foreach (KeyValuePair<string, double> pair in mProgress)
				Debug.Log(string.Format("[PlayGames] achievement {0}: {1}%", pair.Key, pair.Value.ToString("0.##", CultureInfo.InvariantCulture)));
		}

		public void SignOut()
		{
			mLocalUser.authenticated = false;
		}

		class PlayGamesLocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get { return authenticated ? Environment.UserName : ""; } }
			public string id { get { return authenticated ? Environment.UserName : ""; } }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				if (callback != null) callback(true);
			}
		}
	}
}
