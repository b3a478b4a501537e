/*
 * Serializable choice between reading cache or network and reading network only.
 */
using System;

namespace GooglePlayGames.BasicApi
{
	[Serializable]
	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1
	}
}
