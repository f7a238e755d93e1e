/*
 * Shows a title screen whose "TAP TO CONTINUE" label fades in and out. Any key press loads scene
 * 1.
 */
using UnityEngine;



public class TapToContinue : MonoBehaviour

{

	public Texture2D tapBG;

	public GUIStyle style;



	public AudioClip click;



	private float val;

	private bool positive;

	

	void Start ()

	{

		if(GoogleAnalyticsV3.instance)

		{

			GoogleAnalyticsV3.instance.LogScreen("TapScreen");

			GoogleAnalyticsV3.instance.StartSession();



		}



		if(PlayerPrefs.GetString("Sound")=="FALSE")

		{

			AudioListener.volume = 0f;

		}

		else

		{

			AudioListener.volume = 1f;

		}



		val = 1f;

		positive = false;



		style.fontSize = Screen.width * 75/1000;

	}

	

	void Update ()

	{

		if(Input.anyKeyDown)

		{

			audio.PlayOneShot(click);

			Application.LoadLevel(1);

		}



		if(positive)

		{

			// Lerp only approaches its target, so aiming past 1 (at 1.2) lets val actually reach 1
			// and reverse. The lower bound uses -0.2 for the same reason.
			val = Mathf.Lerp(val, 1.2f, 0.02f);

		

			if(val >= 1f)

			{

				positive = false;

			}

		}

		else

		{

			val = Mathf.Lerp(val, -0.2f, 0.02f);

			

			if(val <= 0f)

			{

				positive = true;

			}

		}



	}



	void OnGUI()

	{

		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), tapBG);



		GUI.color = new Color(1f,1f,1f,val);



		GUI.Label(new Rect(Screen.width * 0.21f, Screen.height * 0.47f, Screen.width * 0.6f, Screen.height * 0.3f), "TAP TO CONTINUE", style);

	}

}
