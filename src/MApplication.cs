using UnityEngine;

/// <summary>
/// The application object: the player's profile, the chosen equipment and the arena's areas.
/// </summary>
public class MApplication : MonoBehaviour
{
	private static MApplication _instance;

	public static MApplication instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<MApplication> ();
			return _instance;
		}
	}

	public Profile profile = new Profile ();

	public Rect visibleArena;
	public Rect PlayingArena;
	// The area that the camera may pan over: the background's 20 × 13 units around the origin.
	public Rect worldViewArea = new Rect (-10f, -6.5f, 20f, 13f);

	public bool pause = false;

	// Setting the equipment also saves its id (0 when empty), so a slot shows it again next time.
	WeaponInfo _leftHandEquipment;
	public WeaponInfo leftHandEquipment {
		get { return _leftHandEquipment; }
		set {
			_leftHandEquipment = value;
			MyMApplication.lastLeftWeaponID = value == null ? 0 : value.id;
		}
	}

	WeaponInfo _rightHandEquipment;
	public WeaponInfo rightHandEquipment {
		get { return _rightHandEquipment; }
		set {
			_rightHandEquipment = value;
			MyMApplication.lastRightWeaponID = value == null ? 0 : value.id;
		}
	}

	HelmetInfo _headEquipment;
	public HelmetInfo headEquipment {
		get { return _headEquipment; }
		set {
			_headEquipment = value;
			MyMApplication.lastHelmetID = value == null ? 0 : value.id;
		}
	}

	public void LoadScene (string name)
	{
		Application.LoadLevel (name);
	}
}
