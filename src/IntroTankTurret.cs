using UnityEngine;

public class IntroTankTurret : MonoBehaviour 
{
	//Shoot speed is how fast tank rotates;
	public float speed;
	public GameObject shell;
	public Transform shellSpawn;
	public float fireRate;
	private float nextFire;
	private GameObject target;
	private Transform targetTransform;

	void Start () 
	{
		nextFire = Time.time + fireRate;
		// The target is taken once in Start; if that enemy is destroyed the turret stops firing
		// and turning.
		target = GameObject.FindWithTag("Enemy");
		if (target != null)
		{
			targetTransform = target.transform;
		}//target tansform not = null
	}//Start

	// Update is called once per frame
	void Update ()
	{
		if (target != null)
		{
			// Only fires while a target exists, unlike the enemy turret.
			if (Time.time > nextFire)
			{
				nextFire = Time.time + fireRate;
				GetComponent<AudioSource>().Play ();
				Instantiate (shell, shellSpawn.position, shellSpawn.rotation);
			}//fireing weapon
		}
	}//update

	void FixedUpdate ()
	{
		if (target != null) 
		{
			Quaternion rotateTarget = Quaternion.LookRotation (targetTransform.position - transform.position);
			transform.rotation = Quaternion.RotateTowards (transform.rotation, rotateTarget, speed * Time.deltaTime);
		}//face forward
	}//fixed update

}//IntroTank Turret
