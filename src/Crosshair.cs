/*
 * Every three seconds, shows the crosshair if multi-touch is off, MogaManager reports a
 * connection, the gun or bow is active, or split touch controls are on; otherwise hides it.
 */
using UnityEngine;
using System.Collections;

public class Crosshair : MonoBehaviour {
	public GameObject gun;
	public GameObject bow;
	public GameObject crosshair;
	IEnumerator Start() {
		while(true) {
			if (Input.multiTouchEnabled == true) {
				if (MogaManager.isMogaConnected) {
					crosshair.SetActiveRecursively(true);
				}else if(gun.active || bow.active || GameSettings.SplitTouchControls)
				    crosshair.SetActiveRecursively(true);
				else
				    crosshair.SetActiveRecursively(false);
			}else
			    //启用准心
			    crosshair.SetActiveRecursively(true);
			// Visibility can lag a weapon switch by up to three seconds.
			yield return new WaitForSeconds(3);
		}

	}
}
