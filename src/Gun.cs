using UnityEngine;

public class Gun : MonoBehaviour {

	// true while the player may shoot
	public static bool allowShoot;
}
