using UnityEngine;



public class RotateCar : MonoBehaviour

{



	// Use this for initialization

	void Start ()

	{

	}

	

	// Update is called once per frame

	void Update ()

	{

		// This spins about Y by about 0.1 degree per frame, so the speed depends on frame rate.
		transform.Rotate (0, 0.099999994f, 0);

	}

}
