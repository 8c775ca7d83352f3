/*
 * Runs one round of play: a coroutine alternates waves of td and medium enemies, while public
 * methods called by other objects add damage score, set hit points and remove boxes, each
 * refreshing its HUD text. GameOver is called when StealBoxes sees no boxes left or when the
 * player's hit points reach zero. It computes the final scores, fills the scoreboard texts and
 * allows a restart with R. The player component is looked up by tag in Start, and StealBoxes calls
 * it when the boxes run out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{
	public GameObject medium;
	public Vector3 spawnValues;
	public int mediumCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;
	public int tdCount;
	public GameObject td;
	/// <summary>
	/// When true, the next pass of SpawnWaves spawns medium enemies first; the coroutine flips it
	/// after each wave.
	/// </summary>
	private bool mediumtype;
	/// <summary>
	/// Starts at 1 and rises after each medium wave; every multiple of 3 makes the waves harder.
	/// </summary>
	private int wavecount;

	public Text scoreText;
	private int score;
	public Text hitpoints;
	private int hitpointsleft;
	public Text boxes;
	private int boxesLeft;
	public Text timedisplay;
	private float  timescore;
	public Text restartText;
	public Text gameOverText;
	public Text sbDamage;
	public Text sbBoxes;
	public Text sbTime;
	public Text sbFinal;
	public float endTimes;
	private bool gameOver;
	private bool restart;
	private int finalDamageScore;
	private int finalBoxScore;
	private int finalTimeScore;
	private int finalScore;
	private HPandDestroyPlayer player;

	// Use this for initialization
	void Start () 
	{
		gameOver = false;
		restart = false;
		restartText.text = "";
		gameOverText.text = "";
		sbDamage.text = "";
		sbBoxes.text = "";
		sbTime.text = "";
		sbFinal.text = "";
		score = 0;
		hitpointsleft = 5;
		boxesLeft = 20;
		UpdateScore ();
		UpdateBoxes ();
		UpdateHitpoints ();
		// The coroutine yields on startWait before doing anything else, so the fields set below
		// are in place before it reads them.
		StartCoroutine (SpawnWaves ());
		timescore = 0;
		finalDamageScore = 0;
		finalBoxScore = 0;
		finalTimeScore = 0;
		finalScore = 0;
		mediumtype = false;
		wavecount = 1;
		GameObject playerObject = GameObject.FindWithTag ("Player");
		if (playerObject != null)
		{
			player = playerObject.GetComponent<HPandDestroyPlayer>();
		}
	}//start

	void Update ()
	{
		// restart becomes true only in GameOver, so R has no effect during play.
		if (restart) 
		{
			if(Input.GetKeyDown("r"))
				Application.LoadLevel(Application.loadedLevel);
		}//restart
	}//update

	void FixedUpdate()
	{
		// Counts physics steps since this game started, not seconds: 3000 steps shows as 30.
		timescore = timescore + 1;
		timedisplay.text = "" + Mathf.RoundToInt (timescore / 100);
	}//fixed update

	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		// Within one pass, a medium wave runs when mediumtype is set, and a td wave always
		// follows, because the medium branch clears the flag first. gameOver is checked only at
		// the top of each pass.
		while (true)
		{
			if (gameOver)
			{
				break;
			}//game over

			if (mediumtype)
			{
				for (int i= 0; i < mediumCount; i++)
				{
					Vector3 spawnPosition = new Vector3 (Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
					Quaternion spawnRotation = Quaternion.Euler (0.0f, 180.0f, 0.0f);
					Instantiate (medium, spawnPosition, spawnRotation);
					yield return new WaitForSeconds  (spawnWait);
				}//medium spawning
				yield return new WaitForSeconds (waveWait);
				mediumtype = false;
				wavecount = wavecount + 1;
				// This is first true after the second medium wave, when wavecount goes from 2 to
				// 3, and then after every third one. For example, mediumCount 2, tdCount 3 and
				// waveWait 5 become 3, 5 and 4.
				if (wavecount % 3 == 0)
				{
					mediumCount = mediumCount + 1;
					tdCount = tdCount + 2;
					waveWait = waveWait - 1;
				}//make wave harder
			}//medium spawning if

			if (mediumtype == false)
			{

				for (int i= 0; i < tdCount; i++)
				{
					Vector3 spawnPosition = new Vector3 (Random.Range(-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
					Quaternion spawnRotation = Quaternion.Euler (0.0f, 180.0f, 0.0f);
					Instantiate (td, spawnPosition, spawnRotation);
					yield return new WaitForSeconds  (spawnWait);
				}//td spawning
				yield return new WaitForSeconds (waveWait);
				mediumtype = true;
			}//td spawning if

		}//while

	}//SpawnWaves

	public void AddScore (int newScoreValue)
	{
		score = score + newScoreValue;
		UpdateScore ();
	}//addscore

	void UpdateScore()
	{
		scoreText.text = score + " damage dealt";
	}//scoreText

	public void LowerHitpoints (int newHitPointValue)
	{
		// Takes the new total, not an amount to subtract; a value outside 0 to 5 leaves the health
		// text as it was.
		hitpointsleft = newHitPointValue;
		UpdateHitpoints();
	}//hitpoints

	void UpdateHitpoints()
	{
		if (hitpointsleft == 5)
		{
			hitpoints.text = "Tank Health: ♥♥♥♥♥";
		}//5hp
		if (hitpointsleft == 4)
		{
			hitpoints.text = "Tank Health: ♥♥♥♥";
		}//4hp
		if (hitpointsleft == 3)
		{
			hitpoints.text = "Tank Health: ♥♥♥";
		}//3hp
		if (hitpointsleft == 2)
		{
			hitpoints.text = "Tank Health: ♥♥";
		}//2hp
		if (hitpointsleft == 1)
		{
			hitpoints.text = "Tank Health: ♥";
		}//1hp
		if (hitpointsleft == 0)
		{
			hitpoints.text = "TANK DESTROYED";
		}//dead
	}//UpdateHitpoints

	void UpdateBoxes()
	{
		boxes.text = boxesLeft + " Boxes left";
	}//Update Boxes

	/// <summary>
	/// newBoxValue is subtracted, so 20 boxes minus 1 leaves 19. Any count at or below zero ends
	/// the game.
	/// </summary>
	public void StealBoxes(int newBoxValue)
	{
		if (gameOver)
		{
			return;
		}//nothing left to steal after game over
		boxesLeft -= newBoxValue;
		UpdateBoxes ();
		if (boxesLeft <= 0)
		{
			// Relies on the player found in Start; the tank is blown up before the scoreboard is
			// shown.
			player.DestroyPlayer();
			boxes.text = "ALL BOXES STOLEN";
			GameOver ();
		}
	}//StealBoxes

	public void GameOver()
	{
		// endTimes is recorded but the time score uses the step counter.
		endTimes = Time.time;
		// Must run before the scoreboard lines below, which read the final values it sets.
		CalculateScore ();
		gameOverText.text = "Game Over";
		gameOver = true;
		sbDamage.text = "Damage dealt -- " + finalDamageScore;
		sbBoxes.text = "Boxes remaining -- " + finalBoxScore;
		sbTime.text = "Time survived -- " + finalTimeScore;
		sbFinal.text = "Your score -- " + finalScore;
		restartText.text = "press 'R' to restart";
		restart = true;
	}//GameOver

	void CalculateScore()
	{
		finalDamageScore = score;
		finalBoxScore = boxesLeft;
		// Same step-based time as the HUD, e.g. 4500 steps gives 45.
		finalTimeScore =  Mathf.RoundToInt (timescore / 100);
		// For example, 12 damage, 7 boxes left and a time of 45 give a final score of 64.
		finalScore = finalDamageScore + finalBoxScore + finalTimeScore;
		// Each final value is passed by name to the hosting web page's stats submit function.
		Application.ExternalCall("kongregate.stats.submit", "Damage", finalDamageScore);
		Application.ExternalCall("kongregate.stats.submit", "Time Survived", finalTimeScore);
		Application.ExternalCall("kongregate.stats.submit", "Score", finalScore);
	}//CalculateScore
}//GameController
