/*
 * Stops this object's particle system, children included, effectDuration seconds after each
 * enable, and disables any CFX_Demo_Translate on it.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {


	private float delta;
	public float effectDuration = 2.5f;
	
	private void OnEnable()
	{
		delta = effectDuration;
	}
	
	// Update is called once per frame
	void Update () {
		// Delta stays at zero or below after the stop, so the stop runs once per enable.
		if (delta > 0) {
			delta -= Time.deltaTime;
			if (delta <= 0) {
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate demo = gameObject.GetComponent<CFX_Demo_Translate>();
				if(demo != null) demo.enabled = false;
			}
		}
	}
}
