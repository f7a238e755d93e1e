/*
 * Drives the main menu as three screens drawn in OnGUI, chosen by the play and gunSelect flags:
 * the main buttons, a grid of ten level buttons, and a gun picker. Picking a level stores its
 * mission text and a scene offset, then opens the gun picker. In the gun picker, the arrows cycle
 * through the gun models in the scene. A gun that is not yet unlocked can be bought with coins; an
 * unlocked one is saved and the level scene is loaded. All progress (coins, unlocked levels and
 * guns, sound setting, chosen gun) lives in PlayerPrefs string and int keys, which this class both
 * reads and writes.
 */
using UnityEngine;



public class MainMenuScript : MonoBehaviour

{

	/// <summary>
	/// Custom styles are used by index: 0–9 for the level buttons, 10–13 for the main screen
	/// buttons, 14 for back, 15 for select, 16 for a locked level, 17 for buy, and 18/19 for the
	/// gun arrows.
	/// </summary>
	public GUISkin menu;

	/// <summary>
	/// Gun models, of which only one is active at a time. An index here matches the "UnlockedGun" +
	/// index keys and the value saved as "Gun". The array needs at least one entry, because guns[0]
	/// is used without a check.
	/// </summary>
	public GameObject[] guns;

	public Texture2D screenBG;

	public UnityEngine.UI.Text coins;



	public GUIStyle playButton;

	public GUIStyle levelButton;

	public GUIStyle levelLocked;

	public GUIStyle arrowButton;

	public GUIStyle soundStyle;

	public GUIStyle bigLock;

	public GUIStyle textStyle ;

	public GUIStyle arrowButton2;



	public AudioClip clickFX;

	public AudioClip backFX;



	/// <summary>
	/// True while the level grid is shown; it is never true at the same time as gunSelect, because
	/// each switch clears the other flag.
	/// </summary>
	private bool play;

	private bool gunSelect;

	private bool sound;

	/// <summary>
	/// Index into guns of the model currently shown in the picker.
	/// </summary>
	private int gunIndex;

	/// <summary>
	/// Offset added to the current scene index when the level loads. Level n sets it to 2n-1, so
	/// the offsets are 1, 3, 5 … 19.
	/// </summary>
	private int loadLevel;



	void Start ()

	{

		if(GoogleAnalyticsV3.instance)

		{

			GoogleAnalyticsV3.instance.LogScreen("MainMenu");

		}



		play = false;

		gunSelect = false;

		gunIndex = 0;

		loadLevel = 1;



		// Font sizes scale with screen width using integer math, so results are truncated. For
		// example, a width of 1280 gives 1280*60/1000 = 76.
		playButton.fontSize = Screen.width * 60/1000;

		soundStyle.fontSize = Screen.width * 45/1000;

		levelButton.fontSize = Screen.width * 75/1000;

		levelLocked.fontSize = Screen.width * 75/1000;

		textStyle.fontSize = Screen.width * 75/1000;

		bigLock.fontSize = Screen.width * 200/1000 ;



		// Seeds the first gun as unlocked on the first run, so the picker always has at least one
		// gun that can be selected.
		if(PlayerPrefs.GetString("UnlockedGun0") == string.Empty)

		{

			PlayerPrefs.SetString("UnlockedGun0", "TRUE");

		}



		// Hides every model and then shows gun 0, so the picker starts at the index that gunIndex
		// was reset to.
		for(int i= 0; i< guns.Length; i++)

		{

			guns[i].SetActive(false);

		}



		guns[0].SetActive(true);



		// Only the exact string "FALSE" mutes the sound. A missing key reads as empty, so on a
		// first run the sound is on.
		if(PlayerPrefs.GetString("Sound")=="FALSE")

		{

			sound = false;

			

			AudioListener.volume = 0f;

		}

		else

		{

			sound = true;

			

			AudioListener.volume = 1f;

		}



	}

	

	void Update ()

	{



		// Reads the coin count from PlayerPrefs every frame, so a deduction made by a purchase in
		// OnGUI shows up right away.
		coins.text = "Your Coins " + PlayerPrefs.GetInt("Coins").ToString();

	}



	/// <summary>
	/// Hides the current model, moves the index by change, wraps it, and then shows the new model.
	/// This way exactly one gun stays visible.
	/// </summary>
	void changeGun(int change)

