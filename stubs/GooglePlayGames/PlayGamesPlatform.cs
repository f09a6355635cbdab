// Stand-in for Google Play Games (a plain stand-in for the sign-in service): the leaderboard UI
// prints the board with the scores reported to it through Social.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public void ShowLeaderboardUI(string leaderboardId)
		{
			long best;
			Host.Write("[leaderboard] " + leaderboardId + ": " + (Social.boards.TryGetValue(leaderboardId, out best) ? best.ToString() : "no scores"));
		}
	}
}
