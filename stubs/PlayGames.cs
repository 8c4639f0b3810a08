// Stand-in for the Google Play Games sign-in service (GooglePlayGames.PlayGamesPlatform). Nobody signs in here:
// Social.localUser.Authenticate answers false.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static PlayGamesPlatform Activate() { return Instance; }
		public void SignOut() { Debug.Log("Signed out"); }
	}
}
