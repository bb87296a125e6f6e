// Stand-in for the Google Play Games service: answers at once, keeps achievements and events in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ??= new PlayGamesPlatform(); } }
		public PlayGamesLocalUser localUser = new PlayGamesLocalUser();
		public EventsClient Events = new EventsClient();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();

		public void ReportProgress(string id, double progress, Action<bool> callback) {
			if (localUser.authenticated) achievements[id] = progress;
			callback(localUser.authenticated);
		}
		/// <summary>
		/// Prints the stored achievements instead of opening the achievements screen as the real
		/// platform does.
		/// </summary>
		public void ShowAchievementsUI() {
			foreach (var a in achievements) Console.WriteLine("Achievement " + a.Key + ": " + a.Value);
		}
		public void SignOut() { localUser.authenticated = false; }
	}

	public class PlayGamesLocalUser {
		public bool authenticated;
		public bool accept = true;
		public void Authenticate(Action<bool> callback) { authenticated = accept; callback(accept); }
		/// <summary>
		/// Always answers Success with default stats instead of fetching them.
		/// </summary>
		public void GetStats(Action<CommonStatusCodes, PlayerStats> callback) { callback(CommonStatusCodes.Success, new PlayerStats()); }
	}

	public class EventsClient {
		public Dictionary<string, uint> counts = new Dictionary<string, uint>();
		public void IncrementEvent(string id, uint steps) { counts[id] = counts.GetValueOrDefault(id) + steps; }
	}
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes { Success }
	public class PlayerStats { public float ChurnProbability; }
}
