/*
 * Holds only a reference to a fighter, with no behaviour of its own.
 */
using UnityEngine;

public class MyUICanvas : MonoBehaviour
{
	public FighterParams playerFighter;
}
