/*
 * Takes a weapon by reparenting it under this part's transform.
 */
using UnityEngine;

public class RagdollPart : MonoBehaviour
{
	public void TakeWeapon (WeaponScript weapon)
	{
		weapon.transform.SetParent (transform);
	}
}
