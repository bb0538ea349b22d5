/*
 * An empty component that marks helmet objects for Describe's Held lookup.
 */
using UnityEngine;

public class HelmetScript : MonoBehaviour
{
}
