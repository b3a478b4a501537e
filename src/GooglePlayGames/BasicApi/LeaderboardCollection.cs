/*
 * Leaderboard collection choice; values start at 1, so default 0 is unnamed.
 */
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardCollection
	{
		Public = 1,
		Social = 2
	}
}
