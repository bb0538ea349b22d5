/*
 * Spawns ragdoll fighters from level item data and counts the player and AI fighters. CreateChar
 * instantiates RagdollPrefab, then sets the team and AI flag from the character type. It applies
 * base stats, a wristband sprite and a physics layer, then equips weapons and a helmet, each
 * adding its stats on top. The player's gear comes from MApplication.instance, while other
 * fighters look theirs up by name in the MyMApplication catalogs. GameController resets the static
 * NUM_PLAYER and NUM_AI counters before spawning, and CheckFinish reads them to end the game and
 * award stars.
 */
using UnityEngine;

public class FightersController : MonoBehaviour {
	
	public GameObject RagdollPrefab;
	
	public FighterParams playerFighterParameters;
	
	public Sprite[] Wristband;

	public Sprite PlayerWristband;

	/// <summary>
	/// Position in Wristband for the next non-player fighter. It wraps back to 0 after the last
	/// sprite.
	/// </summary>
	private int currentWristbandNumber = 0;

	public GameObject[] WeaponProto;
	
	public GameObject AxeProto;
	
	public GameObject SpearProto;

	public GameObject[] HelmetProto;

	public GameObject cowboyHatProto;

	public GameObject knightHelmetProto;

	private static FightersController _instance;
	
	/// <summary>
	/// Found by a scene search on first use and then cached. The search repeats for as long as no
	/// instance is found.
	/// </summary>
	public static FightersController instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<FightersController> ();
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Count of spawned fighters per side. CreateChar raises these counts and CheckFinish reads
	/// them.
	/// </summary>
	public static int NUM_PLAYER;
	public static int NUM_AI = 0;

	public static GameObject CreateChar (ItemInfo characterParameters, Vector3 startPosition, int layerNumber)
	{
		GameObject Character = Instantiate (instance.RagdollPrefab, startPosition, Quaternion.identity) as GameObject;
		
		Character.SetActive (true);
		
		FighterParams fighter = Character.GetComponent<FighterParams> ();


		// Team 1 is the player and team 2 is an AI. Any other type becomes team 3 and has its
		// AIscript removed from the head.
		if (characterParameters.chartype == ItemInfo.CharacterType.You) {
			fighter.isAI = false;
			Character.name = "PlayerRagdoll";
			fighter.team = 1;
		} else if (characterParameters.chartype == ItemInfo.CharacterType.AI) {
			fighter.isAI = true;
			Character.name = "AIRagdoll";
			fighter.team = 2;
		} else {
			fighter.isAI = true;
			Destroy (fighter.Head.GetComponent<AIscript> ());
			Character.name = "EmptyRagdoll";
			fighter.team = 3;
		}
		// Base stats must be set before SetWeapons and SetHelmet add to them, because
		// SetParameters overwrites power, armor and maxSpeed.
		SetParameters (fighter, characterParameters.maxSpeed, characterParameters.strenght, characterParameters.armor, characterParameters.health);

		//change wristband
		if (characterParameters.chartype == ItemInfo.CharacterType.You) {

			SetWristbandColor (fighter, instance.PlayerWristband);
		} else {
			// Non-player fighters take wristbands in turn. With three sprites they get 0, 1, 2, 0
			// and so on, and the instance field carries the position across calls.
			SetWristbandColor (fighter, instance.Wristband [instance.currentWristbandNumber]);
			instance.currentWristbandNumber++;
			if (instance.currentWristbandNumber >= instance.Wristband.Length) {
				instance.currentWristbandNumber = 0;
			}
		}

		// The layer number comes from GameController's stack of 0 to 5, so each fighter gets a
		// distinct RagdollN layer.
		RagdollToLayer (fighter.gameObject, "Ragdoll" + layerNumber);


		if (characterParameters.chartype == ItemInfo.CharacterType.You) {
			SetWeapons (fighter,MApplication.instance.leftHandEquipment, MApplication.instance.rightHandEquipment);
			SetHelmet (fighter, MApplication.instance.headEquipment);
			NUM_PLAYER++;
		} else {
			// A name not found in a catalog gives null, which leaves that hand or the head empty.
			SetWeapons (fighter, findWeaponByName (characterParameters.leftWeapon), findWeaponByName (characterParameters.rightWeapon));
			SetHelmet (fighter, findHelmetByName (characterParameters.helmet));
			NUM_AI++;
		}
		
		return Character;
	}

	/// <summary>
	/// Linear search that returns the first match, or null when there is none.
	/// </summary>
	public static WeaponInfo findWeaponByName (string name)
	{
		WeaponInfo weaponInfo = null;
		foreach (WeaponInfo current in MyMApplication.allWeapons.weapons) {
			if (current.name == name) {
				weaponInfo = current;
				break;
			}
		}
		return weaponInfo;
	}

