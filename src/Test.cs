using UnityEngine;





public class Test : MonoBehaviour

{

	// Use this for initialization

	void Start ()

	{

	}

	

	// Update is called once per frame

	void Update ()

	{

		// This sets the material to white at 30% alpha every frame.
		renderer.material.color = new Color(1f,1f,1f,0.3f);

	}

}
