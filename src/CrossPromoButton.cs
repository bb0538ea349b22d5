/*
 * Keeps this cross-promotion button only when the build's inner ID from AMConfigsParser equals one
 * fixed value, and destroys it otherwise. While the button is shown, blipImage pulses and a click
 * opens a store page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross promotion button.
/// </summary>
public class CrossPromoButton : MonoBehaviour
{
		public Image blipImage;

		// Use this for initialization
		void Start ()
		{
				AMConfigsParser.AMBuildParams build_params = AMConfigsParser.AMParseJsonConfig.GetAMBuildParams ();
				string inner_id = build_params.innerID;
				
				if (inner_id != "ios.405381.app-store") {
						Destroy (gameObject);
						return;
				} else {
						StartBlip ();
				}
		}

		public void StartBlip ()
		{
				Color color1 = Color.white;
				Color color2 = new Color (1f, 1f, 1f, 0f);
				// Tweens from opaque white to transparent over 0.7 s and ping-pongs without end
				// (-1). It ignores time scale, so it keeps running when Time.timeScale is zero.
				LeanTween.value (blipImage.gameObject, changeAlpha, color1, color2, 0.7f).setIgnoreTimeScale (true).setLoopPingPong (-1);

		}

		void changeAlpha (Color value)
		{
				blipImage.color = value;
		}

		public void StopBlip ()
		{
				LeanTween.cancel (blipImage.gameObject);
		}

		public void ButtonClick ()
		{
				Application.OpenURL ("https://store.example/developer/sample-studio?l=en");
		}

}
