using UnityEngine;

public class HPandDestroy : MonoBehaviour 
{
	public float hp;
	public float radius;
	public float power;
	public GameObject particle;
	private Rigidbody rb;
	private float secondBang;
	public int scoreValue;
	private GameController gameController;

	void Start ()
	{
		rb = GetComponent<Rigidbody> ();
		GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent<GameController>();
		}

	}//start

	//if collision with playershell, lower hp and destroy shell
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "PlayerShell" && hp != 100.0f)
		{
			// Each player shell removes exactly one hp, whatever its source.
			hp = hp - 1.0f;
			GetComponent<AudioSource>().Play ();
			Destroy (other.gameObject);
			gameController.AddScore (scoreValue);
		}//playershell change hp
	}//trigger

	//if HP = 0 destroy this designation game object
	void FixedUpdate()
	{
		// At or below zero, as two hits in one step can take hp past zero.
		if (hp <= 0.0f)
		{
			Component[] joints = GetComponents(typeof(Joint));
			foreach (Joint element in joints)
			{
				// Removing the joints lets this piece fall free of the tank.
				Destroy (element);
			}//destroy joints

			rb.useGravity = true;

			rb.constraints = RigidbodyConstraints.None;

			// The blast centre is half a unit behind the piece on z, pushing it forward.
			Vector3 explosionPos = new Vector3 (rb.transform.position.x, rb.transform.position.y, rb.transform.position.z - 0.5f);
			rb.AddExplosionForce (power, explosionPos, radius, 1.0f);
			//Instantiate particle effect on medium tank collision with this
			Instantiate (particle, transform.position, Quaternion.Euler (-90.0f, 0.0f, 0.0f));
			// The parent goes 1.1 s later, giving the second burst at 1.08 s a short window.
			Destroy (transform.parent.gameObject, 1.1f);
			secondBang = Time.time + 1.08f;
			// 100 marks the piece as dead so this block runs only once; an hp of 100 would also
			// match the check below.
			hp = 100.0f;
		}//hp = 0
		// Spawns a particle every physics step from 1.08 s until the parent is destroyed.
		if (hp == 100.0f && Time.time > secondBang)
		{
			//Instantiate particle effect on medium tank collision with this
			Instantiate (particle, transform.position, Quaternion.Euler (-90.0f, 0.0f, 0.0f));
		}//hp = 100 && time > explosion
	}//FixedUpdate
}//HPandDestroy
