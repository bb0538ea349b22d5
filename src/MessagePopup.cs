using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message box; its text is the Text beside it.
/// </summary>
public class MessagePopup : MonoBehaviour
{
	public static bool shown = false;

	void Awake ()
	{
		shown = false;
	}

	public static void ShowMessage (string text)
	{
		FindObjectOfType<MessagePopup> ().GetComponent<Text> ().text = text;
		shown = true;
	}

	public void ClosePopup ()
	{
		shown = false;
	}
}
