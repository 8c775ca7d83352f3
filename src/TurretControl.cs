using UnityEngine;

public class TurretControl : MonoBehaviour 
{
	//Shoot speed is how fast tank rotates;
	public float speed;
	public GameObject shell;
	public Transform shellSpawn;
	public float fireRate;
	private float nextFire;

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetButton("Fire1") && Time.time > nextFire)
		{
			// nextFire starts at 0, so the first click fires at once.
			nextFire = Time.time + fireRate;
			GetComponent<AudioSource>().Play ();
			Instantiate (shell, shellSpawn.position, shellSpawn.rotation);
		}//fireing weapon
	}//update

	void FixedUpdate () 
	{
		// The aim plane is horizontal at the turret's height, so aiming works out of the screen
		// tilt.
		Plane plane = new Plane (Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		float hitDist = 0.0f;

		// Fails when the ray is parallel to or faces away from the plane; the turret keeps its
		// heading then.
		if (plane.Raycast (ray, out hitDist)) 
		{
			Vector3 targetPoint = ray.GetPoint(hitDist);
			Quaternion rotateTarget = Quaternion.LookRotation (targetPoint - transform.position);
			transform.rotation = Quaternion.RotateTowards (transform.rotation, rotateTarget, speed * Time.deltaTime);
		}//target = mouse
	}//fixed update
}//TurretControl
