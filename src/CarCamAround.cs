/*
 * Moves the camera in a steady circle around the target, 30 degrees per second, at a fixed
 * distance and an eased height of 1.25. It keeps looking at the target's point at ground level (y
 * = 0).
 */
using System;
using UnityEngine;

[Serializable]
public class CarCamAround : MonoBehaviour
{
	public Transform target;
	private float distance;
	private float heightDamping;
	private float rotationDamping;
	private Vector3 lastPos;
	private Vector3 currentVelocity;
	private float wantedRotationAngle;
	public float rot;
	public CarCamAround()
	{
		distance = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
		lastPos = Vector3.zero;
		currentVelocity = Vector3.zero;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		Vector3 velocity = (target.position - lastPos) / Time.deltaTime;
		velocity.y = 0f;
		lastPos = target.position;
		// rot counts elapsed seconds, so the angle starts at -45 and after 3 seconds is -45 - 90 =
		// -135.
		rot += Time.deltaTime;
		wantedRotationAngle = -45 - rot * 30;
		float wantedHeight = 1.25f;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// The wanted angle replaces the current one outright, so the circling angle itself is not
		// damped.
		currentRotationAngle = wantedRotationAngle;
		// Each frame the height covers heightDamping × deltaTime of the remaining gap to 1.25.
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		Vector3 position = target.position;
		position -= currentRotation * Vector3.forward * distance;
		position.y = currentHeight;
		// At 60 fps the camera closes about a sixth (10/60) of the gap to its orbit point each
		// frame.
		transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * 10f);
		Vector3 point = target.position;
		point.y = 0f;
		transform.LookAt(point);
	}
}
