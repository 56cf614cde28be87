/*
 * Turns raw mouse movement into a smoothed, sensitivity-scaled look delta. It keeps a buffer of
 * recent samples and takes a weighted average in which older samples fade out. Reset refills the
 * buffer with zeros; UpdateMouseLook is then called with each new movement.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MouseSmoother
{
	public Vector2 MouseSensitivity = new Vector2(5, 5);
	public int MouseSmoothSteps = 10;
	public float MouseSmoothWeight = 0.5f;
	public bool MouseAcceleration = true;
	public float MouseAccelerationThreshold = 0.4f;

	private List<Vector2> m_MouseSmoothBuffer = new List<Vector2>();


	/// <summary>  
	/// Resets the smoothing buffers (call on mouse down)  
	/// </summary>  
	public void Reset()
	{
		m_MouseSmoothBuffer.Clear();

		for (int i = 0; i < MouseSmoothSteps; i++)
		{
			m_MouseSmoothBuffer.Add(Vector2.zero);
		}
	}

	public Vector2 UpdateMouseLook(Vector2 mouseMove)
	{
		// Clamp the values to safe defautlt  
		MouseSmoothSteps = Mathf.Clamp(MouseSmoothSteps, 1, 20);
		MouseSmoothWeight = Mathf.Clamp01(MouseSmoothWeight);


		// Manually manage the buffer for this sample  
		while (m_MouseSmoothBuffer.Count > MouseSmoothSteps)
		{
			// After Reset the buffer holds MouseSmoothSteps samples, so the add below brings it to
			// MouseSmoothSteps + 1.
			m_MouseSmoothBuffer.RemoveAt(0);
		}
		m_MouseSmoothBuffer.Add(mouseMove);

		// Smooth the movement from the buffer  
		float divisor = Time.deltaTime * 60f;
		float weight = 1f;
		Vector2 smoothMove = Vector2.zero;
		float totalWeight = 0;

		for (int i = m_MouseSmoothBuffer.Count - 1; i > 0; i--)
		{
			smoothMove += (m_MouseSmoothBuffer[i] * weight);
			totalWeight += 1f * weight;
			weight *= MouseSmoothWeight / divisor;
		}

		// Apply the weighted average  
		totalWeight = Mathf.Max(1f, totalWeight);
		Vector2 avg = smoothMove / totalWeight;

		// Apply acceleration
		float accel = 0f;
		float x = Mathf.Abs(avg.x);
		float y = Mathf.Abs(avg.y);

		if ( MouseAcceleration )
		{
			accel = ( Mathf.Sqrt( ( x * x + y * y ) ) / divisor );
			// Example: avg (0.6, 0.8) at 60 fps gives accel 1.0, above 0.4, so each axis is scaled
			// by 5 + 1 = 6.
			accel = ( accel <= MouseAccelerationThreshold ? 0 : accel );
		}

		float smoothedX = avg.x * ( (MouseSensitivity.x) + accel );
		float smoothedY = avg.y * ( (MouseSensitivity.y) + accel );
			
		return new Vector2(smoothedX, smoothedY); 

	}


}
