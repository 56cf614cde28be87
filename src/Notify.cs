/*
 * Sends static notifications to the label of the last Notify to wake.
 */
using UnityEngine;

public class Notify : MonoBehaviour {
	public UILabel label;
	static Notify notice;

	void Awake() {
		notice = this;
	}

	public static void Notification(string text, Color color) {
		notice.label.text = text;
		notice.label.color = color;
	}
}
