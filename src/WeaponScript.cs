/*
 * An empty component that marks weapon objects for Describe's Held lookup.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
}
