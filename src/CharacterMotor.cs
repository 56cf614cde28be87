using UnityEngine;
using System.Collections.Generic;

public class CharacterMotor : MonoBehaviour {
	public float speed = 1.0f;
	// Set by the scene, as the collisions would.
	public bool grounded = true;
	public Climbing climb = new Climbing();
	public Swimming swimming = new Swimming();

	Dictionary<string, Vector3> directions = new Dictionary<string, Vector3>();
	bool jumpInput;

	// Each input source keeps its latest direction; the move is their sum.
	public void SetInputMoveDirection(string source, Vector3 direction) {
		directions[source] = direction;
	}

	public Vector3 GetDirection() {
		Vector3 sum = Vector3.zero;
		foreach (Vector3 direction in directions.Values)
			sum += direction;
		return sum;
	}

	// A jump starts when the input turns on while grounded.
	public void SetInputJump(bool jump) {
		if (jump && !jumpInput && grounded)
			gameObject.SendMessage("OnJumped", SendMessageOptions.DontRequireReceiver);
		jumpInput = jump;
	}

	void Update() {
		transform.position += GetDirection() * speed * Time.deltaTime;
		if (swimming.swimming)
			transform.position += new Vector3(0, -swimming.gravity * Time.deltaTime, 0);
	}

	void OnEnterWater() {
		swimming.swimming = true;
	}

	void OnLeaveWater() {
		swimming.swimming = false;
	}

	[System.Serializable]
	public class Climbing {
		public bool climb;
	}

	[System.Serializable]
	public class Swimming {
		public bool swimming;
		// How fast a swimming player sinks.
		public float gravity = 1.0f;
	}
}
