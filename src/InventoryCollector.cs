using UnityEngine;
using System.Collections.Generic;

public class InventoryCollector : MonoBehaviour {
	Dictionary<string, int> items = new Dictionary<string, int>();

	public int Count(string name, int data) {
		int count;
		items.TryGetValue(name + ":" + data, out count);
		return count;
	}

	// A negative amount takes items; taking more than there are changes nothing.
	public bool Collect(string name, int data, int amount) {
		int count = Count(name, data) + amount;
		if (count < 0)
			return false;
		items[name + ":" + data] = count;
		return true;
	}
}
