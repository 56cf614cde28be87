// Stand-in for the NGUI widgets, not their maker's code: what the scripts set and call on them.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public Color color;
}

public class UISlicedSprite : MonoBehaviour {
	public Color color;
	public string spriteName;
}

public class UIDraggablePanel : MonoBehaviour {
	public float contentHeight;	// how tall the content is laid out now
	public float viewHeight;	// how much of it the panel shows
	public float scrolled;		// how far the content is scrolled
	public float scrollValue;	// the vertical scrollbar's value, 0 at the top
	float bounds;

	public void UpdateScrollbars(bool recalculateBounds) {
		if (recalculateBounds) bounds = contentHeight;
		scrollValue = bounds > viewHeight ? Mathf.Clamp01(scrolled / (bounds - viewHeight)) : 0;
	}
}
