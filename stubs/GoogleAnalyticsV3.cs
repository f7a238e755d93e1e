// Stand-in for Google Analytics (GoogleAnalyticsV3): logs each screen and session instead of
// sending them.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	void Awake() { instance = this; }
	public void LogScreen(string title) { Debug.Log("GoogleAnalyticsV3.LogScreen " + title); }
	public void StartSession() { Debug.Log("GoogleAnalyticsV3.StartSession"); }
}
