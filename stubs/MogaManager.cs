// Stand-in for the MOGA controller's plug-in (a device), not its maker's code: the example and the
// tests play the controller through PlugIn, Unplug, SetAxis and Hold.
using UnityEngine;
using System.Collections.Generic;

public class MogaManager : MonoBehaviour {
	public delegate void MogaConnectedDelegate(int version);
	public delegate void MogaDisconnectedDelegate();
	public event MogaConnectedDelegate MogaConnected;
	public event MogaDisconnectedDelegate MogaDisconnected;
	public static bool isMogaConnected;

	Dictionary<int, float> axes = new Dictionary<int, float>();
	HashSet<int> held = new HashSet<int>();

	public float GetAxis(int axis) {
		float value;
		axes.TryGetValue(axis, out value);
		return value;
	}
	public bool GetButton(int keyCode) { return held.Contains(keyCode); }

	// Version 0 is the Pocket, 1 the Pro.
	public void PlugIn(int version) {
		isMogaConnected = true;
		if (MogaConnected != null) MogaConnected(version);
	}
	public void Unplug() {
		isMogaConnected = false;
		if (MogaDisconnected != null) MogaDisconnected();
	}
	public void SetAxis(int axis, float value) { axes[axis] = value; }
	public void Hold(int keyCode, bool down) {
		if (down) held.Add(keyCode);
		else held.Remove(keyCode);
	}
}
