/*
 * Reports the inventory open exactly while its window object is active.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {
	public GameObject window;

	public bool isWindowOpen() {
		return window.active;
	}
}
