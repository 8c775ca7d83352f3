/*
 * Each object tagged Enemy that enters this trigger takes boxsteal boxes through the scene's
 * GameController and spawns the boxsplosion effect at the enemy's position.
 */
using UnityEngine;

public class BoxCapture : MonoBehaviour {

	private Transform invader;
	private int boxsteal;
	private GameController gameController;
	public GameObject boxsplosion;

	// Use this for initialization
	void Start () 
	{
		// One box per enemy, so with 20 boxes the twentieth enemy to arrive makes StealBoxes end
		// the game.
		boxsteal = 1;
		GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		
	}//start

	void OnTriggerEnter (Collider other)
	{
		invader = other.transform;
		if(invader.gameObject.tag == "Enemy"){
			
			gameController.StealBoxes(boxsteal);
				Instantiate (boxsplosion, invader.position, Quaternion.Euler(-90.0f, 0.0f, 0.0f));
		}//other = Enemy
	}//onTriggerenter
}//boxcapture
