using UnityEngine;

public class PrizeController : MonoBehaviour
{
	// Prizes appear in the area above the floor.
	public static Rect prizeArea;

	public static void initialize ()
	{
		prizeArea = MApplication.instance.PlayingArena;
	}
}
