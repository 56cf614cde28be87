/*
 * While enabled, shows the use button and the tool and messages the tool with Enable; on disable,
 * sends Disable and hides the button. Summon only shows a red localized notice.
 */
using UnityEngine;

public class Summoner : MonoBehaviour {

	public GameObject summonEffect;
	public float summonRange = 5.0f;
	public float summonOffset = 1.0f;
	public GameObject tool;
	public Transform player;
	public InvEquipment equipment;
	public GameObject useButton;
	GameObject pet;

	void OnEnable () {
		useButton.SetActiveRecursively(true);
		tool.SetActiveRecursively(true);
		tool.SendMessage("Enable",SendMessageOptions.DontRequireReceiver);
	}

	void OnDisable(){

		// The broadcast also reaches the tool's children. The null checks let disabling run with
		// unassigned or destroyed references.
		if(tool != null)
			tool.BroadcastMessage("Disable",SendMessageOptions.DontRequireReceiver);
		if(useButton != null)
			useButton.SetActiveRecursively(false);

	}

	public void Summon(){
		Notify.Notification(Language.Get("FullOnly",this),Color.red);
	}
}
