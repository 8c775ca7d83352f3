using UnityEngine;

public class EnemyTrackShoot : MonoBehaviour 
{
	//Shoot speed is how fast tank rotates;
	public float speed;
	public GameObject shell;
	public Transform shellSpawn;
	public float fireRate;
	private float nextFire;
	private GameObject target;
	private Transform targetTransform;

	// Use this for initialization
	void Start () 
	{
		// The first shot waits one full fireRate after spawning.
		nextFire = Time.time + fireRate;
		target = GameObject.FindWithTag("Player");
		if (target != null)
		{
			targetTransform = target.transform;
		}//target tansform not = null
	}//Start
	
	// Update is called once per frame
	void Update ()
	{
		// Fires on the timer even when no player is found, unlike the turning below.
		if (Time.time > nextFire)
		{
			nextFire = Time.time + fireRate;
			GetComponent<AudioSource>().Play ();
			Instantiate (shell, shellSpawn.position, shellSpawn.rotation);
		}
	}//update

	void FixedUpdate () 
	{
		if (target != null)
		{
			// Needs targetTransform, which is set only when the player was found in Start.
			Quaternion rotateTarget = Quaternion.LookRotation (targetTransform.position - transform.position);
			// Turns at most speed degrees per second, so a fast-moving player can outpace the
			// turret.
			transform.rotation = Quaternion.RotateTowards (transform.rotation, rotateTarget, speed * Time.deltaTime);
		}//target = player
	}//fixed update
}//track shoot
