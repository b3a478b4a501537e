/*
 * Internal contract for reading the email and tokens, both synchronously and through callbacks,
 * and for setting a rationale string.
 */
using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames
{
	internal interface TokenClient
	{
		string GetEmail();

		string GetAccessToken();

		void GetEmail(Action<CommonStatusCodes, string> callback);

		void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		void SetRationale(string rationale);
	}
}
