using UnityEngine;

/// <summary>
/// The finish screen: the fight's result and stars.
/// </summary>
public class MyFinish : MonoBehaviour
{
	public static bool shown = false;

	public bool isWin;
	public int stars;

	void Awake ()
	{
		shown = false;
	}

	public void Show (bool isWin, int stars)
	{
		shown = true;
		this.isWin = isWin;
		this.stars = stars;
	}
}
