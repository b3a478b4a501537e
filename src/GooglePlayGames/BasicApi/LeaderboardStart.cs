/*
 * Leaderboard listing start; numbering begins at 1, leaving default 0 unnamed.
 */
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart
	{
		TopScores = 1,
		PlayerCentered = 2
	}
}
