using UnityEngine;

public class TDShoot : MonoBehaviour 
{
	public GameObject shell;
	public Transform rightShellSpawn;
	public Transform leftShellSpawn;
	public float fireRate;
	private float nextFire;
	private bool rightfire;
	private GameObject target;

	// Use this for initialization
	void Start () 
	{
		// The first shot comes after twice fireRate, later than every shot after it.
		nextFire = Time.time + fireRate * 2;
		target = GameObject.FindWithTag("Player");
		rightfire = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.time > nextFire && target != null)
		{
			nextFire = Time.time + fireRate;
			GetComponent<AudioSource>().Play ();
			if (rightfire == true)
			{
				Instantiate (shell, rightShellSpawn.position, rightShellSpawn.rotation);
				rightfire = false;
				// The return stops the left-side check from firing in the same frame.
				return;
			}//weapon one
			if (rightfire == false)
			{
				Instantiate (shell, leftShellSpawn.position, leftShellSpawn.rotation);
				rightfire = true;
			}//weapon two
		}//No weapon when passing over
	}//update
}//TDShoot
