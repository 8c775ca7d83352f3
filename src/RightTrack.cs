using UnityEngine;

public class RightTrack : MonoBehaviour 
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
		audso.pitch = Mathf.Clamp (modpitch, -1.0f, 2.0f);
	}//update

	void FixedUpdate ()
	{
		//rigidbody can receive control
		if (Input.GetKey(KeyCode.W))
		{
			rb.AddForce (transform.up * speed);
		}//w forward
		if (Input.GetKey(KeyCode.A))
		{
			// A and D are the reverse of the left track, giving a turn on the spot.
			rb.AddForce (transform.up * speed);
		}//a forward
		if (Input.GetKey(KeyCode.D))
		{
			rb.AddForce (transform.up * -speed);
		}//d backward
		if (Input.GetKey(KeyCode.S))
		{
			rb.AddForce (transform.up * -speed);
		}//s backward
	}//FixedUpdate
}//rightTrack
