/*
 * Shows a cooldown on a filled Image. StartCount sets the timer, and Update counts it down each
 * frame while raising fillAmount from 0 toward 1. When the timer reaches zero, or StopCount(true)
 * is called, the Button is made interactable again. Start takes the Image and Button from this
 * object when they are not assigned, and destroys the object if either is missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cooldown button.
/// </summary>
public class CooldownButton : MonoBehaviour
{
		public float defaultCooldown = 20f;

		private float currentTimer;
		private float currentCooldown = 20f;
		private float timerMultiplyer = 1.0f;
		private bool isCount;
		[SerializeField]
		private Image currentImage;
		[SerializeField]
		private Button currentButton;

		public void StartCount (float coolDown)
		{
				isCount = true;
				currentTimer = coolDown;
				currentCooldown = coolDown;
				// This is the inverse of the duration, so fill = 1 - timer/coolDown. With 20 s,
				// after 5 s the timer is 15 and the fill is 1 - 15 × 0.05 = 0.25.
				timerMultiplyer = 1.0f / coolDown;
		}

		public void StartCount ()
		{
				StartCount (defaultCooldown);
		}

		public void StopCount (bool isComplete)
		{
				isCount = false;
				if (isComplete) {
						currentImage.fillAmount = 1.0f;
						Complete ();
				}
		}

		private void Complete ()
		{
				currentButton.interactable = true;
		}

		/// <summary>
		/// Forces the Filled type, since fillAmount has no visible effect on other image types.
		/// </summary>
		private void initImage ()
		{
				if (currentImage == null) {
						currentImage = this.GetComponent<Image> ();
				}
				if (currentImage == null) {
						Debug.Log (gameObject.name + " Image component not found");
						Destroy (gameObject);
						return;
				} else {
						if (currentImage.type != Image.Type.Filled)
								currentImage.type = Image.Type.Filled;
				}
		}

		private void initButton ()
		{
				if (currentButton == null) {
						currentButton = this.GetComponent<Button> ();
				}
				if (currentButton == null) {
						Debug.Log (gameObject.name + " Button component not found");
						Destroy (gameObject);
						return;
				}
		}

		// Use this for initialization
		void Start ()
		{
				initImage ();
				initButton ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (isCount) {
						currentTimer -= Time.deltaTime;
						if (currentTimer <= 0) {
								// Clamping to zero makes the final fill exactly 1.
								currentTimer = 0;
								isCount = false;
								Complete ();
						}
						currentImage.fillAmount = 1.0f - currentTimer * timerMultiplyer;
				}
		}
}
