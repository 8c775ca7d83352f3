using UnityEngine;

public class PlayerParentControl : MonoBehaviour 
{
	public float hp;
	public float radius;
	public float power;
	public GameObject particle;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "EnemyShell")
		{
			hp = hp - 1.0f;
			Destroy (other.gameObject);
		}//enemyshell change hp
	}//trigger
	
	void FixedUpdate()
	{
		// At or below zero, as two hits in one step can take hp past zero.
		if (hp <= 0.0f)
		{
			Component[] joints = GetComponentsInChildren(typeof(Joint));
			foreach (Joint element in joints)
			{
				Destroy (element);
			}//destroy joints

			Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
			foreach (Rigidbody rb in rigidbodies)
			{
				rb.useGravity = true;
				rb.constraints = RigidbodyConstraints.None;
				// The blast centre is each body's own position, so the force pushes mostly upward.
				Vector3 explosionPos = rb.transform.position;
				rb.AddExplosionForce (power, explosionPos, radius, 1.0f);
			}//destroy all tank pointers
			//Instantiate particle effect on medium tank collision with this
			Instantiate (particle, transform.position, Quaternion.Euler (-90.0f, 0.0f, 0.0f));
			Destroy (gameObject, 5.0f);
			// Set to 100 so this block runs only once.
			hp = 100.0f;
		}//hp = 0

	}//FixedUpdate
}//PlayerParentControl
