/*
 * Drives one hunted animal as a state machine run from Update. It idles and walks a loop of walk
 * points, turning toward each point before walking. On a gun shot or hit it looks around and then
 * flees along the running points until it is destroyed. The static flags gunFire and stop are
 * shared by every instance, so setting either affects all animals at once. GotHit chooses a hit
 * reaction or a standing or running death from health, lowers GamePlayScript.targetNumber for
 * qualifying kills and spawns floating shot text, while reaching a FinalPoint during live play
 * sets GamePlayScript.gameOver.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnimalBehavior : MonoBehaviour {
	//here we create some variables
	public Animator animator;
	public GameObject Zombie;
	public GameObject zombieDead;
	private AnimationClip animclip;
	private NavMeshAgent agent;
	private AudioClip cryFX;
	private AudioClip dieFX;
	private AudioClip fallFX;
	/// <summary>
	/// Static, so one shot alerts every animal: Update sends each living animal that is not yet
	/// running to state 2.
	/// </summary>
	public static bool gunFire;
	public Transform[] walkPoints;
	public Transform[] runningPoints;
	public Transform[] shotTextPoints;
	public GameObject canvas;
	public GameObject shotText;
	public string[] idlePose;
	public string[] walkPose;
	public string[] lookPose;
	public string[] runPose;
	public string[] deathPose;
	public string[] shotPose;
	public string[] turnLeftPose;
	public string[] turnRightPose;
	public string[] runDeathPose;
	public CapsuleCollider myBody;
	public SphereCollider myHead;
	private string currentAnimation;
	/// <summary>
	/// Cleared whenever the state changes, so the next Update picks and crossfades a fresh pose for
	/// the new state.
	/// </summary>
	private bool animationStarted;
	/// <summary>
	/// Set once the animal flees or dies, so gunFire and later hits cannot restart the alert; after
	/// a stop it also decides whether walking or running speed comes back.
	/// </summary>
	private bool run;
	public int state;
	private int walkIndex;
	private int runIndex;
	[HideInInspector]
	public int health;
	public int runningSpeed;
	private Vector3 turningPoint;
	private Vector3 stopPosition;
	public bool thisIsTarget;
	public bool headShot = true;
	public bool bodyShot = true;
	/// <summary>
	/// Static and shared: Stop on any instance freezes all animals, and GotHit or any new Start
	/// clears it for all of them.
	/// </summary>
	public static bool stop;
	private bool stopped;
	private bool firstRot;
	private float runSpeed = 2.8f;
	private float walkspeed = 1.2f;
	private float idleSpeed = 0.5f;
	/// <summary>
	/// Makes the fall sound in states 5 and 7 play only once.
	/// </summary>
	private bool fell;
	/// <summary>
	/// Only read in Start, so DirectRunState must be called before this component's Start runs.
	/// </summary>
	private bool directRun;
	
	//here we set default values for our variables and we set some stuffs
	void Start () {
		audio.minDistance = 500f;
		cryFX = (AudioClip) Resources.Load("Cry",typeof(AudioClip));
		dieFX = (AudioClip) Resources.Load("Die",typeof(AudioClip));
		fallFX = (AudioClip) Resources.Load("Fall",typeof(AudioClip));
		animclip = Resources.Load<AnimationClip>("back_fall");
		stopped = false;
		fell = false;
		// Start resets the shared stop and gunFire flags, so each animal that starts clears them
		// for every animal.
		stop = false;
		run = false;
		firstRot = false;
		turningPoint = Vector3.zero;
		stopPosition = Vector3.zero;
		gunFire = false;
		animationStarted = false;
		state = 0;
		walkIndex = 0;
		runIndex = 0;
		health = 100;
		foreach(AnimationState anim in animation) {
			if(anim.name == "DeerWalk") {
				anim.speed = 1.5f;
			}

			if(anim.name == "DeerLook") {
				anim.speed = 2f;
			}

			if(anim.name == "DeerSprint") {
				anim.speed = 1.25f;
			}
		}

		// A direct-run animal skips idling and the alert look and flees from its first frame.
		if(directRun) {
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			animationStarted = false;
			state = 3;
			run = true;
			agent.speed = runningSpeed;
		}
	}

	//here we assign agent component to a variable
	void Awake() {
		// Fetched in Awake so the agent exists before Start, which may set its speed for a direct
		// run.
		agent = gameObject.GetComponent<NavMeshAgent>();
	}
	
	//here we control each animation in our game by the state number of the animal: 0 is idle, 1 is walking among the walking points,
	//2 is looking around after a gun fire, 3 is running among the running points until the final point where the animal is destroyed,
	//4 is the reaction to a hit, 5 is dying while standing, 6 is turning toward the next walking point and 7 is dying while running.
	void Update() {
		// While stopped, position is pinned every frame to where the freeze began. The first
		// stopped frame records that position and halts the agent and the clip, and the first
		// frame after release restores speed 2 or runningSpeed, chosen by run.
		if (stop) {
			if(!stopped) {
				stopped = true;
				stopPosition = transform.position;
				if(agent.enabled) {
					agent.Stop();
				}
				agent.speed = 0;
				animation[currentAnimation].speed = 0f;
			}

			transform.position = stopPosition;
		} else {
			if(stopped) {
				stopped = false;
				if(agent.enabled) {
					agent.Resume();
					if(!run) {
						agent.speed = 2f;
					} else {
						agent.speed = runningSpeed;
					}
					animation[currentAnimation].speed = 1f;
				}
			}
		}

		// The run guard makes a gunFire that stays set trigger the alert only once per animal.
		if(gunFire && !run && health > 0) {
			animationStarted = false;
			state = 2;
			run = true;
			agent.speed = runningSpeed;
		}

		switch(state) {
			case 0: //idle
			animator.speed = idleSpeed;
			if(animationStarted && animation[currentAnimation].normalizedTime == 0) {
				animationStarted = false;
			}

			if(!animationStarted) {
				animationStarted = true;
				currentAnimation = idlePose[Random.Range(0,idlePose.Length)];
				animation[currentAnimation].normalizedTime = 0.025f;
				animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
			}

			if(animation[currentAnimation].normalizedTime >= 0.9f) {
				animationStarted = false;
				// Integer Random.Range excludes its upper bound, so this yields 0 or 1: idle again
				// or start walking.
				state = Random.Range(0,2);
			}
			break;

			case 1: //walking
			animator.speed = walkspeed;
			// Vector3.Angle returns 0 to 180, so the check below is true whenever the point is
			// more than 90 degrees off the facing direction.
			float angle = Vector3.Angle(walkPoints[walkIndex].position - transform.position,transform.forward);
			if(angle > 90f && angle < 270f) {
				//turn toward the next walking point first
				animationStarted = false;
				state = 6;
			} else {
				if(!animationStarted) {
					agent.SetDestination(walkPoints[walkIndex].position);
					animationStarted = true;
					currentAnimation = walkPose[Random.Range(0,walkPose.Length)];
					animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
				} else {
					// Arrival counts within 5 units, and the index then wraps so the points form a
					// loop: with 3 points the order is 0, 1, 2, 0.
					if(Vector3.Distance(transform.position,agent.destination) <= 5f) {
						animationStarted = false;
						agent.Stop();
						state = 0;
						walkIndex ++ ;
						if(walkIndex >= walkPoints.Length) {
							walkIndex = 0;
						}
					}
				}
			}
			break;

			case 2: //alerted
			animator.speed = idleSpeed;
			// A normalized time of exactly zero after the pose began is read as the clip having
			// reset, and it leads on to running just like the 0.9 branch.
			if(animationStarted && animation[currentAnimation].normalizedTime == 0) {
				animationStarted = false;
				state = 3;
				GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			}

			if(!animationStarted) {
				agent.Stop();
				animationStarted = true;
				currentAnimation = lookPose[Random.Range(0,lookPose.Length)];
				animation[currentAnimation].normalizedTime = 0.025f;
				animation.CrossFade(currentAnimation,0.5f,PlayMode.StopAll);
			} else if(animation[currentAnimation].normalizedTime >= 0.9f) {
				animationStarted = false;
				state = 3;
				GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			}
			break;

			case 3: //running
			animator.speed = runSpeed;
			if(!animationStarted) {
				animationStarted = true;
				currentAnimation = runPose[Random.Range(0,runPose.Length)];
				animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
				agent.SetDestination(runningPoints[runIndex].position);
			} else {
				// Any pick other than runPose[0] clears the flag so the next frame picks again, so
				// the run settles on the first entry.
				if(currentAnimation != runPose[0]) {
					animationStarted = false;
				}
			}

			//distance between the animal and the current running point
			if(Vector3.Distance(transform.position,runningPoints[runIndex].position) <= 5f) {
				// A FinalPoint component marks an escape point. Escaping during live play (not
				// paused, not already ended, shooting allowed) loses the level.
				if(runningPoints[runIndex].GetComponent<FinalPoint>() != null) {
					if(!GamePlayScript.levelClear && !GamePlayScript.gameOver && !GamePlayScript.pause && Gun.allowShoot ) {
						GamePlayScript.gameOver = true;
					}
					Destroy(gameObject);
				} else {
					bool destroyIt = false;
					runIndex ++ ;
					// Running past the last point without meeting a FinalPoint just removes the
					// animal.
					if(runIndex >= runningPoints.Length) {
						destroyIt = true;
						Destroy(gameObject);
					}

					if(!destroyIt) {
						agent.SetDestination(runningPoints[runIndex].position);
					}
				}
			}
			break;

			case 4: //reaction to hit
			animator.speed = 0.01f;
			if(animationStarted && animation[currentAnimation].normalizedTime == 0) {
				animationStarted = false;
				state = 3;
			}

			if(!animationStarted) {
				agent.Stop();
				animationStarted = true;
				currentAnimation = shotPose[Random.Range(0,shotPose.Length)];
				animation[currentAnimation].normalizedTime = 0.025f;
				animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
			} else if(animation[currentAnimation].normalizedTime >= 0.9f) {
				animationStarted = false;
				state = 3;
			}
			break;

			case 5: //death
			if(!animationStarted) {
				animationStarted = true;
				currentAnimation = deathPose[Random.Range(0,deathPose.Length)];
				animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
			} else {
				// Plays the fall sound once, at 62 percent of the death clip.
				if(animation[currentAnimation].normalizedTime >= 0.62 && !fell) {
					audio.PlayOneShot(fallFX);
					fell = true;
				}
			}
			break;

			case 6: //turning
			float angle2 = Vector3.Angle(walkPoints[walkIndex].position - transform.position,transform.forward);
			//0 to 360 clockwise: a point on the left lies above 180
			if(Vector3.Cross(transform.forward,walkPoints[walkIndex].position - transform.position).y < 0f) {
				angle2 = 360f - angle2;
			}
			// Within 45 degrees on either side the turn ends, and the animal resumes walking, or
			// running if run is set.
			if((angle2 >= 0f && angle2 <= 45f) || (angle2 >= 315f && angle2 <= 360f)) {
				if(!run) {
					state = 1;
					animationStarted = false;
				} else {
					state = 3;
					animationStarted = false;
				}
			} else {
				if(!animationStarted) {
					animationStarted = true;
					if(angle2 > 45f && angle2 <= 180f) {
						currentAnimation = turnRightPose[Random.Range(0,turnRightPose.Length)];
						animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
					} else {
						currentAnimation = turnLeftPose[Random.Range(0,turnLeftPose.Length)];
						animation.CrossFade(currentAnimation,0.2f,PlayMode.StopAll);
					}
				}

				if(animationStarted) {
					if(angle2 > 45f && angle2 <= 180f) {
						// Turns by 20 times the fixed timestep each frame until the facing check
						// above passes.
						transform.Rotate(new Vector3(0,20f * Time.fixedDeltaTime,0));
					} else {
						transform.Rotate(new Vector3(0,-20f * Time.fixedDeltaTime,0));
					}
				}
			}
			break;

			case 7: //death while running
			// This clip was chosen and crossfaded in GotHit from deathPose[1], so deathPose needs
			// at least two entries.
			if(animation[currentAnimation].normalizedTime >= 0.62 && !fell) {
				audio.PlayOneShot(fallFX);
				fell = true;
			}
			break;
		}

	}

	//this function is called when the animal is hit
	public void GotHit(string shot, string shotPoint) {
		// Clears the shared stop flag for all animals first. Health above zero plays the hit
		// reaction (state 4) and alerts, once per animal through run. Zero or below kills the
		// animal, swapping the Zombie object for zombieDead.
		stop = false;
		if(health > 0) {
			Invoke("Cry",1);
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			if(!run) {
				animationStarted = false;
				state = 4;
				run = true;
				agent.speed = runningSpeed;
			}
		} else {
			Zombie.SetActive(false);
			zombieDead.SetActive(true);
			audio.PlayOneShot(dieFX);
			if(!run) {
				state = 5;
				animationStarted = false;
				run = true;
				agent.enabled = false;
			} else {
				// A running death keeps the agent moving for one more second before StopAgent
				// disables it, while a standing death disables it at once.
				Invoke("StopAgent",1f);
				state = 7;
				animationStarted = false;
				currentAnimation = deathPose[1];
				animation.CrossFade(currentAnimation,0.5f,PlayMode.StopAll);
				run = true;
			}

			// A kill counts by the flags: with both set any hit counts, with only bodyShot set
			// shotPoint must be "Body", with only headShot set it must be "Head", and with neither
			// set it never counts.
			if(thisIsTarget) {
				//Body and Head
				if(headShot && bodyShot) {
					GamePlayScript.targetNumber -- ;
				}
				//Body
				else if(!headShot && bodyShot) {
					if(shotPoint == "Body") {
						GamePlayScript.targetNumber -- ;
					}
				}
				//Head
				else if(headShot && !bodyShot) {
					if(shotPoint == "Head") {
						GamePlayScript.targetNumber -- ;
					}
				}
			}

			//the dead animal can't be hit anymore
			myHead.enabled = false;
			myBody.enabled = false;
			// Integer Random.Range gives a delay of 7 to 10 seconds before removal.
			Destroy(gameObject,Random.Range(7,11));
		}
	
		//to make shot text
		Transform textPoint = shotTextPoints[Random.Range(0,shotTextPoints.Length)];
		GameObject newShotText = (GameObject) Instantiate(shotText,textPoint.position,textPoint.rotation);
		newShotText.GetComponent<Text>().text = shot;
		newShotText.transform.parent = canvas.transform;
		Destroy(newShotText,1.5f);
	}

	//this function is to play the cry sound
	void Cry() {
		audio.PlayOneShot(cryFX);
	}
	
	//another function for our animals that some of them run automatically without being shot.
	public void DirectRunState() {
		directRun = true;
	}
	
	//to stop our animal
	public void Stop() {
		// Freezes this animal at once and sets the shared stop flag, which Update then enforces on
		// every animal. currentAnimation must already be set.
		stopPosition = transform.position;
		agent.Stop();
		agent.speed = 0f;
		animator.speed = 0f;
		stop = true;
		animation[currentAnimation].speed = 0f;
	}

	//to stop and disable the navigation agent
	void StopAgent() {
		agent.Stop();
		agent.enabled = false;
	}
}
