// Stand-in for the platform's sign-in and leaderboard service behind Unity's Social API: the local player signs in
// unless a test has told it to refuse, and a leaderboard request is only recorded.
using System;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Set only by a test: the next sign-ins fail.</summary>
		public static bool refuseSignIn;

		public static readonly LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI() => Engine.Record("leaderboard shown");
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) => callback(!Social.refuseSignIn);
	}
}
