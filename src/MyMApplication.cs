/*
 * Adds static game state to the application object. Awake loads the weapon, helmet and level
 * catalogues from Resources XML, and the properties read and write purchase flags and last chosen
 * equipment ids straight through PlayerPrefs. Flags are stored as 1 or 0, so a key never written
 * reads as 0 and therefore false. Prototype lookups search FightersController's arrays by item
 * name.
 */
using UnityEngine;

/// <summary>
/// The game's static state: the catalogues, the chosen level and what is bought, kept in
/// PlayerPrefs so that it lasts between runs.
/// </summary>
public class MyMApplication : MApplication
{
	public static WeaponsInfo allWeapons;
	public static HelmetsInfo allHelmets;
	public static MyLevelsInfo allLevels;

	// Set by the level choice.
	public static int currentTheme = 1;
	public static int currentLevel = 1;

	// The reduced edition's build switch.
	public static bool isCuttedVersion = false;

	/// <summary>
	/// Runs when the application object wakes; Scene's Build activates that object before creating
	/// prototypes, which enumerate these catalogues.
	/// </summary>
	void Awake ()
	{
		allWeapons = new WeaponsInfo ("WeaponsInfo");
		allHelmets = new HelmetsInfo ("HelmetsInfo");
		allLevels = new MyLevelsInfo ("LevelsInfo");
	}

	public static bool isLeftHandBought {
		get { return PlayerPrefs.GetInt ("isLeftHandBought") == 1; }
		set { PlayerPrefs.SetInt ("isLeftHandBought", value ? 1 : 0); }
	}

	public static bool isRightHandBought {
		get { return PlayerPrefs.GetInt ("isRightHandBought") == 1; }
		set { PlayerPrefs.SetInt ("isRightHandBought", value ? 1 : 0); }
	}

	public static bool isHeadBought {
		get { return PlayerPrefs.GetInt ("isHeadBought") == 1; }
		set { PlayerPrefs.SetInt ("isHeadBought", value ? 1 : 0); }
	}

	/// <summary>
	/// Reads 0 until set; MApplication's equipment setters also write 0 for an empty slot.
	/// </summary>
	public static int lastLeftWeaponID {
		get { return PlayerPrefs.GetInt ("lastLeftWeaponID"); }
		set { PlayerPrefs.SetInt ("lastLeftWeaponID", value); }
	}

	public static int lastRightWeaponID {
		get { return PlayerPrefs.GetInt ("lastRightWeaponID"); }
		set { PlayerPrefs.SetInt ("lastRightWeaponID", value); }
	}

	public static int lastHelmetID {
		get { return PlayerPrefs.GetInt ("lastHelmetID"); }
		set { PlayerPrefs.SetInt ("lastHelmetID", value); }
	}

	public static bool getIsWeaponBought (int id)
	{
		// One key per id: weapon 3 is stored under weapon_3.
		return PlayerPrefs.GetInt ("weapon_" + id) == 1;
	}

	public static void setIsWeaponBought (int id, bool value)
	{
		PlayerPrefs.SetInt ("weapon_" + id, value ? 1 : 0);
	}

	public static bool getIsHelmetBought (int id)
	{
		return PlayerPrefs.GetInt ("helmet_" + id) == 1;
	}

	public static void setIsHelmetBought (int id, bool value)
	{
		PlayerPrefs.SetInt ("helmet_" + id, value ? 1 : 0);
	}

	/// <summary>
	/// The prototype whose name is the item's name, else null.
	/// </summary>
	public static GameObject getWeaponProto (WeaponInfo weapon)
	{
		return findProto (FightersController.instance.WeaponProto, weapon.name);
	}

	public static GameObject getHelmetProto (HelmetInfo helmet)
	{
		return findProto (FightersController.instance.HelmetProto, helmet.name);
	}

	/// <summary>
	/// Returns the first prototype whose name equals the given name, or null when none does, so
	/// callers must check the result; it needs FightersController.instance to exist.
	/// </summary>
	static GameObject findProto (GameObject[] protos, string name)
	{
		foreach (GameObject proto in protos) {
			if (proto.name == name)
				return proto;
		}
		return null;
	}
}
