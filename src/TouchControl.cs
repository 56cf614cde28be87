/*
 * Holds tiltRotation and joyRotation, both false until something sets them.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour {
	public bool tiltRotation;
	public bool joyRotation;
}
