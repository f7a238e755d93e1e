/*
 * Runs a timed level: deer are spawned at an interval and a countdown ends the game at zero. On
 * its first frame, Update starts repeating SpawnDeer and cancels it once Gun.allowShoot turns
 * false. The timer ticks only while shooting is allowed and GamePlayScript reports no pause, clear
 * or game over. SpawnDeer passes a random path, the shot settings and the canvas to the new deer's
 * AnimalBehavior before starting its run.
 */
using UnityEngine;

public class LevelControlScript : MonoBehaviour {

	public GameObject[] deer;
	public Transform[] deerSpawnPoint;
	public Transform[] walkPoints;
	public Transform[] runPointsLeft;
	public Transform[] runPointsRight;
	public Transform[] shotTextPoints;
	public GameObject canvas;
	public GUIStyle timerStyle;

	public float levelTime;

	private bool cancelled;
	private bool started;

	public bool headShots = true;
	public bool bodyShots = true;

	// Use this for initialization
	void Start () {
		// Integer math; a 1920-pixel-wide screen gives 1920*30/1000 = 57.
		timerStyle.fontSize = Screen.width * 30 / 1000;
		cancelled = false;
		started = false;
	}
	
	void SpawnDeer () {
		// The integer Random.Range excludes the maximum, so side is 0 or 1. Side 0 takes its run
		// path from runPointsRight.
		int side = Random.Range (0 , 2);
		Transform deerSpawn= deerSpawnPoint[side];
		GameObject spawnedDeer = Instantiate (deer [Random.Range (0 , deer.Length)] , deerSpawn.position , deerSpawn.rotation ) as GameObject;
		spawnedDeer.GetComponent<AnimalBehavior> ().walkPoints = walkPoints;
		if (side == 0) {
			// GetComponentsInChildren includes the parent's own Transform, so the chosen path root
			// is also a point.
			spawnedDeer.GetComponent<AnimalBehavior> ().runningPoints = runPointsRight [Random.Range (0 , runPointsRight.Length)].GetComponentsInChildren <Transform>() ;
		} else {
			spawnedDeer.GetComponent<AnimalBehavior> ().runningPoints = runPointsLeft [Random.Range (0 , runPointsLeft.Length)].GetComponentsInChildren <Transform>() ;
		}
		spawnedDeer.GetComponent<AnimalBehavior> ().headShot = headShots;
		spawnedDeer.GetComponent<AnimalBehavior> ().bodyShot = bodyShots;
		spawnedDeer.GetComponent<AnimalBehavior> ().shotTextPoints = shotTextPoints;
		spawnedDeer.GetComponent<AnimalBehavior> ().canvas = canvas;
		// Called last so that every field above is already set.
		spawnedDeer.GetComponent<AnimalBehavior> ().DirectRunState ();
	}

	void Update () {
		if (started == false) {
			started = true;
			// The interval is 3, 4 or 5 seconds, picked once; the first deer appears at once.
			InvokeRepeating ("SpawnDeer" , 0.0F , Random.Range (3 , 6));
		}
		if (Gun.allowShoot == false && cancelled == false) {
			// Once cancelled, spawning does not restart, because started stays true.
			cancelled = true;
			CancelInvoke("SpawnDeer");
		}
		if (Gun.allowShoot == true && GamePlayScript.pause == false && GamePlayScript.levelClear == false && GamePlayScript.gameOver == false && started == true) {
			levelTime = levelTime - Time.deltaTime;
		}
		if (levelTime <= 0) {
			// Clamped so that the label never shows a negative time.
			levelTime = 0;
			if (GamePlayScript.gameOver == false) {
				GamePlayScript.gameOver = true ;
			} 
		}
	}

	void OnGUI () {
		if (Gun.allowShoot == true && GamePlayScript.pause == false && GamePlayScript.levelClear == false && GamePlayScript.gameOver == false) {
			// Floored, so 12.7 seconds shows as 12.
			GUI.Label (new Rect (Screen.width * 0.49f , Screen.height * 0.09f, Screen.width * 0.3f , Screen.height * 0.1f), (string.Empty + Mathf.FloorToInt(levelTime)), timerStyle);
		}
	}
}