	{	

		guns[gunIndex].SetActive(false);



		gunIndex += change;



		// Wrapping resets to the opposite end, which matches the ±1 steps from the arrows. For
		// example, with 3 guns, 2+1 becomes 0 and 0-1 becomes 2.
		if(gunIndex >= guns.Length)

		{

			gunIndex = 0;

		}

		if(gunIndex < 0)

		{

			gunIndex = guns.Length -1;

		}



		guns[gunIndex].SetActive(true);

	}



	void OnGUI()

	{

		// The full-screen background is skipped on the gun picker, so the gun models in the scene
		// stay visible behind the buttons.
		if(!gunSelect)

		{

			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), screenBG);

		}

		// Main screen. Escape quits only from here; on the other screens it is ignored.
		if(!play && !gunSelect)

		{



			if(Input.GetKeyDown(KeyCode.Escape))

			{

				Application.Quit();

			}



			if(GUI.Button(new Rect(Screen.width * 0.34f, Screen.height * 0.23f, Screen.width * 0.31f, Screen.height * 0.13f),string.Empty, menu.customStyles[10]))

			{

				play = true;

				audio.PlayOneShot(clickFX);

			}



			if(GUI.Button(new Rect(Screen.width * 0.34f, Screen.height * 0.37f, Screen.width * 0.31f, Screen.height * 0.13f),string.Empty, menu.customStyles[11]))

			{



				audio.PlayOneShot(clickFX);

				Application.OpenURL("https://play.google.com/store/apps/developer?id=LormeLin");

			}



			if(GUI.Button(new Rect(Screen.width * 0.34f, Screen.height * 0.52f, Screen.width * 0.31f, Screen.height * 0.13f), string.Empty, menu.customStyles[12]))

			{

				audio.PlayOneShot(clickFX);

				Application.OpenURL("https://play.google.com/store/apps/details?id=com.zombie.shooter");

			}



			if(GUI.Button(new Rect(Screen.width * 0.34f, Screen.height * 0.67f, Screen.width * 0.31f, Screen.height * 0.13f), string.Empty, menu.customStyles[13]))

			{

				audio.PlayOneShot(clickFX);



				Application.Quit();

			}



			if(sound)

			{

				// Height is based on Screen.width, like the width, so the button keeps the same
				// shape on any aspect ratio. The label and the PlayerPrefs value change together,
				// so the next launch restores the same state.
				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.05f, Screen.width * 0.055f), "2",  soundStyle))

				{

					audio.PlayOneShot(clickFX);



					AudioListener.volume = 0f;



					sound = false;



					PlayerPrefs.SetString("Sound", "FALSE");

				}

			}

			else if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.05f, Screen.width * 0.055f), "0", soundStyle))

			{

				sound = true;

				

				PlayerPrefs.SetString("Sound", "TRUE");

				

				audio.PlayOneShot(clickFX);

				

				AudioListener.volume = 1f;

			}

		}

		else if(play)

		{



			// Level 1 needs no unlock key. Each level button stores its mission text, resets the
			// gun picker to gun 0, switches to the picker screen, and records its scene offset.
			if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[0]))

			{

				PlayerPrefs.SetString("MissionObjective", "Shoot Down the Zombie");

				gunIndex = 0;

				audio.PlayOneShot(clickFX);

				gunSelect = true;

				play = false;

				

				for(int i= 0; i< guns.Length; i++)

				{

					guns[i].SetActive(false);

				}

				

				guns[0].SetActive(true);



				loadLevel = 1;

			}



			// Levels 2–10 are pressable only when their "UnlockedLevel" key is exactly "TRUE".
			// Otherwise a non-interactive label with the locked style is drawn in the same spot.
			if(PlayerPrefs.GetString("UnlockedLevel2") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[1]))

				{



					PlayerPrefs.SetString("MissionObjective", "Shoot The Left Zombie With A Head Shot");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 3;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.325f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel3") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[2]))

				{



					PlayerPrefs.SetString("MissionObjective", "Shoot Two Zombies With Head Shot");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 5;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.575f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[3]))

				{



					PlayerPrefs.SetString("MissionObjective", "SHOOT THREE ZOMBIES WITHIN 90 SECONDS");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 7;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.575f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel5") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[4]))

				{



					PlayerPrefs.SetString("MissionObjective", "Shoot Down 8 Zombies In 90 Seconds");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 9;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel6") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[5]))

				{



					PlayerPrefs.SetString("MissionObjective", "Shoot Down Any Two Zombies");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 11;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel7") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.325f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[6]))

				{



					PlayerPrefs.SetString("MissionObjective", "SHOOT DOWN TWO ZOMBIES WITH HEAD SHOTS.");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 13;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.325f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[7]))

				{



					PlayerPrefs.SetString("MissionObjective", "SHOOT DOWN ANY FOUR ZOMBIES");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 15;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel9") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.575f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[8]))

				{



					PlayerPrefs.SetString("MissionObjective", "SHOOT DOWN ANY FOUR ZOMBIES WITH SKULL SHOTS WITHIN 90 SECONDS");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 17;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.575f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			if(PlayerPrefs.GetString("UnlockedLevel10") == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,menu.customStyles[9]))

				{



					PlayerPrefs.SetString("MissionObjective", "SHOOT DOWN 3 ZOMBIES WITH SKULL SHOTS WITHIN 120 SECONDS");

					gunIndex = 0;

					audio.PlayOneShot(clickFX);

					gunSelect = true;

					play = false;

					

					for(int i= 0; i< guns.Length; i++)

					{

						guns[i].SetActive(false);

					}

					

					guns[0].SetActive(true);



					loadLevel = 19;

				}

			}

			else

			{

				GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[16]);

			}



			// Returns to the main screen. Whatever loadLevel was set earlier stays until another
			// level is picked.
			if(GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.72f, Screen.width * 0.35f, Screen.height * 0.15f),string.Empty, menu.customStyles[14]))

			{

				play = false;

				audio.PlayOneShot(backFX);

			}



		}

		else if(gunSelect)

		{

			// The else-if means at most one arrow can act in a single OnGUI pass.
			if(GUI.Button(new Rect(Screen.width * 0.87f, Screen.height * 0.71f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[18]))

			{

				changeGun(1);

				audio.PlayOneShot(clickFX);

			}

			else if(GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.71f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, menu.customStyles[19]))

			{

				changeGun(-1);

				audio.PlayOneShot(clickFX);

			}



			// Goes back to the level grid without clearing loadLevel. Picking a level again
			// overwrites it.
			if(GUI.Button(new Rect(Screen.width * 0.79f, Screen.height * 0.4f, Screen.width * 0.18f, Screen.height * 0.09f),string.Empty, menu.customStyles[14]))

			{

				audio.PlayOneShot(backFX);

				gunSelect = false;

				play = true;			

			}



			// Chooses between the select button and the buy button for the gun currently shown.
			if(PlayerPrefs.GetString("UnlockedGun" + gunIndex.ToString()) == "TRUE")

			{

				if(GUI.Button(new Rect(Screen.width * 0.79f, Screen.height * 0.25f, Screen.width * 0.18f, Screen.height * 0.09f),string.Empty,menu.customStyles[15]))

				{

					audio.PlayOneShot(clickFX);



					// The chosen index is saved before the scene change, so the level scene can
					// read it from PlayerPrefs.
					PlayerPrefs.SetInt("Gun", gunIndex);



					// Needs a scene object with exactly this name that carries AdCallerScript. If
					// it is missing, Find returns null and this line throws before the level
					// loads.
					GameObject.Find("AdCallerObject").GetComponent<AdCallerScript>().destroyBanner();



					// The target is relative to the current scene. For example, if the menu is at
					// index 1 and level 3 was picked (offset 5), scene 6 loads.
					Application.LoadLevel(Application.loadedLevel + loadLevel);



				}

			}

			else if(GUI.Button(new Rect(Screen.width * 0.79f, Screen.height * 0.25f, Screen.width * 0.18f, Screen.height * 0.09f),string.Empty,menu.customStyles[17]))

			{



				audio.PlayOneShot(clickFX);





				// Purchase is only possible for gun 1 (300 coins) and gun 2 (500 coins), and only
				// if not already owned. For example, 450 coins on gun 1 leaves 150, and on the
				// next pass the select button appears. On any other gun, or with too few coins,
				// pressing only plays the click.
				if(PlayerPrefs.GetInt("Coins") >= 300 && PlayerPrefs.GetString("UnlockedGun1") == string.Empty && gunIndex == 1)

				{

					PlayerPrefs.SetString("UnlockedGun1", "TRUE");



					PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 300);

				}



				if(PlayerPrefs.GetInt("Coins") >= 500 && PlayerPrefs.GetString("UnlockedGun2") == string.Empty && gunIndex == 2)

				{

					PlayerPrefs.SetString("UnlockedGun2", "TRUE");



					PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 500);

				}



			}



		}



	}



}
