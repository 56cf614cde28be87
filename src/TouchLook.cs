/*
 * A component whose only state is the enabled flag it inherits.
 */
using UnityEngine;

public class TouchLook : MonoBehaviour {
}
