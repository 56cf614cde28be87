/*
 * Switches the player between touch and MOGA controller input when the MogaManager reports a
 * connect or disconnect. Start subscribes the two handlers. EnableMoga turns on MOGA look and
 * input, turns off touch look and touch control, and dims the buttons. DisableMoga reverses this
 * and restores the rotation mode saved in PlayerPrefs.
 */
using UnityEngine;

public class MOGACheck : MonoBehaviour {

	public MOGAInput input;
	public MogaManager moga;
	public MOGALook[] look;
	public TouchLook[] touchLook;
	public TouchControl touchControl;
	public UISlicedSprite[] buttons;
	public Color active;
	public Color inActive;
	public GameObject mogaWindow;
	public UISlicedSprite sprite;
	public UISlicedSprite settingsSprite;
	public UILabel lable;

	/// <summary>
	/// Set through ShowKeys; when false, a connect still switches input but leaves mogaWindow
	/// closed.
	/// </summary>
	bool showOnConnect = true;

	// Use this for initialization
	void Start () {
		moga.MogaConnected += new MogaManager.MogaConnectedDelegate(EnableMoga);
		moga.MogaDisconnected += new MogaManager.MogaDisconnectedDelegate(DisableMoga);
	}

	void EnableMoga(int version){
		foreach(UISlicedSprite button in buttons){
			button.color = inActive;

		}

		foreach(MOGALook m in look){
			m.enabled = true;
		}

		foreach(TouchLook m in touchLook){
			m.enabled = false;
		}

		touchControl.enabled = false;
		input.enabled = true;

		// A version other than 0 or 1 still switches the inputs but changes no sprite, label or
		// window.
		if(version == 0){
			if (showOnConnect) {
				mogaWindow.SetActiveRecursively(true);
			} 
			sprite.spriteName = "Pocket";
			settingsSprite.spriteName = "Pocket";
			lable.text = Language.Get("Moga_Pocket_Connected",this);
		}
		else if(version == 1) {
			if (showOnConnect) {
				mogaWindow.SetActiveRecursively(true);
			} 
			sprite.spriteName = "Pro";
			settingsSprite.spriteName = "Pro";
			lable.text = Language.Get("Moga_Pro_Connected",this);
		}
	}
	void ResetControls(){
		// 0 enables touch look, 1 tilt rotation and 2 joystick rotation; any other value turns all
		// three off.
		int rot = PlayerPrefs.GetInt("RotationControl",0);
		GameObject player = GameObject.FindWithTag("Player");
		TouchControl tc = player.GetComponent<TouchControl>();

		foreach(TouchLook m in touchLook){
			m.enabled = rot == 0;
		}

		tc.tiltRotation = rot == 1;
		tc.joyRotation = rot == 2;
	}

	void DisableMoga(){
		foreach(UISlicedSprite button in buttons){
			button.color = active;
		}

		foreach(MOGALook m in look){
			m.enabled = false;
		}

		ResetControls();

		touchControl.enabled = true;
		input.enabled = false;
		mogaWindow.SetActiveRecursively(false);

	}
	void CloseMogaWindow(){
		mogaWindow.SetActiveRecursively(false);
	}

	void ShowKeys(bool isActive){
		showOnConnect = isActive;
	}

}
