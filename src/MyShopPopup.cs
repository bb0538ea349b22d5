using UnityEngine;

/// <summary>
/// The shop popup; what it sells is not in these files.
/// </summary>
public class MyShopPopup : MonoBehaviour
{
	public static bool shown = false;
	public static MyShopPopup currentShop;

	void Awake ()
	{
		currentShop = this;
		shown = false;
	}

	public void ClosePopup ()
	{
		shown = false;
	}
}
