/*
 * Backs one equipment slot, either a helmet or a weapon, for the body part named by BodyPart.
 * initialize collects the bought items of that type from MyMApplication. If the body part itself
 * is not bought, the slot shows the lock picture and a click buys it for price gold. Otherwise the
 * slot restores the last chosen item and each click cycles to the next one. Choosing an item
 * through loadSprite also writes it into the head or hand equipment of MApplication.instance,
 * which FightersController reads when it equips the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentItemScript : MonoBehaviour
{
		public Image frame;
		public Image icon;
		public Text name;
		public Text cost;

		public Text power;
		public Text shield;
		public Text speed;

		public int price = 0;

		public itemtype currentItem;

		public Button ItemButton;

		public Sprite activeFrame;

		public Sprite lockpicture;

		private List<WeaponInfo> boughtWeaponsList;
		private List<HelmetInfo> boughtHelmetsList;

		private WeaponInfo currentWeapon;

		public string BodyPart;

		private HelmetInfo currentHelmet;

		private bool isAvailableForBought = true;
		

		/// <summary>
		/// Index into the bought list of the current type. A value of -1 means nothing is chosen
		/// and the default icon is shown.
		/// </summary>
		private int currentIndex = -1;

		public enum itemtype
		{
				helmet,
				weapon,
		};

		void Start ()
		{
				initialize ();
		}

		public WeaponInfo getCurrentWeaponInfo ()
		{
				if (currentIndex == -1) 
						return null;
				return boughtWeaponsList [currentIndex];
		}

		public HelmetInfo getCurrentHelmetInfo ()
		{
				if (currentIndex == -1) 
						return null;
				return boughtHelmetsList [currentIndex];
		}

		/// <summary>
		/// Maps BodyPart to its purchase flag on MyMApplication. Any other BodyPart value counts as
		/// not bought.
		/// </summary>
		public bool getIsBodyPartBought ()
		{
		
				bool isBought = false;
				if (BodyPart == "lefthand" && MyMApplication.isLeftHandBought) {
						isBought = true;
				} else if (BodyPart == "righthand" && MyMApplication.isRightHandBought) {
						isBought = true;
				} else if (BodyPart == "head" && MyMApplication.isHeadBought) {
						isBought = true;
				}
				return isBought;
		}

		/// <summary>
		/// A BodyPart value other than the three known ones stores nothing, but the slot is still
		/// reinitialized.
		/// </summary>
		public void setIsBodyPartBought (bool value)
		{
				if (BodyPart == "lefthand") {
						MyMApplication.isLeftHandBought = value;
				} else if (BodyPart == "righthand") {
						MyMApplication.isRightHandBought = value;
				} else if (BodyPart == "head") {
						MyMApplication.isHeadBought = value;
				}
				initialize ();
		}

		public void initialize ()
		{
				if (currentItem == itemtype.helmet) {
						initializeHelmet ();
				} else {
						initializeWeapon ();
				}
		}

		public Sprite loadSprite ()
		{
				if (currentItem == itemtype.helmet) {
						return loadHelmetSprite ();
				} else {
						return loadWeaponSprite ();
				}
		}

		/// <summary>
		/// Normalizes currentIndex so cycling wraps. With two bought weapons, nextValue moves -1,
		/// 0, 1, then 2 is reset to -1 and the default icon shows. Any BodyPart other than lefthand
		/// writes to the right hand.
		/// </summary>
		private Sprite loadWeaponSprite ()
		{
				if (currentIndex < -1) {
						currentIndex = -1;
				}
				if (currentIndex >= boughtWeaponsList.Count) {
						currentIndex = -1;
				}
				// Clearing the shared equipment here means the player's fighter gets nothing in
				// that hand.
				if (currentIndex == -1) {
						if (BodyPart == "lefthand") {
								MApplication.instance.leftHandEquipment = null;
						} else {
								MApplication.instance.rightHandEquipment = null;
						}
						return Resources.Load<Sprite> (MyMApplication.allWeapons.iconPath + "default");
				}
				if (BodyPart == "lefthand") {
						MApplication.instance.leftHandEquipment = boughtWeaponsList [currentIndex];
				} else {
						MApplication.instance.rightHandEquipment = boughtWeaponsList [currentIndex];
				}
				return Resources.Load<Sprite> (MyMApplication.allWeapons.iconPath + boughtWeaponsList [currentIndex].name);
		}

		private Sprite loadHelmetSprite ()
		{
				if (currentIndex < -1) {
						currentIndex = -1;
				}
				if (currentIndex >= boughtHelmetsList.Count) {
						currentIndex = -1;
				}
				if (currentIndex == -1) {
						MApplication.instance.headEquipment = null;
						Debug.Log ("no helmet");
						return Resources.Load<Sprite> (MyMApplication.allHelmets.iconPath + "default");
				}
				MApplication.instance.headEquipment = boughtHelmetsList [currentIndex];
				Debug.Log ("current helmet " + MApplication.instance.headEquipment.name);
				return Resources.Load<Sprite> (MyMApplication.allHelmets.iconPath + boughtHelmetsList [currentIndex].name);
		}

		/// <summary>
		/// loadSprite runs before updateLabels, so the labels read an index that is already wrapped
		/// into range.
		/// </summary>
		public void nextValue ()
		{
				currentIndex++;
				icon.sprite = loadSprite ();
				updateLabels ();
		}

		private void updateLabels ()
		{
				// The Count check guards the list lookup. The helmet branch below always shows
				// attack as 0.
				if (currentItem == itemtype.weapon) {
						power.text = (currentIndex == -1 || boughtWeaponsList.Count == 0) ? string.Empty : string.Format ("{0}: {1}", Localization.getText ("attack"), boughtWeaponsList [currentIndex].attack);
						shield.text = (currentIndex == -1 || boughtWeaponsList.Count == 0) ? string.Empty : string.Format ("{0}: {1}", Localization.getText ("defence"), boughtWeaponsList [currentIndex].shield);
						speed.text = (currentIndex == -1 || boughtWeaponsList.Count == 0) ? string.Empty : string.Format ("{0}: {1}", Localization.getText ("speed"), boughtWeaponsList [currentIndex].speed);
						
				} else {
						power.text = (currentIndex == -1 || boughtHelmetsList.Count == 0) ? string.Empty : string.Format ("{0}: {1}", Localization.getText ("attack"), 0);
						shield.text = (currentIndex == -1 || boughtHelmetsList.Count == 0) ? string.Empty : string.Format ("{0}: {1}", Localization.getText ("defence"), boughtHelmetsList [currentIndex].shield);
						speed.text = (currentIndex == -1 || boughtHelmetsList.Count == 0) ? string.Empty : string.Format ("{0}: {1}", Localization.getText ("speed"), boughtHelmetsList [currentIndex].speed);
				}

				// The price is shown only while the body part is still locked.
				cost.text = getIsBodyPartBought () ? string.Empty : price.ToString ();
		}

		public void initializeWeapon ()
		{
				// The list is rebuilt on every call, so items bought since the last call appear.
				boughtWeaponsList = new List<WeaponInfo> ();
				foreach (WeaponInfo wi in MyMApplication.allWeapons.weapons) {
						if (!(wi.isBought)) {
								continue;
						}
						boughtWeaponsList.Add (wi);
				}

				Sprite sprite = null; 

				// A locked body part skips loadSprite, so currentIndex and the shared equipment
				// are left as they were.
				if (!getIsBodyPartBought ()) {
						isAvailableForBought = true;
						sprite = lockpicture;
				} else {
						isAvailableForBought = false;
						// Restores the last chosen weapon by id. An id that is not among the
						// bought weapons gives -1. An id of 0 or less leaves currentIndex
						// unchanged.
						if (BodyPart == "lefthand" && MyMApplication.lastLeftWeaponID > 0) {
								int lastIndex = -1;
								int weaponID = MyMApplication.lastLeftWeaponID;
								for (int i = 0; i < boughtWeaponsList.Count; i++) {
										WeaponInfo wi = boughtWeaponsList [i];
										if (wi.id == weaponID) {
												lastIndex = i;
												break;
										}
								}
								currentIndex = lastIndex;
						} else if (BodyPart == "righthand" && MyMApplication.lastRightWeaponID > 0) {
								int lastIndex = -1;
								int weaponID = MyMApplication.lastRightWeaponID;
								for (int i = 0; i < boughtWeaponsList.Count; i++) {
										WeaponInfo wi = boughtWeaponsList [i];
										if (wi.id == weaponID) {
												lastIndex = i;
												break;
										}
								}
								currentIndex = lastIndex;
						}
						sprite = loadSprite ();
				}

				// Falls back to the default icon when lockpicture or the loaded sprite is null.
				// The icon keeps its old sprite only if the default also fails to load.
				if (sprite == null) {
						sprite = Resources.Load<Sprite> (MyMApplication.allWeapons.iconPath + "default");
				}
				if (sprite != null)
						icon.sprite = sprite;
		
				updateLabels ();
				name.text = Localization.getText (BodyPart);
		}

		public void initializeHelmet ()
		{
				boughtHelmetsList = new List<HelmetInfo> ();
	
				foreach (HelmetInfo hi in MyMApplication.allHelmets.helmets) {
						if (!hi.isBought)
								continue;
						boughtHelmetsList.Add (hi);
				}	

				Sprite sprite = null; 
				if (!getIsBodyPartBought ()) {
						isAvailableForBought = true;
						sprite = lockpicture;
				} else {
						isAvailableForBought = false;
						// Uses the same id lookup as the weapon slot, driven by lastHelmetID.
						if (MyMApplication.lastHelmetID > 0) {
								int lastIndex = -1;
								int helmetID = MyMApplication.lastHelmetID;
								for (int i = 0; i < boughtHelmetsList.Count; i++) {
										HelmetInfo helmetInfo = boughtHelmetsList [i];
										if (helmetInfo.id == helmetID) {
												lastIndex = i;
												break;
										}
								}
								currentIndex = lastIndex;
						}
						sprite = loadSprite ();
				}
				if (sprite == null) {
						sprite = Resources.Load<Sprite> (MyMApplication.allHelmets.iconPath + "default");
				}
				if (sprite != null)
						icon.sprite = sprite;

				name.text = Localization.getText (BodyPart);
				updateLabels ();
		}

		public void BodyPartClick ()
		{
				// A locked slot uses the click to buy the part, and an unlocked slot uses it to
				// cycle items.
				if (isAvailableForBought) {
						BuyBodyPart ();
				} else {
						nextValue ();
				}
		}

		private void BuyBodyPart ()
		{
				// Gold equal to the price is enough. Only a price above the player's gold is
				// refused.
				if (price > MApplication.instance.profile.gold) {
						ShowMessage (Localization.getText ("nomoney"));
						return;
				}
				MApplication.instance.profile.gold -= price;
				MyEquipmentPopup.UpdateMoney ();
				// Marks the part bought and reinitializes, which replaces the lock picture with
				// the item icon.
				setIsBodyPartBought (true);
				initialize ();
		}

		private void ShowMessage (string message)
		{
				MessagePopup.ShowMessage (message);
		}
}
