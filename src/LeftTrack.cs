using UnityEngine;

[System.Serializable]
public class LeftTrack : MonoBehaviour 
{
	public float speed;
	public float audioclipspeed;
	private float modpitch;
	private Rigidbody rb;
	private AudioSource audso;



	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody> ();
		audso = GetComponent<AudioSource> ();
	}//start

	void Update ()
	{
		//modify the pitch of track audio based on the velocity
		modpitch = rb.velocity.magnitude / audioclipspeed;
		// A clamp floor of -1 is never reached because the magnitude is never negative.
		audso.pitch = Mathf.Clamp (modpitch, -1.0f, 2.0f);
	}//update

	// FixedUpdate is called once per physics step
	void FixedUpdate ()
	{
		// With the right track pushing the other way, A and D turn the tank by driving the tracks
		// in opposite directions.
		if (Input.GetKey(KeyCode.W))
		{
			rb.AddForce (transform.up * speed);
		}//w forward
		if (Input.GetKey(KeyCode.A))
		{
			rb.AddForce ( transform.up * -speed);
		}//a backward
		if (Input.GetKey(KeyCode.D))
		{
			rb.AddForce (transform.up * speed);
		}//d forward
		if (Input.GetKey(KeyCode.S))
		{
			rb.AddForce( transform.up * -speed);
		}//s backward
	}//FixedUpdate
}//leftTrack
