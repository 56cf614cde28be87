/*
 * Runs a fuel-driven diving suit. While the player is swimming with fuel, it swaps the swim
 * gravity, plays an engine sound and burns one fuel every coalEvery seconds. OnEnable defers setup
 * to the end of the frame. There it finds inventory, settings and the player's motor by tag, saves
 * the swim gravity and breath rate, and starts the UseCoal and MyUpdate loops. OnDisable puts the
 * saved values back and stops both loops.
 */
using UnityEngine;
using System.Collections;

public class SubmarineTool : MonoBehaviour {

	private CharacterMotor motor;
	private GameSettings settings;

	public Breathe breath;
	public float breathRecovery = 100.0f;
	public float breathConsuming = -100.0f;
	public float coalEvery = 30.0f;

	private float prevBreath;
	private float prevGravity;

	public GameObject model;
	public float gravity;
	public AudioSource audioSource;
	public InventoryCollector inventory;
	public UILabel label;
	public GameObject coalCountObj;

	public bool canDrive = false;


	int coalCount{
		// Read from the inventory on every access, so both loops see the current stock.
		get{ return inventory.Count("Fuel",0); }
	}

	public void AdjustCoalCount(int adj){
		// The label refreshes only when Collect reports success.
		if(inventory.Collect("Fuel",0,adj))
			UpdateCount();
	}
	public void UpdateCount(){
		// The bracketed hex is NGUI colour markup applied to the count that follows.
		label.text = Language.Get("Fuel")+": [00FF00]"+coalCount;
	}

	void OnEnable(){
		StartCoroutine(EnableSuit());
	}

	// Not named Enable: a Summoner sends that message after the activation has already started this.
	IEnumerator EnableSuit(){
		yield return new WaitForEndOfFrame();

		coalCountObj.SetActiveRecursively(true);

		inventory = GameObject.FindWithTag("Inventory").GetComponent<InventoryCollector>();
		settings = GameObject.FindWithTag("Settings").GetComponent<GameSettings>();
		motor = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>();
		settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<GameSettings>();

		prevGravity = motor.swimming.gravity;

		if(breath != null){
			prevBreath = breath.airBreathAdj;
			breath.airBreathAdj = breathRecovery;
		}

		if(model != null){
			model.SetActiveRecursively(true);
		}

		// Started by name so OnDisable can stop them with StopCoroutine using the same strings.
		StartCoroutine("UseCoal");
		StartCoroutine("MyUpdate");
		UpdateCount();
	}

	void OnDisable(){
		if(audioSource != null)
			audioSource.Stop ();


		// Null checks cover a disable that happens before EnableSuit has run. In that case prevGravity
		// and prevBreath may still be at their defaults.
		if(motor != null)
			motor.swimming.gravity = prevGravity;
		if(breath != null)
			breath.airBreathAdj = prevBreath;

		if(model != null)
			model.SetActiveRecursively(false);

		if(coalCountObj != null)
			coalCountObj.SetActiveRecursively(false);

		StopCoroutine("UseCoal");
		StopCoroutine("MyUpdate");

	}

	IEnumerator UseCoal(){
		while(true){
			yield return new WaitForSeconds(coalEvery);
			// No fuel burns out of water, and the first burn comes coalEvery seconds after
			// enabling.
			if(coalCount > 0 && motor.swimming.swimming){
				AdjustCoalCount(-1);
			}
		}
	}

	IEnumerator MyUpdate(){
		Debug.Log("Updating diver suit");
		while(true){

			// Rechecked every 3 seconds, so gravity and engine sound can lag changes in fuel or
			// swimming by up to 3 seconds.
			if(coalCount > 0 && motor.swimming.swimming){
				canDrive = true;
			}
			else if(coalCount <= 0 || !motor.swimming.swimming){
				canDrive = false;
			}

			if(canDrive){
				motor.swimming.gravity = gravity;


				if(settings.enableSound){
					if(!audioSource.audio.isPlaying)
						audioSource.audio.Play();
				}
				else{
					if(audioSource.audio.isPlaying)
						audioSource.audio.Stop();
				}
				
			}
			else{
				// Puts back the gravity saved in EnableSuit whenever driving stops.
				if(motor != null)
					motor.swimming.gravity = prevGravity;
				if(audioSource.audio.isPlaying)
					audioSource.audio.Stop();
			}


			UpdateCount();
			yield return new WaitForSeconds(3.0f);
		}
	}


}
