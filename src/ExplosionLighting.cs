/*
 * Widens the light's range by one unit per frame for the first second, then narrows it each frame
 * until the object is destroyed at two seconds.
 */
using UnityEngine;

public class ExplosionLighting : MonoBehaviour 
{
	private Light lt;
	public float timerun;

	void Start () 
	{
		Destroy (gameObject, 2.0f);
		lt = GetComponent <Light>();
		timerun = Time.time + 1.0f;
	}

	void Update () 
	{
		if (Time.time < timerun)
		{
			lt.range = lt.range + 1;
		}//make light increase
		if (Time.time >= timerun)
		{
			lt.range = lt.range - 1;
		}//lower light
	}//update
}//Explosion
