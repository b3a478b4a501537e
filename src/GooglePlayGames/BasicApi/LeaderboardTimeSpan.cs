/*
 * Leaderboard time window; Daily is 1, so Weekly and AllTime are 2 and 3.
 */
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly,
		AllTime
	}
}
