using UnityEngine;
 

/// <summary>
/// Moga Look.
/// Enable this script on the character that you want to look around with the Moga controller.
/// </summary>
[AddComponentMenu("Camera-Control/Moga Look")] 
public class MOGALook : InputLook { 

	
	public MogaManager moga;
	public Inventory inventory;

	/// <summary>
	/// With deltaTime fixed at 1, the axis values act as per-frame rotation steps and do not scale
	/// with frame time.
	/// </summary>
	protected override Vector2 GetDelta(out bool update, out float deltaTime) { 
		// Is inventory open, hault motion
		if(inventory.isWindowOpen()){
			update = false;
			deltaTime = 0.0f;
			return Vector2.zero;
		}
		// yes we have an update 
		update = true; 
		// timing is unknown 
		deltaTime = 1.0f; 
		// rotation delta 
		Vector2 delta = new Vector2(moga.GetAxis(11), -moga.GetAxis(14)); 
		return delta;
	} 

	public void Update() { 
		// perform rotation 
		UpdateInput(); 
	}
} 
