// The engine's part: builds the Game scene in code, as the Unity scene holds it, with the real
// scripts, then plays it from typed commands and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>
	/// Named roots from Build, filled anew on each build; Do falls back to it because
	/// GameObject.Find skips inactive objects such as prefabs, and Tap reads the cooldown object
	/// from it.
	/// </summary>
	static Dictionary<string, GameObject> roots;

	public static void Main (string[] args)
	{
		// The first argument is the theme and the second the level, each 1 when absent; a
		// non-numeric argument makes int.Parse throw before anything is built.
		Build (args.Length > 0 ? int.Parse (args [0]) : 1, args.Length > 1 ? int.Parse (args [1]) : 1);
		Console.Write (Describe ());
		string line;
		// Runs until input ends; each command is echoed after "> ", so the output reads as a
		// transcript.
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Console.Write (Do (line));
		}
	}

	// Objects are built inactive, their fields set, then activated: the application object and
	// the camera first.
	static GameObject Add (string name)
	{
		GameObject go = new GameObject (name);
		// The object is inactive before any component is added, so AddComponent holds back Awake
		// and OnEnable until the fields are set and the root is activated; a repeated name
		// replaces the earlier entry in roots.
		go.SetActive (false);
		roots [name] = go;
		return go;
	}

	static GameObject Child (string name, GameObject parent, float x = 0f, float y = 0f)
	{
		// Children start active but sit under an inactive root, so their scripts wait for it; x
		// and y are relative to the parent.
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent.transform);
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	static Text Label (string name, GameObject parent)
	{
		return Child (name, parent).AddComponent<Text> ();
	}

	public static void Build (int theme, int level)
	{
		// Loading first clears every root left by an earlier build and sets the level name that
		// Describe prints.
		Application.LoadLevel ("Game");
		// Set before the application object wakes, so scripts that read them see the requested
		// theme and level.
		MyMApplication.currentTheme = theme;
		MyMApplication.currentLevel = level;
		roots = new Dictionary<string, GameObject> ();
		// Activated at once, ahead of the rest: its Awake loads the weapon and helmet catalogues
		// that the prototype lines below enumerate.
		Add ("application").AddComponent<MyMApplication> ().gameObject.SetActive (true);

		GameObject camera = Add ("camera");
		camera.AddComponent<Camera> ();
		GameController controller = camera.AddComponent<GameController> ();
		camera.AddComponent<Game> ();
		camera.AddComponent<CameraScaler> ();
		controller.ArenaBack = Add ("background").AddComponent<SpriteRenderer> ();
		controller.Bottom = Add ("bottom").AddComponent<BoxCollider2D> ();
		controller.Top = Add ("top").AddComponent<BoxCollider2D> ();
		controller.Left = Add ("left").AddComponent<BoxCollider2D> ();
		controller.Right = Add ("right").AddComponent<BoxCollider2D> ();

		// Prefabs: templates under a root that stays inactive.
		GameObject prefabs = Add ("prefabs");
		GameObject ragdoll = Child ("Ragdoll", prefabs);
		FighterParams fighter = ragdoll.AddComponent<FighterParams> ();
		fighter.Head = Child ("Head", ragdoll, 0f, 0.6f);
		fighter.Head.AddComponent<AIscript> ();
		fighter.Body = Child ("Body", ragdoll);
		fighter.LeftHand = Child ("LeftHand", ragdoll, -0.5f, 0f);
		fighter.LeftHand.AddComponent<RagdollPart> ();
		fighter.RightHand = Child ("RightHand", ragdoll, 0.5f, 0f);
		fighter.RightHand.AddComponent<RagdollPart> ();
		fighter.Wristband = new SpriteRenderer[] {
			Child ("LeftWristband", fighter.LeftHand).AddComponent<SpriteRenderer> (),
			Child ("RightWristband", fighter.RightHand).AddComponent<SpriteRenderer> ()
		};
		FightersController fighters = Add ("fighters").AddComponent<FightersController> ();
		fighters.RagdollPrefab = ragdoll;
		fighters.Wristband = new Sprite[] {
			Resources.Load<Sprite> ("hud/wristband_1"),
			Resources.Load<Sprite> ("hud/wristband_2"),
			Resources.Load<Sprite> ("hud/wristband_3")
		};
		fighters.PlayerWristband = Resources.Load<Sprite> ("hud/wristband_player");
		// One template per catalogue entry, named as the entry, because MyMApplication.findProto
		// matches prototypes by name.
		fighters.WeaponProto = MyMApplication.allWeapons.weapons.Select (w => Child (w.name, prefabs).AddComponent<WeaponScript> ().gameObject).ToArray ();
		fighters.HelmetProto = MyMApplication.allHelmets.helmets.Select (h => Child (h.name, prefabs).AddComponent<HelmetScript> ().gameObject).ToArray ();

		GameObject hud = Add ("hud");
		GameVaraibles labels = hud.AddComponent<GameVaraibles> ();
		labels.LevelLabel = Label ("level", hud);
		labels.ScoreLabel = Label ("score", hud);
		labels.HintLabel = Label ("hint", hud);
		hud.AddComponent<MyUICanvas> ();

		GameObject equipment = Add ("equipment");
		// The money label must be set here, because UpdateMoney writes to it whenever the popup
		// opens.
		equipment.AddComponent<MyEquipmentPopup> ().moneyLabel = Label ("money", equipment);
		// Three slots keyed by body part, which is the name Tap matches; the numbers are their
		// prices.
		Slot ("lefthand", EquipmentItemScript.itemtype.weapon, 100, equipment);
		Slot ("righthand", EquipmentItemScript.itemtype.weapon, 150, equipment);
		Slot ("head", EquipmentItemScript.itemtype.helmet, 120, equipment);
		// The Text sits on the popup's own object because ShowMessage and Describe read it with
		// GetComponent.
		Add ("message").AddComponent<MessagePopup> ().gameObject.AddComponent<Text> ();
		Add ("pause").AddComponent<MyPause> ();
		Add ("finish").AddComponent<MyFinish> ();
		Add ("shop").AddComponent<MyShopPopup> ();

		GameObject cooldown = Add ("cooldown");
		cooldown.AddComponent<Image> ();
		cooldown.AddComponent<Button> ();
		cooldown.AddComponent<CooldownButton> ();
		GameObject recharge = Add ("recharge");
		recharge.AddComponent<MButton> ();
		recharge.AddComponent<delayedButton> ().fill = Child ("fill", recharge).AddComponent<SpriteRenderer> ();
		recharge.GetComponent<delayedButton> ().fill.sprite = Resources.Load<Sprite> ("hud/fill");
		GameObject promo = Add ("promo");
		promo.AddComponent<CrossPromoButton> ().blipImage = Child ("blip", promo).AddComponent<Image> ();
		GameObject effect = Add ("effect");
		effect.AddComponent<ParticleSystem> ();
		effect.AddComponent<CFX_AutoStopLoopedEffect> ();
		Add ("follower").AddComponent<mainRagdoll> ();

		// Every root except prefabs goes live here, so templates never run and FindObjectsOfType
		// never sees them; the application object is already active and is unaffected.
		foreach (GameObject root in roots.Values)
			if (root != prefabs)
				root.SetActive (true);
		// One fixed step, so Start runs on all new scripts before the first screen is printed.
		Engine.Run (Time.fixedDeltaTime);
	}

	static void Slot (string bodyPart, EquipmentItemScript.itemtype type, int price, GameObject popup)
	{
		GameObject go = Child (bodyPart, popup);
		EquipmentItemScript slot = go.AddComponent<EquipmentItemScript> ();
		slot.BodyPart = bodyPart;
		slot.currentItem = type;
		slot.price = price;
		slot.lockpicture = Resources.Load<Sprite> ("hud/lock");
		slot.icon = Child ("icon", go).AddComponent<Image> ();
		slot.name = Label ("name", go);
		slot.cost = Label ("cost", go);
		slot.power = Label ("power", go);
		slot.shield = Label ("shield", go);
		slot.speed = Label ("speed", go);
	}

	// Runs one command; prints the screen after it, or one line on bad input.
	public static string Do (string line)
	{
		// Runs of spaces are dropped, so "move  hud 1 2" still splits into four words.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words [0] : string.Empty;
		string name = words.Length > 1 ? words [1] : string.Empty;
		// Find sees only active objects; the roots lookup also reaches inactive roots, so toggle
		// can switch one back on. An empty or unknown name gives null.
		GameObject target = GameObject.Find (name) ?? (roots.ContainsKey (name) ? roots [name] : null);
		float x = 0f, y = 0f;
		KeyCode key;
		// Seconds become whole frames: wait 0.5 runs Math.Round(0.5 / 0.02) = 25 frames. The
		// invariant culture means the decimal point is always a dot.
		if (command == "wait" && words.Length == 2 && float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			Engine.Run (x);
		} else if (command == "key" && Enum.TryParse (name, out key)) {
			Engine.Press (key);
			Engine.Run (Time.fixedDeltaTime);
		} else if (command == "tap" && Tap (name)) {
		} else if (command == "move" && target != null && words.Length == 4 && float.TryParse (words [2], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse (words [3], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			target.transform.position = new Vector3 (x, y, 0f);
		} else if (command == "toggle" && target != null) {
			target.SetActive (!target.activeSelf);
		} else {
			return "can't do: " + line + " (commands: tap NAME, key Escape, wait SECONDS, move NAME X Y, toggle NAME)\n";
		}
		return Describe ();
	}

	// The click that the scene wires to the object; false when there is none on screen.
	static bool Tap (string name)
	{
		// Slots are found by BodyPart among active objects only, and tapping one needs the
		// equipment popup shown; a tap on equipment closes the popup, which calls GameController's
		// StartTheGame.
		EquipmentItemScript slot = Object.FindObjectsOfType<EquipmentItemScript> ().FirstOrDefault (s => s.BodyPart == name);
		Button button = roots ["cooldown"].GetComponent<Button> ();
		if (slot != null && MyEquipmentPopup.shown) {
			slot.BodyPartClick ();
		} else if (name == "equipment" && MyEquipmentPopup.shown) {
			MyEquipmentPopup.currentPopup.ClosePopup ();
		} else if (name == "resume" && MyPause.shown) {
			Object.FindObjectOfType<MyPause> ().Resume ();
		} else if (name == "cooldown" && button != null && button.interactable) {
			// Cleared before the count starts, so a second tap falls through to false while the
			// button stays non-interactable.
			button.interactable = false;
			Object.FindObjectOfType<CooldownButton> ().StartCount ();
		} else if (name == "recharge" && Object.FindObjectOfType<MButton> () != null && Object.FindObjectOfType<MButton> ().enable) {
			Object.FindObjectOfType<delayedButton> ().PushTheButton ();
		} else if (name == "promo" && Object.FindObjectOfType<CrossPromoButton> () != null) {
			Object.FindObjectOfType<CrossPromoButton> ().ButtonClick ();
		} else {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Example: a shown white label reading Level 1 prints 'Level 1' (shown, alpha 1).
	/// </summary>
	static string Show (Text label)
	{
		return string.Format ("'{0}' ({1}, alpha {2})", label.text, label.enabled ? "shown" : "hidden", label.color.a);
	}

	/// <summary>
	/// Gives the name of the first child of part that carries T, in child order, or "-" when there
	/// is none; weapons and helmets count because TakeWeapon and TakeHelmet reparent them under the
	/// hand or head.
	/// </summary>
	static string Held<T> (GameObject part)
	{
		for (int i = 0; i < part.transform.childCount; i++)
			if (part.transform.GetChild (i).GetComponent<T> () != null)
				return part.transform.GetChild (i).gameObject.name;
		return "-";
	}

	public static string Describe ()
	{
		StringBuilder s = new StringBuilder ("scene " + Application.loadedLevelName + "\n");
		// Until the Game component exists, only the scene line is printed, since every later line
		// reads the fight's objects.
		if (Game.instance == null)
			return s.ToString ();
		s.AppendFormat ("gold {0}\nequipment popup: {1}\n", MApplication.instance.profile.gold, MyEquipmentPopup.shown ? "shown" : "closed");
		foreach (EquipmentItemScript slot in MyEquipmentPopup.shown ? Object.FindObjectsOfType<EquipmentItemScript> () : new EquipmentItemScript[0])
			s.AppendFormat ("  {0}: icon {1}, cost '{2}', power '{3}', shield '{4}', speed '{5}'\n", slot.name.text, slot.icon.sprite == null ? "-" : slot.icon.sprite.name, slot.cost.text, slot.power.text, slot.shield.text, slot.speed.text);
		s.AppendFormat ("message: {0}\n", MessagePopup.shown ? Object.FindObjectOfType<MessagePopup> ().GetComponent<Text> ().text : "closed");
		MyFinish finish = Object.FindObjectOfType<MyFinish> ();
		// Example: a finish screen shown with isWin false and stars 0 prints "finish: loss, 0
		// stars".
		s.AppendFormat ("pause: {0}; finish: {1}\n", MyPause.shown ? "shown" : "closed", MyFinish.shown ? (finish.isWin ? "win, " : "loss, ") + finish.stars + " stars" : "closed");
		s.AppendFormat ("labels: level {0}, score {1}, hint {2}\n", Show (GameVaraibles.instance.LevelLabel), Show (GameVaraibles.instance.ScoreLabel), Show (GameVaraibles.instance.HintLabel));
		foreach (FighterParams f in Object.FindObjectsOfType<FighterParams> ())
			s.AppendFormat ("fighter {0}: team {1}, layer {2}, power {3}, armor {4}, maxSpeed {5}, health {6}, left {7}, right {8}, helmet {9}\n", f.gameObject.name, f.team, f.gameObject.layer, f.power, f.armor, f.maxSpeed, f.health, Held<WeaponScript> (f.LeftHand), Held<WeaponScript> (f.RightHand), Held<HelmetScript> (f.Head));
		// Figures are trimmed to at most two decimals, three for size: a position of 1.2345 prints
		// as 1.23, and a size of 1.5 as 1.5.
		s.AppendFormat ("camera: at ({0:0.##}, {1:0.##}), size {2:0.###}\n", Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.orthographicSize);
		CooldownButton cooldown = Object.FindObjectOfType<CooldownButton> ();
		if (cooldown != null)
			s.AppendFormat ("cooldown: fill {0:0.##}, interactable {1}\n", cooldown.GetComponent<Image> ().fillAmount, cooldown.GetComponent<Button> ().interactable);
		delayedButton recharge = Object.FindObjectOfType<delayedButton> ();
		if (recharge != null)
			s.AppendFormat ("recharge: gauge {0:0.##}, enable {1}\n", recharge.value, recharge.GetComponent<MButton> ().enable);
		CrossPromoButton promo = Object.FindObjectOfType<CrossPromoButton> ();
		// Gone once the promo button's object is destroyed or inactive.
		s.AppendLine (promo == null ? "promo: gone" : string.Format ("promo: blink alpha {0:0.##}", promo.blipImage.color.a));
		ParticleSystem effect = Object.FindObjectOfType<ParticleSystem> ();
		s.AppendLine (effect == null ? "effect: off" : "effect: " + (effect.isPlaying ? "playing" : "stopped"));
		return s.ToString ();
	}
}
