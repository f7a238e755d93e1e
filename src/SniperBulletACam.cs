/*
 * Runs a slow-motion bullet camera. Start divides the time scale by 70, and Update then eases it
 * toward 3.5 while the bullet spins. Within 7.5 units of the hit point, the camera detaches and
 * the time scale eases toward 0.5 while the camera turns toward the target. When the path length
 * travelled reaches the raycast distance, the hit is reported to AnimalBehavior as a head or body
 * shot. 3.5 seconds later, setBack restores normal time and sets level clear or game over.
 * SetTarget must supply a hit with a collider before Update runs.
 */
using UnityEngine;



public class SniperBulletACam : MonoBehaviour

{

	public GameObject myCam;

	public GameObject bloodEffect;

	public AudioClip hitFX;

	

	private Camera FPSMain, gunView;

	private Vector3 rotationAngle, camLerpPos;

	private Vector3 previousPos, currentPos;

	private float initialMaxDeltaTime;

	private float distanceCovered;

	private RaycastHit target;

	private bool stopCam, targetHit, stopTimeLerp;

	

	void Start ()

	{

		previousPos = transform.position;	

		currentPos = transform.position;

		

		FPSMain.enabled = false;

		gunView.enabled = false;



		stopTimeLerp = false;



		camLerpPos = Vector3.zero;



		stopCam = false;

		targetHit = false;



		rotationAngle = new Vector3(0,0,360);



		Time.timeScale /= 70f;

		// fixedDeltaTime tracks the time scale, so physics steps keep pace with slowed time. For
		// example, 1 / 70 ≈ 0.0143 gives a fixed step of about 0.000286.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;	

		initialMaxDeltaTime = Time.maximumDeltaTime;

		Time.maximumDeltaTime /= 70f;

	}



	void Awake()

	{

		FPSMain = GameObject.Find("FPSCamera").camera;

		gunView = GameObject.Find("GunView").camera;

	}



	void Update ()

	{

		currentPos = transform.position;



		// Adds up per-frame displacement, so this is the length of the path travelled rather than
		// the straight-line distance.
		distanceCovered += Vector3.Distance(currentPos, previousPos);



		if(!stopCam && !stopTimeLerp)

		{

			Time.timeScale = Mathf.Lerp(Time.timeScale, 3.5f, Time.deltaTime * 0.8f);

			

			Time.fixedDeltaTime = 0.02f * Time.timeScale;

			

			Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;

		}



		transform.Rotate(rotationAngle * Time.deltaTime * 0.75f);



		if(Vector3.Distance(transform.position, target.point) <= 7.5f && stopCam == false)

		{

			stopCam = true;



			myCam.transform.parent = null;



			camLerpPos = myCam.transform.position + new Vector3(0,4,5);

		}



		if(stopCam)

		{

			if(!stopTimeLerp)

			{

				Time.timeScale = Mathf.Lerp(Time.timeScale, 0.5f, Time.deltaTime * 5f);

				

				Time.fixedDeltaTime = 0.02f * Time.timeScale;

				

				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;

			}



			myCam.transform.rotation = Quaternion.Slerp(myCam.transform.rotation, Quaternion.LookRotation(target.transform.position - myCam.transform.position), Time.deltaTime);



			myCam.transform.position = Vector3.Slerp(myCam.transform.position, camLerpPos, Time.deltaTime);

		}





		if(distanceCovered >= target.distance && !targetHit)

		{

			audio.PlayOneShot(hitFX);



			Invoke("setBack", 3.5f);



			targetHit = true;



			// Blood is parented to the hit object, so it moves with that object until it is
			// destroyed after 2 seconds.
			GameObject blood = (GameObject)Instantiate(bloodEffect, transform.root.position, transform.root.rotation);



			blood.transform.parent = target.transform;



			string shot;

			

			if(target.collider.tag == "Head")

			{

				shot = "Head Shot";

			}

			else

			{

				shot = "Body Shot";

			}



			if(shot == "Head Shot")

			{

				target.transform.root.GetComponent<AnimalBehavior>().GotHit(shot, "Head");

			}

			else

			{

				target.transform.root.GetComponent<AnimalBehavior>().GotHit(shot, "Body");

			}



			Destroy(blood, 2f);

		}



		previousPos = transform.position;

	}



	void setBack()

	{

		stopTimeLerp = true;



		Time.timeScale = 1f;

		

		Time.fixedDeltaTime = 0.02f * Time.timeScale;

		

		Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime;



		if(target.transform.root.GetComponent<AnimalBehavior>().headShot && target.collider.tag == "Head")

		{

			GamePlayScript.levelClear = true;

		}

		else if(target.transform.root.GetComponent<AnimalBehavior>().bodyShot && target.collider.tag == "Body")

		{

			GamePlayScript.levelClear = true;

		}

		else

		{

			GamePlayScript.gameOver = true;

		}



	}

	

	public void SetTarget(RaycastHit hit)

	{

		target = hit;

	}

}
