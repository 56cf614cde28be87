/*
 * Plays the player's footstep, climb, jump, water and ambient sounds, each gated by
 * GameSettings.enableSound. Awake finds the settings and starts two ambient coroutines. Each
 * frame, Update installs a step callback on the CameraEffect; the callback picks a footstep clip
 * from the block under the player. The water handlers also message the torch to stop or restart
 * its flame.
 */
using UnityEngine;
using System.Collections;

public class PlayerSoundController : MonoBehaviour {

	public TerrainLoader terrain;

	public CharacterMotor motor;
	public CameraEffect cameraEffect;
	public WalkSounds walkSounds;
	public AudioClip jumpSound;
	public AudioSource walkSoundsSource;

	public AudioClip[] backgroundSounds;
	public GameObject backgroundSoundsSource;

	public AudioClip[] morningSounds;
	public GameObject morningSoundsSource;

	public GameObject waterSoundsSource;
	public GameObject waterSplashSoundSource;

	public GameObject torch;

	public float audioStepLength = 0.3f;
	public float backgroundLength = 300.0f;

	private GameSettings settings;
	private GameObject player;

	// Use this for initialization
	void Awake () {
		settings =  GameObject.FindGameObjectWithTag("Settings").GetComponent<GameSettings>();
		StartCoroutine(BackgroundSounds());
		StartCoroutine(BackgroundSoundsSettingsCheck());
		player = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		// Plain assignment replaces the previous lambda each frame, so callbacks never stack.
		cameraEffect.BobStepCallback = () => {
			
			Blocksters.Terrain.chunk.IWorld world = terrain.world;

			var position = player.transform.position;
			// Flooring finds the block holding the player's position and y - 1 the one below it.
			// For example, position (3.7, 10.2, -0.4) reads block (3, 9, -1).
			int x = Mathf.FloorToInt( position.x );
			int y = Mathf.FloorToInt( position.y );
			int z = Mathf.FloorToInt( position.z );
			Blocksters.Terrain.chunk.BlockType blockType = world[x , y - 1 , z ].type;
				
			// Steps sound only when grounded on a solid or diggable block. An empty clip array for
			// that surface leaves the step silent.
			if(settings.enableSound && motor.grounded){
				if(blockType.solid || blockType.diggable){
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.plant && walkSounds.grassStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.grassStep[Random.Range(0,walkSounds.grassStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.ground && walkSounds.dirtStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.dirtStep[Random.Range(0,walkSounds.dirtStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.stone && walkSounds.stoneStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.stoneStep[Random.Range(0,walkSounds.stoneStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.sand && walkSounds.sandStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.sandStep[Random.Range(0,walkSounds.sandStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.wood && walkSounds.woodStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.woodStep[Random.Range(0,walkSounds.woodStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.snow && walkSounds.snowStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.snowStep[Random.Range(0,walkSounds.snowStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.glass && walkSounds.glassStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.glassStep[Random.Range(0,walkSounds.glassStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.ice   && walkSounds.iceStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.iceStep[Random.Range(0,walkSounds.iceStep.Length)]);
					} 
					if (blockType.digSound  == Blocksters.Terrain.chunk.BlockType.DigSound.iron && walkSounds.ironStep.Length > 0){
						walkSoundsSource.PlayOneShot(walkSounds.ironStep[Random.Range(0,walkSounds.ironStep.Length)]);
					} 
				}
				
			}
			else if(settings.enableSound && !motor.grounded && motor.climb.climb && walkSounds.climbStep.Length > 0){
				// While airborne and climbing, the climb clips play instead of surface steps.
				walkSoundsSource.PlayOneShot(walkSounds.climbStep[Random.Range(0,walkSounds.climbStep.Length)]);
			}

		};

	}

	/// <summary>
	/// Polls once a second and stops the background source, even mid-clip, as soon as sound or
	/// background sound is switched off.
	/// </summary>
	IEnumerator BackgroundSoundsSettingsCheck(){
		while(true){
			if(!settings.enableSound || !settings.enableBackSound){
				backgroundSoundsSource.audio.Stop();
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	IEnumerator BackgroundSounds(){
		while(true){
			
			yield return new WaitForSeconds(20.0f);
			if(settings.enableSound && settings.enableBackSound){
				backgroundSoundsSource.audio.clip = backgroundSounds[Random.Range(0,backgroundSounds.Length)];
				backgroundSoundsSource.audio.Play();
			}	
			// The integer overload excludes the maximum, so this pause is 200 to 399 whole
			// seconds.
			yield return new WaitForSeconds(Random.Range(200,400));
		}
	}

	IEnumerator MorningSoundsStart(){
		morningSoundsSource.audio.clip = morningSounds[Random.Range(0,morningSounds.Length)];
		morningSoundsSource.audio.Play();
		yield return new WaitForSeconds(5.0f);
	}
	void MorningSounds(){
		if(settings.enableSound)
			StartCoroutine(MorningSoundsStart());	
	}
	void OnEnterWater(){
		if(settings.enableSound){
			// The splash plays only if the underwater loop is not already running.
			if(!waterSoundsSource.audio.isPlaying)
				waterSplashSoundSource.audio.Play();
		}
		// EndTorch and StartTorch match TorchAnimation's methods that stop and replay the flame
		// clip. With DontRequireReceiver, a torch without them raises no error.
		torch.SendMessage("EndTorch",SendMessageOptions.DontRequireReceiver);
	}
	void OnLeaveWater(){
		waterSoundsSource.audio.Stop();
		waterSplashSoundSource.audio.Stop();
		torch.SendMessage("StartTorch",SendMessageOptions.DontRequireReceiver);
	}
	void OnWaterSurface(){
		if(settings.enableSound){
			waterSoundsSource.audio.Stop();
		}
	}
	void OnWaterDive(){
		if(settings.enableSound){
			waterSoundsSource.audio.Play();
		}
	}
	void OnJumped(){
		// Integer range 0 to 4 gives the jump clip a one-in-five chance. It plays only when both
		// the walk and water sources are silent.
		int r = Random.Range(0,5);

		if(settings.enableSound && !walkSoundsSource.audio.isPlaying  && !waterSoundsSource.audio.isPlaying && r == 0){
			walkSoundsSource.audio.clip = jumpSound;
			walkSoundsSource.audio.Play();
		}
	}

	/// <summary>
	/// One clip pool per surface. The step callback picks one at random and skips any surface whose
	/// pool is empty.
	/// </summary>
	[System.Serializable]
	public class WalkSounds{
		public AudioClip[] grassStep;
		public AudioClip[] dirtStep;
		public AudioClip[] stoneStep;
		public AudioClip[] sandStep;
		public AudioClip[] woodStep;
		public AudioClip[] snowStep;
		public AudioClip[] glassStep;
		public AudioClip[] iceStep;
		public AudioClip[] ironStep;
		public AudioClip[] climbStep;
	}
}
