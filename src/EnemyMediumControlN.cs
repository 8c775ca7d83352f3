/*
 * Holds radius and power values for the inspector; Start, OnTriggerEnter and FixedUpdate have
 * empty bodies.
 */
using UnityEngine;

public class EnemyMediumControlN : MonoBehaviour 
{
	private Rigidbody rb;
	public float radius;
	public float power;
	
	void Start ()
	{
	}//Start
	
	void OnTriggerEnter (Collider other)
	{
	}//trigger

	void FixedUpdate()
	{
	}//fixed update
}//Mediumcontrol
