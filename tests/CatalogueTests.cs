/*
 * Checks that the weapon, helmet and level catalogues load their shipped data and merge in the
 * bought flags kept in PlayerPrefs, including the reduced edition's shorter lists. The scripts
 * share static state, so tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, as Unity scripts do.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CatalogueTests
{
	[Fact]
	public void CataloguesReadTheShippedDataAndTheBoughtFlags ()
	{
		// Clearing first means only the two flags set next count; the index is one-based, so
		// weapon_2 marks the second weapon (spear) and helmet_1 the first helmet.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("weapon_2", 1);
		PlayerPrefs.SetInt ("helmet_1", 1);
		WeaponsInfo weapons = new WeaponsInfo ("WeaponsInfo");
		HelmetsInfo helmets = new HelmetsInfo ("HelmetsInfo");
		Assert.Equal ("icons/weapons/", weapons.iconPath);
		Assert.Equal (new[] { "axe", "spear", "sword", "hammer" }, weapons.weapons.Select (w => w.name));
		Assert.Equal (new[] { false, true, false, false }, weapons.weapons.Select (w => w.isBought));
		Assert.Equal (new[] { 6, 2, 1 }, new[] { weapons.weapons [2].attack, weapons.weapons [2].shield, weapons.weapons [2].speed });
		Assert.Equal (new[] { true, false, false }, helmets.helmets.Select (h => h.isBought));

		// Setting the flag on a loaded entry persists it, which the fresh catalogue read below
		// shows.
		helmets.helmets [1].isBought = true;
		Assert.True (new HelmetsInfo ("HelmetsInfo").helmets [1].isBought);

		MyLevelsInfo levels = new MyLevelsInfo ("LevelsInfo");
		Assert.Equal (new[] { "1_1", "1_2", "2_1", "3_1", "4_1", "5_1" }, levels.levels.Keys);
		ItemInfo ai = levels.levels ["1_2"].items [1];
		Assert.Equal (new object[] { ItemInfo.CharacterType.AI, 4f, 8f, 2f, 80f, "", "spear", "cowboyhat" },
			new object[] { ai.chartype, ai.maxSpeed, ai.strenght, ai.armor, ai.health, ai.leftWeapon, ai.rightWeapon, ai.helmet });
		// An empty slot still has an entry, typed Empty.
		Assert.Equal (ItemInfo.CharacterType.Empty, levels.levels ["1_2"].items [2].chartype);
	}

	[Fact]
	public void ReducedEditionLeavesOutItemsFromThemeFiveOn ()
	{
		// The flag is static, so the finally block restores it for later tests.
		MyMApplication.isCuttedVersion = true;
		try {
			Assert.Equal (new[] { "axe", "spear", "sword" }, new WeaponsInfo ("WeaponsInfo").weapons.Select (w => w.name));
			Assert.Equal (new[] { "cowboyhat", "knighthelmet" }, new HelmetsInfo ("HelmetsInfo").helmets.Select (h => h.name));
		} finally {
			MyMApplication.isCuttedVersion = false;
		}
	}
}
