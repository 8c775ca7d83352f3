/*
 * Each press of M toggles all audio, and the volume is reapplied as 0 or 1 every frame.
 */
using UnityEngine;

public class Mute : MonoBehaviour 
{
	private bool mute;

	void Start () 
	{
		mute = false;
	}//start

	void Update ()
	{
		if (Input.GetKeyDown ("m")) 
		{
			mute = !mute;
		}//toggle

		if (mute) 
		{
			AudioListener.volume = 0.0f;
		} else if (!mute)
		{
			AudioListener.volume = 1.0f;
		}//Raise/lower volume
	}//update
}//mute
