using UnityEngine;

public class Breathe : MonoBehaviour {
	public float air = 100.0f;
	// How much air changes each second while the player swims.
	public float airBreathAdj = -5.0f;

	CharacterMotor motor;

	void Awake() {
		motor = GetComponent<CharacterMotor>();
	}

	void Update() {
		if (motor.swimming.swimming)
			air = Mathf.Clamp(air + airBreathAdj * Time.deltaTime, 0, 100);
	}
}
