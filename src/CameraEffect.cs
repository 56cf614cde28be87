using UnityEngine;

public class CameraEffect : MonoBehaviour {
	public CharacterMotor motor;
	public float stepTime = 0.5f;
	public System.Action BobStepCallback;

	float stepTimer;

	// One head-bob step every stepTime seconds while the motor moves on the ground or climbs.
	void Update() {
		if (motor.GetDirection() == Vector3.zero || !(motor.grounded || motor.climb.climb)) {
			stepTimer = 0;
			return;
		}
		stepTimer += Time.deltaTime;
		if (stepTimer >= stepTime) {
			stepTimer -= stepTime;
			if (BobStepCallback != null)
				BobStepCallback();
		}
	}
}
