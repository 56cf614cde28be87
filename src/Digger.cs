using UnityEngine;

public class Digger : MonoBehaviour {
	// Progress of the dig under way, 0 to 1.
	public float percentage;
}
