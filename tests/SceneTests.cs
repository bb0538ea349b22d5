/*
 * Drives the example scene through text commands, as a player would, and checks the shop,
 * equipment slots, arena layout, fight setup, finish, buttons, camera, promo and effect behaviour.
 * Start wipes PlayerPrefs, seeds the given keys and rebuilds the scene; Do sends commands and
 * fails if a reply contains "can't do"; Find and Slot look up components by object name or slot
 * body part. Static state such as MApplication.instance, popup flags and fighter counts carries
 * between tests, so each one begins with Start.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The jobs, run through the example's scene as a player runs them.
public class SceneTests
{
	/// <summary>
	/// Each pref is written "key=value" with an integer value, so "gold=99" sets gold to 99; a
	/// non-integer value makes int.Parse throw.
	/// </summary>
	static void Start (int theme, int level, params string[] prefs)
	{
		PlayerPrefs.DeleteAll ();
		foreach (string pref in prefs)
			PlayerPrefs.SetInt (pref.Split ('=') [0], int.Parse (pref.Split ('=') [1]));
		Scene.Build (theme, level);
	}

	static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Assert.DoesNotContain ("can't do", Scene.Do (command));
	}

	static T Find<T> (string name)
	{
		// GameObject.Find gives null for an unknown name, so the lookup then throws instead of
		// returning a default.
		return GameObject.Find (name).GetComponent<T> ();
	}

	static EquipmentItemScript Slot (string bodyPart)
	{
		// First throws when no slot has that body part.
		return Object.FindObjectsOfType<EquipmentItemScript> ().First (s => s.BodyPart == bodyPart);
	}

	[Fact]
	public void LockedSlotIsBoughtOnlyWithEnoughGold ()
	{
		// 99 gold is one short of the 100 price on the locked slot, so the first tap must fail and
		// leave gold and the bought flag untouched.
		Start (1, 1, "gold=99");
		Assert.Equal ("lock", Slot ("lefthand").icon.sprite.name);
		Assert.Equal ("100", Slot ("lefthand").cost.text);
		Do ("tap lefthand");
		Assert.Equal ("Not enough gold", Find<Text> ("message").text);
		Assert.Equal (99, MApplication.instance.profile.gold);
		Assert.False (MyMApplication.isLeftHandBought);

		// With exactly 100 the purchase goes through: 100 - 100 = 0, the money label follows, and
		// the slot drops its lock icon and price.
		MApplication.instance.profile.gold = 100;
		Do ("tap lefthand");
		Assert.Equal (0, MApplication.instance.profile.gold);
		Assert.Equal ("0", Find<Text> ("money").text);
		Assert.True (MyMApplication.isLeftHandBought);
		Assert.Equal ("default", Slot ("lefthand").icon.sprite.name);
		Assert.Equal ("", Slot ("lefthand").cost.text);
	}

	[Fact]
	public void BoughtSlotsCycleAndTheChoiceComesBackAndArmsThePlayer ()
	{
		// Left hand and head are pre-bought; weapons 1 and 3 (axe, sword) and helmet 2
		// (knighthelmet) are owned, so taps cycle through owned items and the empty default only.
		Start (1, 1, "isLeftHandBought=1", "isHeadBought=1", "weapon_1=1", "weapon_3=1", "helmet_2=1");
		Do ("tap lefthand");
		Assert.Equal ("axe", Slot ("lefthand").icon.sprite.name);
		Assert.Equal (new[] { "Attack: 5", "Defence: 1", "Speed: 0" }, new[] { Slot ("lefthand").power.text, Slot ("lefthand").shield.text, Slot ("lefthand").speed.text });
		// Two more taps pass the sword and wrap to the default, which clears the left-hand
		// equipment and its stat labels.
		Do ("tap lefthand", "tap lefthand");
		Assert.Equal ("default", Slot ("lefthand").icon.sprite.name);
		Assert.Null (MApplication.instance.leftHandEquipment);
		Assert.Equal ("", Slot ("lefthand").power.text);
		Do ("tap lefthand", "tap lefthand", "tap head");
		Assert.Equal ("sword", MApplication.instance.leftHandEquipment.name);
		Assert.Equal (new[] { "Attack: 0", "Defence: 4" }, new[] { Slot ("head").power.text, Slot ("head").shield.text });

		// Rebuilding without clearing prefs shows the chosen items were saved.
		Scene.Build (1, 1);
		Assert.Equal ("sword", Slot ("lefthand").icon.sprite.name);
		Assert.Equal ("knighthelmet", Slot ("head").icon.sprite.name);
		// Closing the popup equips the player, spawning clones under the hand and head.
		Do ("tap equipment");
		FighterParams player = Find<FighterParams> ("PlayerRagdoll");
		Assert.Equal ("sword(Clone)", player.LeftHand.transform.GetChild (1).gameObject.name);
		Assert.Equal ("knighthelmet(Clone)", player.Head.transform.GetChild (0).gameObject.name);
		Assert.Equal (new[] { 16f, 8f, 5f }, new[] { player.power, player.armor, player.maxSpeed });
	}

	/// <summary>
	/// The floor takes a share of the 13-unit-tall background that differs by theme: 0.2 for theme
	/// 1, 0.23 for theme 4, 0.25 for theme 5.
	/// </summary>
	[Theory]
	[InlineData (1, 0.2f)]
	[InlineData (4, 0.23f)]
	[InlineData (5, 0.25f)]
	public void ArenaIsSetUpWithTheThemesFloor (int theme, float floorShare)
	{
		Start (theme, 1);
		SpriteRenderer back = Find<SpriteRenderer> ("background");
		Assert.Equal ("back_" + theme, back.sprite.name);
		Assert.Equal (13f, back.bounds.size.y, 3);
		Rect visible = MApplication.instance.visibleArena, playing = MApplication.instance.PlayingArena;
		// The visible arena is 20 by 11.25 centred on the origin; the playing area starts above
		// the floor, e.g. theme 1 gives -5.625 + 13 × 0.2 = -3.025, and reaches the view's top.
		Assert.Equal (new[] { -10f, -5.625f, 20f, 11.25f }, new[] { visible.x, visible.y, visible.width, visible.height });
		Assert.Equal (-5.625f + 13f * floorShare, playing.yMin, 3);
		Assert.Equal (visible.yMax, playing.yMax, 3);
		// Measured from the background's bottom edge at -6.5: theme 1 gives -6.5 + 2.6 - 2.5 =
		// -6.4. Left (-12.5) and top (8.125) likewise sit 2.5 outside the visible edges.
		Assert.Equal (-6.5f + 13f * floorShare - 2.5f, Find<Transform> ("bottom").position.y, 3);
		Assert.Equal (-12.5f, Find<Transform> ("left").position.x, 3);
		Assert.Equal (8.125f, Find<Transform> ("top").position.y, 3);
		Assert.Equal (playing.yMin, PrizeController.prizeArea.yMin);
		// Before the fight the level label is hidden and the equipment popup is up.
		Assert.False (Find<Text> ("level").enabled);
		Assert.True (MyEquipmentPopup.shown);
	}

	[Fact]
	public void ClosingThePopupStartsTheFight ()
	{
		Start (1, 2);
		Do ("tap equipment");
		FighterParams[] fighters = Object.FindObjectsOfType<FighterParams> ();
		// Fighters come in team order, each on a layer counting down from 13 and placed 5 units
		// apart from x = -5.
		Assert.Equal (new[] { "PlayerRagdoll", "AIRagdoll", "EmptyRagdoll" }, fighters.Select (f => f.gameObject.name));
		Assert.Equal (new[] { 1, 2, 3 }, fighters.Select (f => f.team));
		Assert.Equal (new[] { 13, 12, 11 }, fighters.Select (f => f.gameObject.layer));
		// The head shares its fighter's layer while the wristband stays on layer 0.
		Assert.Equal (13, fighters [0].Head.layer);
		Assert.Equal (0, fighters [0].Wristband [0].gameObject.layer);
		Assert.Equal (new[] { -5f, 0f, 5f }, fighters.Select (f => f.transform.position.x));
		Assert.Equal (new[] { 12f, 5f, 6f, 80f }, new[] { fighters [1].power, fighters [1].armor, fighters [1].maxSpeed, fighters [1].health });
		Assert.Equal ("wristband_player", fighters [0].Wristband [1].sprite.name);
		Assert.Same (fighters [0], Object.FindObjectOfType<MyUICanvas> ().playerFighter);
		// One short wait lets the AI script attach to the AI fighter; the empty fighter gets none.
		Do ("wait 0.02");
		Assert.Null (fighters [2].Head.GetComponent<AIscript> ());
		Assert.NotNull (fighters [1].Head.GetComponent<AIscript> ());

		Assert.Equal ("Meadow - 2", Find<Text> ("level").text);
		Assert.True (Find<Text> ("hint").enabled);
		// The label stays opaque through 2.8 s and has faded out by 3.1 s.
		Do ("wait 2.8");
		Assert.Equal (1f, Find<Text> ("level").color.a);
		Do ("wait 0.3");
		Assert.Equal (0f, Find<Text> ("level").color.a);

		// With the body at x = 9.5 the size matches 9.5 / (16/9) ≈ 5.344, while x = 12 stays at
		// 5.625 instead of 6.75.
		Do ("move Body 12 0", "wait 0.02");
		Assert.Equal (5.625f, Camera.main.orthographicSize, 3);
		Do ("move Body 9.5 0", "wait 0.02");
		Assert.Equal (9.5f / (16f / 9f), Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void OtherFightersTakeWristbandsInTurn ()
	{
		Start (5, 1);
		Do ("tap equipment");
		// Theme 5 level 1 has six fighters; the non-player ones take wristbands 1 to 3 and then
		// start over.
		Assert.Equal (new[] { "wristband_player", "wristband_1", "wristband_2", "wristband_3", "wristband_1", "wristband_2" },
			Object.FindObjectsOfType<FighterParams> ().Select (f => f.Wristband [0].sprite.name));
	}

	[Fact]
	public void EscapeClosesTheFirstOpenLayer ()
	{
		Start (1, 1);
		Do ("tap lefthand");
		// The shop is flagged open by hand so Escape meets three layers; each press closes only
		// the first open one, and closing the equipment popup starts the game.
		MyShopPopup.shown = true;
		Do ("key Escape");
		Assert.Equal (new[] { false, true, true }, new[] { MessagePopup.shown, MyShopPopup.shown, MyEquipmentPopup.shown });
		Do ("key Escape");
		Assert.Equal (new[] { false, true }, new[] { MyShopPopup.shown, MyEquipmentPopup.shown });
		Do ("key Escape");
		Assert.False (MyEquipmentPopup.shown);
		Assert.True (GameController.isGameStarted);
		// With nothing open, Escape toggles pause, setting timeScale to 0 and back to 1.
		Do ("key Escape");
		Assert.True (MyPause.shown && MApplication.instance.pause);
		Assert.Equal (0f, Time.timeScale);
		Do ("key Escape");
		Assert.False (MyPause.shown || MApplication.instance.pause);
		Assert.Equal (1f, Time.timeScale);
		// Once the game is complete, Escape loads the Levels scene and the scene's camera object
		// is gone.
		Game.instance.Complete (false, 0);
		Do ("key Escape");
		Assert.Equal ("Levels", Application.loadedLevelName);
		Assert.Null (GameObject.Find ("camera"));
	}

	[Theory]
	[InlineData (81f, 3)]
	[InlineData (80f, 2)]
	[InlineData (60.5f, 2)]
	[InlineData (60f, 1)]
	public void WinGivesStarsFromThePlayersHealth (float health, int stars)
	{
		Start (1, 1);
		Do ("tap equipment");
		Find<FighterParams> ("PlayerRagdoll").setNewHealth (health);
		// No AI left while the player lives makes CheckFinish a win.
		FightersController.NUM_AI = 0;
		FightersController.instance.CheckFinish ();
		MyFinish finish = Object.FindObjectOfType<MyFinish> ();
		Assert.True (MyFinish.shown && finish.isWin && Game.instance.isfinished);
		Assert.Equal (stars, finish.stars);
	}

	[Fact]
	public void FightIsLostWhenNoPlayerIsLeft ()
	{
		Start (1, 1);
		Do ("tap equipment");
		// With both counts intact nothing finishes; zero players then gives a loss.
		FightersController.instance.CheckFinish ();
		Assert.False (MyFinish.shown);
		FightersController.NUM_PLAYER = 0;
		FightersController.instance.CheckFinish ();
		Assert.True (MyFinish.shown);
		Assert.False (Object.FindObjectOfType<MyFinish> ().isWin);
	}

	[Fact]
	public void CooldownButtonFillsThenEnables ()
	{
		Start (1, 1);
		Image image = Find<Image> ("cooldown");
		Button button = Find<Button> ("cooldown");
		// A fill of 0.25 after 5 s and full after 20.1 s fit a 20 s charge, with the button
		// disabled until full.
		Do ("tap cooldown", "wait 5");
		Assert.Equal (0.25f, image.fillAmount, 2);
		Assert.False (button.interactable);
		Do ("wait 15.1");
		Assert.Equal (1f, image.fillAmount);
		Assert.True (button.interactable);

		Do ("tap cooldown", "wait 5");
		// StopCount(false) freezes the fill where it is; StopCount(true) completes it at once and
		// re-enables the button.
		Find<CooldownButton> ("cooldown").StopCount (false);
		Do ("wait 1");
		Assert.Equal (0.25f, image.fillAmount, 2);
		Assert.False (button.interactable);
		Find<CooldownButton> ("cooldown").StopCount (true);
		Assert.Equal (1f, image.fillAmount);
		Assert.True (button.interactable);
	}

	[Fact]
	public void RechargeButtonChargesUnlessPausedOrFinished ()
	{
		Start (1, 1);
		delayedButton gauge = Find<delayedButton> ("recharge");
		MButton button = Find<MButton> ("recharge");
		Do ("wait 5");
		Assert.Equal (0.25f, gauge.value, 2);
		// The fill sprite is cropped to the charged share of a 100-unit height; the next frame
		// replaces it, and Unity's == null reports the old sprite as destroyed.
		Assert.Equal (0.25f * 100f, gauge.fill.sprite.rect.height, 0);
		Sprite crop = gauge.fill.sprite;
		Do ("wait 0.02");
		Assert.True (crop == null);
		Assert.Contains ("can't do", Scene.Do ("tap recharge"));
		// While paused the gauge doesn't charge: 5 s paused leaves it at 0.25, and 15.2 s after
		// resuming fills it.
		Do ("tap equipment", "key Escape", "wait 5");
		Assert.Equal (0.25f, gauge.value, 2);
		Do ("tap resume", "wait 15.2");
		Assert.Equal (1f, gauge.value);
		Assert.True (button.enable);
		Do ("tap recharge", "wait 0.02");
		Assert.False (button.enable);
		Assert.True (gauge.value < 0.01f);
		// A tap drains the gauge, and once the game is finished it no longer charges.
		Game.instance.isfinished = true;
		Do ("wait 5");
		Assert.True (gauge.value < 0.01f);
	}

	[Fact]
	public void CameraFollowsAnObjectInTheOuterBandWithinTheWorldView ()
	{
		Start (1, 1);
		// Moving the follower to x = 8 puts the camera at x = 4; a move to (0, 5) keeps x and sets
		// y to 2.4; at x = 60 the camera stops at 26.
		Do ("move follower 8 0", "wait 0.02");
		Assert.Equal (4f, Camera.main.transform.position.x, 3);
		Do ("move follower 0 5", "wait 0.02");
		Assert.Equal (4f, Camera.main.transform.position.x, 3);
		Assert.Equal (2.4f, Camera.main.transform.position.y, 3);
		Do ("move follower 30 2.4", "wait 0.02", "move follower 60 2.4", "wait 0.02");
		Assert.Equal (26f, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void PromoButtonBlinksUntilStoppedAndOpensTheStore ()
	{
		Start (1, 1);
		Image blip = Find<CrossPromoButton> ("promo").blipImage;
		// The blip's alpha reads about 0.5 at 0.34 s and again at 1.04 s; after StopBlip it stays
		// fixed.
		Do ("wait 0.34");
		Assert.Equal (0.5f, blip.color.a, 1);
		Do ("wait 0.7");
		Assert.Equal (0.5f, blip.color.a, 1);
		Find<CrossPromoButton> ("promo").StopBlip ();
		float alpha = blip.color.a;
		Do ("wait 0.3");
		Assert.Equal (alpha, blip.color.a);

		// The tap reports its OpenURL call on the console, so output is redirected only around the
		// tap and restored before asserting.
		StringWriter output = new StringWriter ();
		TextWriter console = System.Console.Out;
		System.Console.SetOut (output);
		Do ("tap promo");
		System.Console.SetOut (console);
		Assert.StartsWith ("OpenURL https://store.example/", output.ToString ());

		// The build config gets a different innerID and is restored in finally; a scene built with
		// it has no promo button.
		string config = Path.Combine (System.AppContext.BaseDirectory, "Resources", "AMBuildConfig.json");
		string shipped = File.ReadAllText (config);
		File.WriteAllText (config, "{\"innerID\": \"another.build\"}");
		try {
			Start (1, 1);
		} finally {
			File.WriteAllText (config, shipped);
		}
		Assert.Null (Object.FindObjectOfType<CrossPromoButton> ());
	}

	[Fact]
	public void EffectStopsAfterItsDurationAndAgainWhenReEnabled ()
	{
		Start (1, 1);
		ParticleSystem effect = Find<ParticleSystem> ("effect");
		// The effect still plays at 2.4 s and has stopped by 2.6 s; toggling it off and on
		// restarts it with the same duration.
		Do ("wait 2.4");
		Assert.True (effect.isPlaying);
		Do ("wait 0.2");
		Assert.False (effect.isPlaying);
		Do ("toggle effect", "toggle effect");
		Assert.True (effect.isPlaying);
		Do ("wait 2.6");
		Assert.False (effect.isPlaying);
	}
}
