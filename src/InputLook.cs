using UnityEngine;

/// <summary>
/// Turns this transform by the smoothed delta that GetDelta reads: x about the vertical axis, y up
/// and down within minimumY..maximumY degrees.
/// </summary>
public abstract class InputLook : MonoBehaviour {
	public MouseSmoother2 smoother = new MouseSmoother2();
	public float minimumY = -60.0f;
	public float maximumY = 60.0f;

	float rotationX;
	float rotationY;

	protected abstract Vector2 GetDelta(out bool update, out float deltaTime);

	public void UpdateInput() {
		bool update;
		float deltaTime;
		Vector2 delta = GetDelta(out update, out deltaTime);
		if (!update)
			return;
		delta = smoother.UpdateMouseLook(delta, deltaTime);
		rotationX += delta.x;
		rotationY = Mathf.Clamp(rotationY + delta.y, minimumY, maximumY);
		transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
	}
}
