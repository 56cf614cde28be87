/*
 * Turns off the TouchControl on this object on PauseGame and turns it back on on ResumeGame.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	void PauseGame(){
		TouchControl touchControl = gameObject.GetComponent<TouchControl>();
		touchControl.enabled = false;
	}
	
	void ResumeGame(){
		TouchControl touchControl = gameObject.GetComponent<TouchControl>();
		touchControl.enabled = true;
	}
}
