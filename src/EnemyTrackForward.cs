/*
 * Pushes the Rigidbody along its local up axis each physics step and sets the attached audio's
 * pitch from the body's speed.
 */
using UnityEngine;

public class EnemyTrackForward : MonoBehaviour 
{
	public float speed = 0.05f;
	public float audioclipspeed;
	private float modpitch;
	private Rigidbody rb;
	private AudioSource audso;

	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody> ();
		audso = GetComponent<AudioSource> ();

	}//Start
	void Update ()
	{
		// A speed of 3 with audioclipspeed 2 gives pitch 1.5; any speed above 4 is clamped to 2.
		modpitch = rb.velocity.magnitude / audioclipspeed;
		audso.pitch = Mathf.Clamp (modpitch, -1.0f, 2.0f);
	}//update

	void FixedUpdate () 
	{
		rb.AddForce (transform.up * speed);
	}//FixedUpdate
}//TrackForward
