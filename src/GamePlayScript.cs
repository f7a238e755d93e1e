/*
 * Runs the level flow through static flags shared with the animals. targetNumber starts from
 * animalsToKill, and gameOver, levelClear and pause switch what Update and OnGUI do. Update turns
 * those flags into one-time PlayerPrefs writes, coin rewards, level unlocks and end music, and it
 * also handles the pause button and the P key. OnGUI draws the coin counter and the pause, failed
 * and success screens, whose buttons restore time scale and load scenes. ActivateRun, called by
 * animals when they flee, swaps the background music once per level.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {
	
	/// <summary>
	/// Static, so AnimalBehavior.GotHit lowers it directly on qualifying kills.
	/// </summary>
	public static int targetNumber;
	public static bool levelClear;
	public static bool gameOver;
	public static bool pause;
	public GUIStyle textStyle;
	public GUIStyle textStylecoins;
	public GUITexture pauseButtonT;
	public Texture2D blackBG;
	public int animalsToKill;
	private AudioClip runActiveFX;
	private AudioClip levelClearFX;
	private AudioClip gameOverFX;
	/// <summary>
	/// One-shot guards so each end-of-level action runs on the first Update that sees its flag, not
	/// every frame.
	/// </summary>
	private bool endMusic;
	private bool runActivated;
	private bool unlocked;
	private bool levelClearAD;
	private bool gameOverAD;
	public GUISkin menu;
	private int coins;
	private Font myStyle;
	
	// Use this for initialization
	void Start () {
		audio.minDistance = 1000f;
		levelClearFX = (AudioClip) Resources.Load("LevelClear", typeof(AudioClip));
		gameOverFX = (AudioClip) Resources.Load("Failed", typeof(AudioClip));
		runActiveFX = (AudioClip) Resources.Load("Tense", typeof(AudioClip));
		Font custom = (Font) Resources.Load("Transfermer Movie",typeof(Font));
		// The Once key marks the first launch: only then are coins zeroed, so later levels keep
		// the saved total.
		if(PlayerPrefs.GetInt("Once") == 0) {
			PlayerPrefs.SetInt("Coins",0);
			PlayerPrefs.SetInt("Once",1);
		}
		// Read once, so the coin label does not change while this scene runs, even after the
		// 50-coin award.
		coins = PlayerPrefs.GetInt("Coins");
		unlocked = false;
		targetNumber = animalsToKill;
		levelClear = false;
		gameOver = false;
		pause = false;
		endMusic = false;
		runActivated = false;
		gameOverAD = false;
		levelClearAD = false;
		// Sizes scale with screen width against an 800-pixel reference in integer math: 1024 wide
		// gives 64 and 25.
		textStyle.fontSize = Screen.width * 50/800;
		textStyle.normal.textColor = Color.white;
		textStylecoins.fontSize = Screen.width * 20/800;
		textStylecoins.normal.textColor = Color.white;
		textStylecoins.font = custom;
		// A Sound value of "FALSE" mutes everything, and any other value, empty included, plays at
		// full volume.
		if(PlayerPrefs.GetString("Sound") == "FALSE") {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
	}
	
	public void ActivateRun() {
		// runActivated is reset only in Start, so the tense clip starts on the first flee of a
		// level and later calls do nothing.
		if(!runActivated) {
			runActivated = true;
			audio.Stop();
			audio.clip = runActiveFX;
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(levelClear && !levelClearAD) {
			levelClearAD = true;
			PlayerPrefs.SetInt("LevelClear",1);
			// Adds 50 coins to the saved total once per clear.
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins") + 50);
		}

		if(gameOver && !gameOverAD) {
			gameOverAD = true;
			PlayerPrefs.SetInt("GameOver",1);
		}


		if(levelClear && !unlocked) {
			unlocked = true;
			UnlockLevel();
		}

		if(gameOver || levelClear) {
			if(!endMusic) {
				audio.Stop();
				endMusic = true;
				if(levelClear) {
					audio.PlayOneShot(levelClearFX);
				} else {
					audio.PlayOneShot(gameOverFX);
				}
			}
		}

		// The pause button is hidden while play is over or paused or shooting is not allowed, and
		// only live play reads touches or the P key.
		if(levelClear || gameOver || pause || !Gun.allowShoot) {
			if(pauseButtonT.gameObject.activeInHierarchy) {
				pauseButtonT.gameObject.SetActive(false);
			}
		} else {
			if(!pauseButtonT.gameObject.activeInHierarchy) {
				pauseButtonT.gameObject.SetActive(true);
			}
			foreach (Touch touch in Input.touches) {
				// HitTest checks the touch against the pause GUITexture. Pausing mutes audio and
				// freezes time, and only the touch path also stores the Pause key.
				if(touch.phase == TouchPhase.Began && pauseButtonT.HitTest(touch.position)) {
					pause = true;
					PlayerPrefs.SetInt("Pause",1);
					AudioListener.volume = 0;
					Time.timeScale = 0;
				}
			}
			if(Input.GetKeyUp(KeyCode.P)) {
				pause = true;
				AudioListener.volume = 0;
				Time.timeScale = 0;
			}
		}
	}

	void UnlockLevel() {
		// Unlocks the next level by scene name: on Level_3 it writes TRUE to UnlockedLevel4 if
		// that key is still empty, while Level_10 instead marks the game completed.
		for(int i = 1; i < 10; i++) {
			if(Application.loadedLevelName == "Level_" + i.ToString()) {
				if(PlayerPrefs.GetString("UnlockedLevel" + (i + 1).ToString()) == string.Empty) {
					PlayerPrefs.SetString("UnlockedLevel" + (i + 1).ToString(),"TRUE");
				}
			}
		}

		if(Application.loadedLevelName == "Level_10") {
			if(PlayerPrefs.GetString("GameCompleted") == string.Empty) {
				PlayerPrefs.SetString("GameCompleted","TRUE");
			}
		}
	}

	void OnGUI() {
		if(!levelClear && !gameOver && !pause) {
			GUI.Label(new Rect(Screen.width * 0, Screen.height * 0.15f, Screen.width * 0.4f, Screen.width * 0.2f), "Coins " + coins + string.Empty,textStylecoins);
		}

		if(pause) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackBG);
			GUI.Label(new Rect(Screen.width * 0.19f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.3f), "GAME PAUSED", textStyle);
			// Each pause button resets time scale and restores volume unless sound is set off. The
			// first button resumes, the second loads the scene one build index below the current
			// one, and the third loads MainMenu.
			if(GUI.Button(new Rect(Screen.width * 0.18f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty, menu.customStyles[23])) {
				Time.timeScale = 1;
				if(PlayerPrefs.GetString("Sound") != "FALSE") {
					AudioListener.volume = 1;
				}
				pause = false;
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty,menu.customStyles[21])) {
				Time.timeScale = 1;
				if(PlayerPrefs.GetString("Sound") != "FALSE") {
					AudioListener.volume = 1;
				}
				pause = false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty, menu.customStyles[22])) {
				Time.timeScale = 1;
				if(PlayerPrefs.GetString("Sound") != "FALSE") {
					AudioListener.volume = 1;
				}
				pause = false;
				Application.LoadLevel("MainMenu");
			}
		}

		if(gameOver) {
			// Time scale is forced to zero on every GUI pass while gameOver holds, so only the
			// buttons, which reset it to 1 and clear the flag, leave this screen.
			Time.timeScale = 0;
			if(audio.isPlaying) {
				audio.Stop();
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackBG);
			GUI.Label(new Rect(Screen.width * 0.205f, Screen.height * 0.15f, Screen.width * 0.6f, Screen.height * 0.3f), "FAILED", textStyle);
			if(GUI.Button(new Rect(Screen.width * 0.28f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty,menu.customStyles[21])) {
				Time.timeScale = 1;
				gameOver = false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.53f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty, menu.customStyles[22])) {
				Time.timeScale = 1;
				gameOver = false;
				Application.LoadLevel("MainMenu");
			}
		}

		if(levelClear) {
			Time.timeScale = 0;
			if(audio.isPlaying) {
				audio.Stop();
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackBG);
			GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.25f, Screen.width * 0.6f, Screen.height * 0.3f), "MISSION SUCCESSFUL", textStyle);
			// Level_10 has no next button. On other levels, the button or the U key stores a
			// MissionObjective string chosen by the level being left, then loads the next build
			// index.
			if(Application.loadedLevelName != "Level_10") {
				if(GUI.Button(new Rect(Screen.width * 0.18f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty,menu.customStyles[20]) || Input.GetKeyUp("u")) {
					if(Application.loadedLevelName == "Level_1") {
						PlayerPrefs.SetString("MissionObjective","Shoot The Left Zombie With A Head Shot");
					} else if(Application.loadedLevelName == "Level_2") {
						PlayerPrefs.SetString("MissionObjective","Shoot Two Zombies With Head Shot");
					} else if(Application.loadedLevelName == "Level_3") {
						PlayerPrefs.SetString("MissionObjective","SHOOT THREE ZOMBIES WITHIN 90 SECONDS");
					} else if(Application.loadedLevelName == "Level_4") {
						PlayerPrefs.SetString("MissionObjective","Shoot Down 8 Zombies In 90 Seconds");
					} else if(Application.loadedLevelName == "Level_5") {
						PlayerPrefs.SetString("MissionObjective","Shoot Down Any Two Zombies");
					} else if(Application.loadedLevelName == "Level_6") {
						PlayerPrefs.SetString("MissionObjective","SHOOT DOWN TWO ZOMBIES WITH HEAD SHOTS.");
					} else if(Application.loadedLevelName == "Level_7") {
						PlayerPrefs.SetString("MissionObjective","SHOOT DOWN ANY FOUR ZOMBIES");
					} else if(Application.loadedLevelName == "Level_8") {
						PlayerPrefs.SetString("MissionObjective","SHOOT DOWN ANY FOUR ZOMBIES WITH SKULL SHOTS WITHIN 150 SECONDS");
					} else if(Application.loadedLevelName == "Level_9") {
						PlayerPrefs.SetString("MissionObjective","SHOOT DOWN 3 ZOMBIES WITH SKULL SHOTS WITHIN 120 SECONDS");
					}
					Time.timeScale = 1;
					levelClear = false;
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty,menu.customStyles[21])) {
				Time.timeScale = 1;
				levelClear = false;
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f),string.Empty, menu.customStyles[22])) {
				Time.timeScale = 1;
				levelClear = false;
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
