/*
 * Holds the HUD's level, score and hint labels, reached through a lazily found and cached
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameVaraibles : MonoBehaviour
{
	private static GameVaraibles _instance;

	public static GameVaraibles instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<GameVaraibles> ();
			return _instance;
		}
	}

	public Text LevelLabel, ScoreLabel, HintLabel;
}
