/*
 * Smooths look input with one running average speed instead of a sample buffer, then scales it by
 * sensitivity plus optional acceleration.
 */
using UnityEngine;

[System.Serializable]
public class MouseSmoother2 {

	public Vector2 MouseSensitivity = new Vector2(5, 5);
	public float timeAverage = 0.05f;
	public bool MouseAcceleration = true;
	public float MouseAccelerationThreshold = 0.1f;

	private Vector2 avgSpeed = Vector2.zero;

	/// <summary>  
	/// Resets the smoothing buffers (call on mouse down)  
	/// </summary>  
	public void Reset()
	{
		avgSpeed = Vector2.zero;
	}


	/// <summary>
	/// Example: deltaTime 0.05, timeAverage 0.05, avgSpeed zero, move (1, 0): speed 20, avgSpeed 1
	/// / 0.1 = 10, rotation 0.5, accel 0.5, so x = 0.5 × 5.5 = 2.75.
	/// </summary>
	public Vector2 UpdateMouseLook(Vector2 mouseMove, float deltaTime) { 
		// speed is history over time 
		Vector2 speed = mouseMove / deltaTime; 
		// absorb new speed 
		avgSpeed = (speed * deltaTime + avgSpeed * timeAverage) / (deltaTime + timeAverage); 
		// make rotationdelta 
		Vector2 rotation = avgSpeed * deltaTime; 
		float accel = 0f;
		if ( MouseAcceleration )
		{
			float x = rotation.x;
			float y = rotation.y;
			accel = ( Mathf.Sqrt( ( x * x + y * y ) ) );
			accel = ( accel <= MouseAccelerationThreshold ? 0 : accel );

		}
		
		float smoothedX = rotation.x * ( (MouseSensitivity.x) + accel );
		float smoothedY = rotation.y * ( (MouseSensitivity.y) + accel );
		return new Vector2( smoothedX, smoothedY ); 
	}

}
