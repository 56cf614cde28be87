using UnityEngine;

public class MOGAInput : MonoBehaviour {

	public CharacterMotor motor;
	public Transform playerCamera;
	public MogaManager moga;
	public Inventory inventory;

	// Use this for initialization
	void Awake () {
		if (motor == null)
			motor = GetComponent<CharacterMotor>();
		if (playerCamera == null)
			playerCamera = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// While the inventory window is open, the motor gets no move and no jump.
		if(inventory.isWindowOpen()){
			motor.SetInputMoveDirection("Moga",Vector3.zero);
			motor.SetInputJump(false);
			return;
		}

		// The second axis is negated to get the forward sign. Zero input skips the shaping below
		// and passes a zero vector through, which avoids dividing by zero.
		Vector3 directionVector = new Vector3(moga.GetAxis(0), 0, -moga.GetAxis(1));


		if (directionVector != Vector3.zero) {
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			float directionLength = directionVector.magnitude;
			// Squaring the clamped length gives finer control at low speed, for example stick 0.5
			// gives speed 0.25 while stick 1 still gives 1.
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;
		}

		// The move is turned by the full camera rotation, so camera pitch also tilts the move
		// vector.
		motor.SetInputMoveDirection("Moga",playerCamera.rotation * directionVector);
		motor.SetInputJump(moga.GetButton(96));


	}
}
