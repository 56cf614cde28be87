/*
 * Plays a random clip from sounds on this object's AudioSource in an endless coroutine. Each cycle
 * waits 5 seconds, plays only if sound is enabled, then waits a random 20 to 50 seconds by
 * default.
 */
using UnityEngine;
using System.Collections;

public class MobsSoundController : MonoBehaviour {

	public AudioClip[] sounds;
	private GameSettings settings;
	public float soundsLengthFrom = 20.0f;
	public float soundsLengthTo = 50.0f;

	// Use this for initialization
	void Start () {
		settings =  GameObject.FindWithTag("Settings").GetComponent<GameSettings>();
		StartCoroutine(Play());
	}
	
	IEnumerator Play(){
		while(true){
			yield return new WaitForSeconds(5.0f);
			if(settings.enableSound){
				audio.clip = sounds[Random.Range(0,sounds.Length)];
				audio.Play();
			}	
			yield return new WaitForSeconds(Random.Range(soundsLengthFrom, soundsLengthTo));
		}
	}

}
