using UnityEngine;

public class Pause : MonoBehaviour {

	/// <summary>
	/// Only turns TouchControl on or off on this same object; other input components keep running.
	/// </summary>
	void PauseGame(){
		TouchControl pj = gameObject.GetComponent<TouchControl>();
		pj.enabled = false;
	}
	
	void ResumeGame(){
		TouchControl pj = gameObject.GetComponent<TouchControl>();
		pj.enabled = true;
	}
}
