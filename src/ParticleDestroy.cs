/*
 * Removes its object two seconds after it starts.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour 
{
	void Start () 
	{
		Destroy (gameObject, 2.0f);
	}//start
}//ParticleDestroy
