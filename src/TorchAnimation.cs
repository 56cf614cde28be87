/*
 * Animates a held torch. Walk or idle on a base layer follows the motor, while the flame clip
 * plays on a higher layer so those crossfades leave it running.
 */
using UnityEngine;

public class TorchAnimation : MonoBehaviour {

	public string walkAnimationName;
	public string idleAnimationName;
	public string flameAnimationName;
	public CharacterMotor motor;

	void Start(){
		animation.wrapMode = WrapMode.PingPong;
		animation[idleAnimationName].wrapMode = WrapMode.Loop;

		animation[walkAnimationName].layer = -1;
		animation[idleAnimationName].layer = -1;
		animation[flameAnimationName].layer = 1;

		animation.Stop();
		animation.Play(flameAnimationName);

	}

	void Update(){
		// A threshold of 0.1 is about length 0.32; a direction of (0.3, 0, 0) gives 0.09 and stays
		// idle.
		if(motor.GetDirection().sqrMagnitude > 0.1 && motor.grounded){
			animation.CrossFade(walkAnimationName,0.3f);
		}
		else{
			animation.CrossFade(idleAnimationName,0.3f);
		}
		
	}

	void EndTorch(){
		animation.Stop(flameAnimationName);
	}

	void StartTorch(){
		animation.Play(flameAnimationName);
	}
}
