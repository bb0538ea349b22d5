using UnityEngine;

public class MyPause : MonoBehaviour
{
	public static bool shown = false;

	void Awake ()
	{
		shown = false;
	}

	/// <summary>
	/// Closes the pause and undoes Game.showPause.
	/// </summary>
	public void Resume ()
	{
		shown = false;
		MApplication.instance.pause = false;
		Time.timeScale = 1f;
	}
}