	public static WeaponInfo findWeaponById(int id)
	{
		WeaponInfo weaponInfo = null;
		foreach (WeaponInfo current in MyMApplication.allWeapons.weapons) {
			if (current.id == id) {
				weaponInfo = current;
				break;
			}
		}
		return weaponInfo;
	}

	public static HelmetInfo findHelmetByName (string name)
	{
		HelmetInfo helmetInfo = null;
		foreach (HelmetInfo hi in MyMApplication.allHelmets.helmets) {
			if (hi.name == name) {
				helmetInfo = hi;
				break;
			}
		}
		return helmetInfo;
	}

	public static HelmetInfo findHelmetById(int id)
	{
		HelmetInfo helmetInfo = null;
		foreach (HelmetInfo hi in MyMApplication.allHelmets.helmets) {
			if (hi.id == id) {
				helmetInfo = hi;
				break;
			}
		}
		return helmetInfo;
	}
	
	/// <summary>
	/// Only direct children are moved. Deeper descendants keep their layer.
	/// </summary>
	private static void RagdollToLayer (GameObject Ragdoll, string RagdollLayerName) {
		Ragdoll.layer = LayerMask.NameToLayer (RagdollLayerName);
		int childrenCount = Ragdoll.transform.childCount;
		for (int i=0; i<childrenCount; i++) {
			Ragdoll.transform.GetChild (i).gameObject.layer = LayerMask.NameToLayer (RagdollLayerName);
		}
	}
	
	private static void SetParameters (FighterParams fighter, float maxSpeed, float strenght, float armor, float health) {
	
		fighter.maxSpeed = maxSpeed;
		fighter.power = strenght;
		fighter.armor = armor;
		fighter.setNewHealth (health);
	}
	
	
	private static void SetWristbandColor (FighterParams fighter, Sprite Wristband) {
		fighter.Wristband [0].sprite = Wristband;
		fighter.Wristband [1].sprite = Wristband;
	}
	
	/// <summary>
	/// Stats are added only when a prototype is found. Strength 10 with a left attack of 3 and a
	/// right attack of 2 gives power 15.
	/// </summary>
	private static void SetWeapons (FighterParams fighter, WeaponInfo leftWeapon, WeaponInfo rightWeapon) {
		GameObject proto = null;
		if (leftWeapon != null) {
			proto = MyMApplication.getWeaponProto (leftWeapon);
		}

		if (proto != null) {
			GameObject weapon = Instantiate (proto, fighter.LeftHand.transform.position, Quaternion.identity) as GameObject;
			fighter.LeftHand.GetComponent<RagdollPart> ().TakeWeapon (weapon.GetComponent<WeaponScript> ());

			fighter.power += leftWeapon.attack;
			fighter.armor += leftWeapon.shield;
			fighter.maxSpeed += leftWeapon.speed;
		}

		proto = null;
		if (rightWeapon != null) {
			proto = MyMApplication.getWeaponProto (rightWeapon);
		}

		if (proto != null) {
			GameObject weapon = Instantiate (proto, fighter.RightHand.transform.position, Quaternion.identity) as GameObject;
			fighter.RightHand.GetComponent<RagdollPart> ().TakeWeapon (weapon.GetComponent<WeaponScript> ());
			
			fighter.power += rightWeapon.attack;
			fighter.armor += rightWeapon.shield;
			fighter.maxSpeed += rightWeapon.speed;
		}
	}

	/// <summary>
	/// Helmets add armor and speed but not power.
	/// </summary>
	private static void SetHelmet (FighterParams fighter, HelmetInfo helmet) {

		GameObject proto = null;
		if (helmet != null) {
			proto = MyMApplication.getHelmetProto (helmet);
		}
		
		if (proto != null) {
			GameObject helmetObject = Instantiate (proto, fighter.Head.transform.position, Quaternion.identity) as GameObject;
			fighter.TakeHelmet (helmetObject.GetComponent<HelmetScript> ());
			fighter.armor += helmet.shield;
			fighter.maxSpeed += helmet.speed;
		}
	}
	
	public void CheckFinish ()
	{
		// The AI check comes first, so if both counts are zero the result is a win. The isfinished
		// test keeps Complete from running twice. Stars follow the player's remaining health: 90
		// gives 3, 70 gives 2, and 60 or less gives 1.
		if (NUM_AI <= 0 && !Game.instance.isfinished) {
			int star = 0;
			float postfight = playerFighterParameters.health; 
			if (postfight > 80.0f) {
				star = 3;
			} else if (postfight > 60.0f) {
				star = 2;
			} else {
				star = 1;
			}
			Game.instance.Complete (true, star);
			return;
		} else if (NUM_PLAYER <= 0 && !Game.instance.isfinished) {
			Game.instance.Complete (false, 0);
			return;
		}
	}
}
