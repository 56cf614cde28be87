/*
 * Each time this object is enabled, refreshes the panel's scrollbars at the end of that frame.
 */
using UnityEngine;
using System.Collections;

public class ResetScrollBar : MonoBehaviour {
	public UIDraggablePanel mDrag;

	void OnEnable () {
		StartCoroutine(Repos());
	}

	public IEnumerator Repos()
	{
		yield return new WaitForEndOfFrame();

		if (mDrag != null)	
		{
			mDrag.UpdateScrollbars(true);
		}
	}
}
