using UnityEngine;

public class HPandDestroyPlayer : MonoBehaviour 
{
	public int hp;
	public float radius;
	public float power;
	public GameObject particle;
	private Rigidbody rb;
	private float secondBang;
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
	
	//if collision with enemyshell, lower hp and destroy shell
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "EnemyShell" && hp != 100)
		{
			// The new value goes to the controller as a total.
			hp = hp - 1;
			Destroy (other.gameObject);
			GetComponent<AudioSource>().Play ();
			gameController.LowerHitpoints (hp);
		}//enemyshell change hp
	}//trigger
	
	//if HP = 0 destroy this designation game object
	void FixedUpdate()
	{
		// Runs every step while hp is at or below zero; DestroyPlayer resets hp to 100, so this
		// fires only once.
		if (hp <= 0)
		{
			// Must come before GameOver so the tank is already falling apart when the scores show.
			DestroyPlayer();
			gameController.GameOver();
		}//if hp = 0
		if (hp == 100 && Time.time > secondBang){
			//Instantiate particle effect on medium tank collision with this
			Instantiate (particle, transform.position, Quaternion.Euler (-90.0f, 0.0f, 0.0f));
		}//hp = 100 && time > explosion

	}//FixedUpdate

	public void DestroyPlayer()
	{
		Component[] joints = GetComponents(typeof(Joint));
		foreach (Joint element in joints)
		{
			Destroy (element);
		}//destroy joints
		
		rb.useGravity = true;
		
		rb.constraints = RigidbodyConstraints.None;
		
		Vector3 explosionPos = new Vector3 (rb.transform.position.x, rb.transform.position.y, rb.transform.position.z - 0.5f);
		rb.AddExplosionForce (power, explosionPos, radius, 1.0f);
		//Instantiate particle effect on medium tank collision with this
		Instantiate (particle, transform.position, Quaternion.Euler (-90.0f, 0.0f, 0.0f));
		Destroy (transform.parent.gameObject, 1.1f);
		secondBang = Time.time + 1.08f;
		// Marks the player as dead so FixedUpdate stops calling this.
		hp = 100;
	}//destroy player
}//HPandDestroy player
