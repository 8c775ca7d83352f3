using UnityEngine;

public class MoveForward : MonoBehaviour 
{
	public float speed;
	private Rigidbody rb;

	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody>();
		// The speed is set once at spawn, so gravity and collisions may change it later.
		rb.velocity = transform.forward * speed;
		// Shells that hit nothing are removed after three seconds.
		Destroy (gameObject, 3.0f);
	}//start
}//MoveForward
