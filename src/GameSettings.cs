/*
 * Per-instance sound switches plus one static flag shared by all.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {
	public bool enableSound = true;
	public bool enableBackSound = true;
	public static bool SplitTouchControls;
}
