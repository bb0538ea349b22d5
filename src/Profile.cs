using UnityEngine;

/// <summary>
/// The player's profile; gold is kept in PlayerPrefs.
/// </summary>
public class Profile
{
	public int gold {
		get { return PlayerPrefs.GetInt ("gold"); }
		set { PlayerPrefs.SetInt ("gold", value); }
	}
}
