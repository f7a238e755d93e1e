/*
 * Shows a loading screen for the next scene, first offering to buy a recommended gun in some scene
 * ranges. Start uses the current build index and the "Gun" pref to decide whether to load at once
 * or show the offer. Update starts one 3-second delay once load is true, and LoadNext then loads
 * the next build index. OnGUI shows the mission objective while loading, or Buy and Continue
 * buttons.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {

	public GUIStyle missionObjective;
	public GUIStyle button;
	public GameObject loadingText;
	public GameObject[] guns;
	private bool load;
	private bool loadStarted;
	private int gunIndex;

	void Start () {
		button.fontSize = Screen.width * 20/ 1000;
		gunIndex = 0;
		load = false;
		loadStarted = false;
		if (Application.loadedLevel == 1) {
			PlayerPrefs.SetString ("MissionObjective" , string.Empty);
		}
		missionObjective.fontSize = Screen.width * 40 / 1000;
		// Indices 7–13 skip the offer when "Gun" is 1 or 2, otherwise they preview guns[1].
		// Indices 15 and up skip it only for 2. Every other index, 14 included, loads directly.
		if (Application.loadedLevel >= 7 && Application.loadedLevel <= 13) {
			if (PlayerPrefs.GetInt ("Gun") == 1 || PlayerPrefs.GetInt ("Gun") == 2) {
				load = true;
			} else {
				guns[1].SetActive(true);
				gunIndex = 1;
			}
		} else if (Application.loadedLevel >= 15) {
			if (PlayerPrefs.GetInt ("Gun") == 2) {
				load = true;
			} else {
				guns [2].SetActive (true);
				gunIndex = 2;
			}
		} else {
			load = true;
		}
	}

	void Update () {
		// loadStarted ensures that the Invoke is scheduled only once.
		if (load == true && loadStarted == false) {
			loadStarted = true;
			loadingText.SetActive (true);
			for (int i = 0; i<guns.Length ; i++) {
				guns [i].SetActive (false);
			}
			Invoke ("LoadNext" , 3.0F);
		}
	}

	void LoadNext () {
		Application.LoadLevel (Application.loadedLevel+1);
	}

	void OnGUI () {
		if (load == true) {
			GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.575f, Screen.width * 0.5f, Screen.height * 0.2f), PlayerPrefs.GetString ("MissionObjective"), missionObjective);
		} else {
			GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.5f, Screen.height * 0.2f), "The Recommended Gun For this Level is", missionObjective);
			// Buy appears only with at least 300 coins. It stores gunIndex as "Gun" and deducts
			// 300. Setting load switches the screen to the loading view.
			if (PlayerPrefs.GetInt ("Coins") >= 300) {
				if (GUI.Button (new Rect (Screen.width * 0.35f, Screen.height * 0.75f, Screen.width * 0.3f , Screen.height *0.1f), "Buy", button)) {
					load = true;
					PlayerPrefs.SetInt ("Gun" , gunIndex);
					PlayerPrefs.SetInt ("Coins" , (PlayerPrefs.GetInt ("Coins") -300));
				}
			} else {
				GUI.Label (new Rect (Screen.width * 0.35f, Screen.height * 0.75f, Screen.width * 0.3f , Screen.height *0.1f), "Not Enough Coins To Buy", button);
			}
			// Continuing leaves the "Gun" pref unchanged.
			if (GUI.Button (new Rect (Screen.width * 0.35f, Screen.height * 0.875f, Screen.width * 0.3f , Screen.height *0.1f), "CONTINUE WITH CURRENT GUN", button)) {
				load = true;
			}
		}
	}
}
