/*
 * Delegate reporting a progress value for an id, with a boolean completion callback.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
