/*
 * Holds the fight's finished flag and score; pausing stops scaled time, and finishing marks the
 * fight done and shows the finish screen.
 */
using UnityEngine;

/// <summary>
/// The fight's state, on the main camera beside GameController.
/// </summary>
public class Game : MonoBehaviour
{
	private static Game _instance;

	public static Game instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<Game> ();
			return _instance;
		}
	}

	public bool isfinished = false;
	public int score = 0;

	public void showPause ()
	{
		MyPause.shown = true;
		MApplication.instance.pause = true;
		Time.timeScale = 0f;
	}

	public void Complete (bool isWin, int stars)
	{
		isfinished = true;
		FindObjectOfType<MyFinish> ().Show (isWin, stars);
	}
}
