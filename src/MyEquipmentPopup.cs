using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The equipment popup opened before the fight; closing it starts the fight.
/// </summary>
public class MyEquipmentPopup : MonoBehaviour
{
	public static bool shown = false;
	public static MyEquipmentPopup currentPopup;

	public Text moneyLabel;

	void Awake ()
	{
		currentPopup = this;
		shown = false;
	}

	public static void ShowPopup ()
	{
		shown = true;
		UpdateMoney ();
	}

	public static void UpdateMoney ()
	{
		currentPopup.moneyLabel.text = MApplication.instance.profile.gold.ToString ();
	}

	public void ClosePopup ()
	{
		shown = false;
		GameController.instance.StartTheGame ();
	}
}
