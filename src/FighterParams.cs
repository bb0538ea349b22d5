using UnityEngine;

/// <summary>
/// A ragdoll fighter's side, stats and parts, on the ragdoll prefab's root.
/// </summary>
public class FighterParams : MonoBehaviour
{
	public bool isAI;
	public int team;
	public float maxSpeed, power, armor, health;

	public GameObject Head, Body, LeftHand, RightHand;
	public SpriteRenderer[] Wristband;

	public void setNewHealth (float h)
	{
		health = h;
	}

	public void TakeHelmet (HelmetScript helmet)
	{
		helmet.transform.SetParent (Head.transform);
	}
}
