using UnityEngine;

/// <summary>
/// A button that a tap reaches only while enable is set.
/// </summary>
public class MButton : MonoBehaviour
{
	public bool enable = false;
}
