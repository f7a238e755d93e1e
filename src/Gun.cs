using UnityEngine;

public class Gun : MonoBehaviour {

	// true while the player may shoot
	public static bool allowShoot;
	public GameObject bullet;
	// body shot damage of each gun
	public int[] damage;
	private int gunIndex;

	void Start () {
		allowShoot = true;
		// the gun chosen in the menu
		gunIndex = PlayerPrefs.GetInt ("Gun");
	}

	void Update () {
		if (allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver && Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = GameObject.Find ("FPSCamera").camera.ScreenPointToRay (Input.mousePosition);
			AnimalBehavior target = Physics.Raycast (ray, out hit) ? hit.transform.root.GetComponent<AnimalBehavior> () : null;
			if (target != null) {
				// this shot decides the level
				allowShoot = false;
				if (hit.collider.tag == "Head") {
					target.health = 0;
					PlayerPrefs.SetInt ("HeadShots", PlayerPrefs.GetInt ("HeadShots") + 1);
				} else {
					target.health -= damage [gunIndex];
				}
				target.Stop ();
				GameObject shot = Instantiate (bullet, transform.position, Quaternion.LookRotation (hit.point - transform.position)) as GameObject;
				shot.rigidbody.velocity = (hit.point - transform.position).normalized * 100f;
				shot.GetComponent<SniperBulletACam> ().SetTarget (hit);
			} else {
				// a miss alerts the zombies
				AnimalBehavior.gunFire = true;
			}
		}
	}
}
