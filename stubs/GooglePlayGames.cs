// Stand-in for Google Play Games sign-in (GooglePlayGames): Activate and DebugLogEnabled only;
// the sign-in itself is UnityEngine.Social's local stand-in.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static void Activate() { Debug.Log("PlayGamesPlatform.Activate"); }
	}
}
