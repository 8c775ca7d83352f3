/*
 * Loads the scene whose build index is given to StartGame.
 */
using UnityEngine;

public class IntroControl : MonoBehaviour 
{

	public void StartGame(int index)
	{
		Application.LoadLevel (index);
	}//Start Game
}//IntroControl
